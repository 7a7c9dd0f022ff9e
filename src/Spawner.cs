/*
 * On E_SpawnBlock, takes a pooled object named "Block" plus the id (id 3 gives "Block3"), puts it
 * under m_itemMgr and calls Init on its Block component so the reused object starts fresh.
 */
using UnityEngine;
public class Spawner : View
{
    public Transform m_itemMgr;
    public override string Name
    {
        get { return Consts.V_Spawner; }
    }
    public void SpawnBlock(int id)
    {
        string name = "Block" + id;

        GameObject itemGO = Game.Instance.ObjectPool.Spawn(name);
        // Spawned items are grouped under m_itemMgr, which has to be assigned in the scene.
        itemGO.transform.SetParent(m_itemMgr);

        Block block = itemGO.GetComponent<Block>();
        block.Init();

        Debug.Log("产生了一个物体,类型是:"+id);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_SpawnBlock);
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch(eventName)
        {
            case Consts.E_SpawnBlock:
                {
                    SpawnItemArgs args = (SpawnItemArgs)data;
                    SpawnBlock(args.BlockID);
                    break;
                }
        }
    }
}
