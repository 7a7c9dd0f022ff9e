/*
 * Runs at launch from Game.Start. It registers the GameModel and a command for each game event,
 * then loads scene 1. The commands are registered before the load so the exit and enter events it
 * raises find handlers.
 */
using UnityEngine;

public class StartUpCommand : Controller {
    public override void Execute(object data){
        //初始化全局数据
        RegisterModel(new GameModel());
        RegisterController(Consts.E_EnterScene, typeof(EnterSceneCommand));
        RegisterController(Consts.E_ExitScene, typeof(ExitSceneCommand));
        RegisterController(Consts.E_GameStart, typeof(StartGameCommand));
        RegisterController(Consts.E_Restart, typeof(RestartGameCommand));
        RegisterController(Consts.E_GameOver, typeof(GameOverCommand));
        RegisterController(Consts.E_UpdateScore, typeof(UpdateScoreCommand));
        RegisterController(Consts.E_UpdateCoin, typeof(UpdateCoinCommnad));
        RegisterController(Consts.E_Unlock, typeof(UnlockRoleCommand));
        //跳转到Level场景
        Singleton<Game>.Instance.LoadScene(1);
    }
}
