/*
 * Adds ScoreArgs.ScoreChange to GameModel.Score; a negative change lowers the score.
 */
using UnityEngine;

public class UpdateScoreCommand : Controller {
    public override void Execute(object data){
        //分数更新
        GameModel m = GetModel<GameModel>();
        var args = (ScoreArgs)data;
        m.Score += args.ScoreChange;
    }
}
