/*
 * Restarts by returning every pooled object to the pool and then reloading scene 1.
 */
using UnityEngine;

public class RestartGameCommand : Controller {
    public override void Execute(object data){
        //对象池全部回收
        Singleton<ObjectPool>.Instance.UnspawnAll();
        //重操作
        Singleton<Game>.Instance.LoadScene(1);
    }
}
