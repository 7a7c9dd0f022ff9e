/*
 * Sets state Run, which makes Game.Update add one point per frame.
 */
using UnityEngine;

public class StartGameCommand : Controller {
    public override void Execute(object data){
        Singleton<Game>.Instance.ChangeState(GameState.Run);
    }
}
