/*
 * Persistent application root that survives scene loads and caches the pool, sound, static data
 * and atlas singletons. It starts the event flow by registering and firing the start-up command.
 * Scene changes become events: exit is sent before LoadScene, and enter comes from the sceneLoaded
 * callback. It also holds the GameState that Update reads every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 全局static类
/// </summary>
[RequireComponent(typeof(Sound))]
[RequireComponent(typeof(StaticData))]
[RequireComponent(typeof(Atlas))]
[RequireComponent(typeof(ObjectPool))]
public class Game : ApplicationBase<Game>{

    [HideInInspector]
    public ObjectPool ObjectPool;
    [HideInInspector]
    public Sound Sound;
    [HideInInspector]
    public StaticData StaticData;
    [HideInInspector]
    public Atlas Atlas;

    public GameState state;

    void Start()
    {
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(gameObject);
        ObjectPool = Singleton<ObjectPool>.Instance;
        Sound = Singleton<Sound>.Instance;
        StaticData = Singleton<StaticData>.Instance;
        Atlas = Singleton<Atlas>.Instance;
        //绑定开始事件
        RegisterController(Consts.E_StartUp, typeof(StartUpCommand));
        // Registering must come first, or E_StartUp would have no command to run.
        SendEvent(Consts.E_StartUp, null);
    }

    public void ChangeState(GameState st){
        Debug.Log("Change state to: " + st);
        state = st;
    }

    void Update(){
        if(state == GameState.Init){
            // Init lasts a single frame; the next Update after a load moves to Meun.
            ChangeState(GameState.Meun);
            return;
        }else if(state == GameState.Meun){

        }else if(state == GameState.Run){
            // While running, the score rises by 1 every frame, so about 60 per second at the
            // target rate.
            Singleton<Utilities>.Instance.UpdateScore(1);
        }else if(state == GameState.Wait){

        }else if(state == GameState.Null){
        }
    }

    void OnEnable() {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
    void OnDisable() {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {
        Debug.Log("Level Loaded");
        Debug.Log(scene.name);
        Debug.Log(mode);
        //初始化数据
        SceneArgs args = new SceneArgs();
        // SceneIndex is always 1 here, whichever scene was loaded.
        args.SceneIndex = 1;
        SendEvent(Consts.E_EnterScene, args);
    }
    //跳转场景
    public void LoadScene(int level){
        //初始化数据
        SceneArgs args = new SceneArgs();
        args.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        SendEvent(Consts.E_ExitScene, args);
        SceneManager.LoadScene(level);
        // Set right after the load request, so Update passes through Init again before returning
        // to Meun.
        ChangeState(GameState.Init);
    }
}
