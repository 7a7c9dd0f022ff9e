/*
 * On game over, saves through GameModel.EndGame and then sets state End, which stops the per-frame
 * scoring in Game.Update.
 */
using UnityEngine;

public class GameOverCommand : Controller {
    public override void Execute(object data){
        //存数据
        GameModel m = GetModel<GameModel>();
        m.EndGame();
        //游戏暂停，切换状态
        Singleton<Game>.Instance.ChangeState(GameState.End);
    }
}
