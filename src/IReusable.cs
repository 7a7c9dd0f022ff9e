/// <summary>
/// OnSpawn runs when a pooled object is handed out, OnUnspawn when it is returned.
/// </summary>
public interface IReusable
{
    void OnSpawn();
    void OnUnspawn();
}

public enum GameState
{
    Init,   //初始加载状态
    Meun,   //开始界面状态
    Run,    //游戏内状态
    Wait,   //游戏暂停状态
    End,    //游戏结束状态
    Null    //游戏异常状态
}
