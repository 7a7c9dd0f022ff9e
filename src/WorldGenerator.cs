/*
 * Builds the world from pooled prefabs. Each road is placed at the current gap with a building on
 * each side, and usually a car. Entering scene 1 lays out ten roads, reads the ad layout and
 * starts the music, while spawn events add single roads or buildings later. Start, pause and
 * resume events set a shared running flag and push it to the player and to every car under cars.
 */
using UnityEngine;

public class WorldGenerator : View {

    int maxRoad = 10;
    public Transform cars;
    private bool m_isGameStart;
    /// <summary>
    /// Offset of the next road, passed to Road.Init and Building.Init and raised by 12 for each
    /// road.
    /// </summary>
    public float gap; 

    public override string Name {
        get{
            return Consts.V_WorldGenerator;
        }
    }

    public void Init(){
        m_isGameStart = false;
        for(int i = 0; i < maxRoad; i++){
            int roadType = 1;
            // Every initial road uses the prefab Road1.
            SpawnRoad(roadType);
        }
        Singleton<AdManager>.Instance.viewGet();
        Singleton<Sound>.Instance.PlayBg("BgMusic");
    }

    public void SpawnRoad(int id){
        string roadName = "Road" + id;
        GameObject currentRoad = Singleton<Game>.Instance.ObjectPool.Spawn(roadName);
        currentRoad.transform.SetParent(transform);
        Road r = currentRoad.GetComponent<Road>();
        r.Init(gap);

        Debug.Log("Create Road");

        // Both buildings use the road's gap, before it is raised.
        SpawnBuilding(true);
        SpawnBuilding(false);

        gap += 12f;
        //禁止第一辆重生车辆
        if(gap == 12f){
            return;
        }
        //车辆重生
        SpawnCar(currentRoad);
    }

    public void SpawnBuilding(bool right){
        // Int Range excludes the max, giving Building1 to Building3.
        int buildingType = Random.Range(1, 4);
        string buildingName = "Building" + buildingType;
        GameObject building = Singleton<Game>.Instance.ObjectPool.Spawn(buildingName);
        building.transform.position = Vector3.zero;
        building.transform.SetParent(transform);
        Building b = building.GetComponent<Building>();
        b.Init(right, gap);
        Debug.Log("Create Building");
    }
        
    public void SpawnCar(GameObject road){
        // Picks Car1 to Car9.
        int carType = Random.Range(1, 10);
        string carName = "Car" + carType;
        GameObject car = Singleton<Game>.Instance.ObjectPool.Spawn(carName);
        // Parenting under cars lets GameStart and GamePause reach every car.
        car.transform.SetParent(cars);
        Car c = car.GetComponent<Car>();
        // Passing the flag makes a car spawned mid-run start already started, and one spawned
        // while paused start stopped.
        c.Init(road.transform.position.x, m_isGameStart);
    }

    private void GameStart(){
        m_isGameStart = true;
        //player and cars start
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().IsStart = true;
        foreach(Transform t in cars){
            t.GetComponent<Car>().IsStart = true;
        }
    }

    private void GamePause(){
        m_isGameStart = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().IsStart = false;
        foreach(Transform t in cars){
            t.GetComponent<Car>().IsStart = false;
        }
    }

    public override void RegisterEvents(){
        //生成新路 
        AttentionEvents.Add(Consts.E_SpawnRoad);
        AttentionEvents.Add(Consts.E_EnterScene);
        AttentionEvents.Add(Consts.E_GameStart);
        AttentionEvents.Add(Consts.E_Pause);
        AttentionEvents.Add(Consts.E_Resume);
        AttentionEvents.Add(Consts.E_SpawnBuilding);
    }

    public override void HandleEvent(string eventName, object data){
        switch(eventName){
            case Consts.E_SpawnRoad:
                SpawnItemArgs args = (SpawnItemArgs)data;
                SpawnRoad(args.RoadID);
                break;
            case Consts.E_SpawnBuilding:
                SpawnItemArgs buildingArgs = (SpawnItemArgs)data;
                SpawnBuilding(buildingArgs.Towards);
                break;
            case Consts.E_EnterScene:
                var arg = data as SceneArgs;
                var lev = arg.SceneIndex;
                //开始游戏
                if(lev == 1){
                    Init();
                }
                break;
            case Consts.E_GameStart:
                GameStart();
                break;
            case Consts.E_Pause:
                GamePause();
                break;
            // Resume reuses GameStart, so the player and all cars are started again.
            case Consts.E_Resume:
                GameStart();
                break;
        }
    }
}
