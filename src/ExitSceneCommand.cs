/*
 * Handles the scene-exit event. When leaving scene 1, it tells the UIEnd and UIRole views to
 * unregister their events; other indexes do nothing.
 */
using UnityEngine;

public class ExitSceneCommand : Controller {
    public override void Execute(object data){
        var arg = data as SceneArgs;
        // This is the scene being left, because Game.LoadScene reads it before loading.
        var lev = arg.SceneIndex;
        switch (lev){
            case 0:
                break;
            case 1:
                //取消UI监听事件
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").GetComponent<UIEnd>().UnRegisterEvents();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().UnRegisterEvents();
                break;
            case 2:
                break;
            default:
                break;
        }
    }
}
