/*
 * Plain payload classes sent as event data: SceneArgs for scene enter and exit, ScoreArgs for
 * score and coin updates, SpawnItemArgs for world spawning, and UnlockArgs for role unlocking.
 */
using UnityEngine;

public class SceneArgs {
    public int SceneIndex;
}


public class ScoreArgs {
    public int Score;
    public int HiScore;
    public int ScoreChange;
    public int CoinChanged;
    public int TotalCoins; 
}

public class SpawnItemArgs {
    public int BlockID;
    public int RoadID;
    public int BuildingID;
    public bool Towards;
    public float CurrentRoadX;
}

public class UnlockArgs {
    public bool isRandom;
    public int id;
    public bool isUnlock;
    public float fill;
    public string text;
}
