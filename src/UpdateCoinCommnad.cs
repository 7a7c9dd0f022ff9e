/*
 * Adds CoinChanged to GameModel.Coin; a negative value lowers it.
 */
using UnityEngine;

public class UpdateCoinCommnad : Controller {
    public override void Execute(object data){
        GameModel m = GetModel<GameModel>();
        var args = (ScoreArgs)data;
        m.Coin += args.CoinChanged;
    }
}
