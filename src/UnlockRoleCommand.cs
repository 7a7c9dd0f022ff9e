/*
 * Stores the role to unlock in GameModel.NewRole, either the given id or a random unowned one. It
 * first checks ownership for random picks and then checks coins.
 */
using UnityEngine;

public class UnlockRoleCommand : Controller {
    public override void Execute(object data){
        var args = (UnlockArgs)data;
        GameModel m = GetModel<GameModel>();
        if(args.isRandom && Saver.GetOwnAllRoles()) return;
        //如果不够钱，就不能解锁
        if(!m.HaveEnoughCoin) return;
        //解锁执行
        if(args.isRandom){
            m.NewRole = GetRandomRoleIndex();

        }else{
            m.NewRole = args.id;
        }
    }

    private int GetRandomRoleIndex(){
        // Random.Range with ints excludes the max, so id runs from 1 to PlayerInfo.Count; an owned
        // pick is rerolled by recursion.
        int id = Random.Range(1, Singleton<Game>.Instance.StaticData.PlayerInfo.Count + 1);
        //自己是否拥有
        PlayerInfo p = Singleton<Game>.Instance.StaticData.PlayerInfo[id];
        if(Saver.GetRoleOwn(p.id, p.name)){
            return GetRandomRoleIndex();
        }
        return id;
    }

}
