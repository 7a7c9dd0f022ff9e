/*
 * Handles the scene-entered event. For SceneIndex 1 it initialises GameModel first and then
 * registers the scene's views so they receive events. Indexes 0, 2 and any other value do nothing.
 * data must be a SceneArgs.
 */
using UnityEngine;

public class EnterSceneCommand : Controller {
    public override void Execute(object data){
        var arg = data as SceneArgs;
        var lev = arg.SceneIndex;
        switch (lev){
            case 0:
                break;
            case 1:
                GameModel gm = GetModel<GameModel>();
                gm.Init();
                // Each view is found by child name under the object tagged UI. Gift is the
                // exception, sitting under End, while Spawner and WorldGenerator are found by
                // their own tags. A renamed child or a missing tag makes the lookup fail.
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Start").GetComponent<UIStart>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Run").GetComponent<UIRun>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Pause").GetComponent<UIPause>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").GetComponent<UIEnd>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Shop").GetComponent<UIShop>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("End").transform.FindChild("Gift").GetComponent<UIGift>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>());
                RegisterView(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Unlock").GetComponent<UIUnlock>());
                RegisterView(GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>());
                RegisterView(GameObject.FindGameObjectWithTag("WorldGenerator").GetComponent<WorldGenerator>());
                break;
            case 2:
                break;
            default:
                break;
        }
    }
}
