using UnityEngine;

public class StartUpCommand : Controller {
    public override void Execute(object data){
        //初始化全局数据
        RegisterModel(new GameModel());
        // These must be registered before LoadScene, because the load sends E_ExitScene and then
        // E_EnterScene.
        RegisterController("E_EnterScene", typeof(EnterSceneCommand));
        RegisterController("E_ExitScene", typeof(ExitSceneCommand));
        RegisterController("E_GameStart", typeof(StartGameCommand));
        RegisterController("E_Restart", typeof(RestartGameCommand));
        RegisterController("E_GameOver", typeof(GameOverCommand));
        RegisterController("E_UpdateScore", typeof(UpdateScoreCommand));
        RegisterController("E_UpdateCoin", typeof(UpdateCoinCommnad));
        RegisterController("E_Unlock", typeof(UnlockRoleCommand));
        //跳转到Level场景
        Singleton<Game>.Instance.LoadScene(1);
    }
}
