/*
 * Helper kept across scene loads that turns game actions into MVC events: score and coin changes
 * wrapped in ScoreArgs, game over, spawn requests and the pass bonus.
 */
using UnityEngine;

public class Utilities : ApplicationBase<Utilities> {
    public Utilities()
    {

    }
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	#region add score
    public void UpdateScore(int num)
    {
        ScoreArgs data = new ScoreArgs
        {
            ScoreChange = num
        };

        SendEvent(Consts.E_UpdateScore, data);
    }

	public void UptateCoin(int num) {
		ScoreArgs data = new ScoreArgs{
			CoinChanged = num
		};
		SendEvent(Consts.E_UpdateCoin, data);
	}

	public void OnGameOver() {
		SendEvent(Consts.E_GameOver);
	}
	#endregion

	public void AddGameObject(string eventName, object data) {
		SendEvent(eventName, data);
	}

	public void Bonus() {
		SendEvent(Consts.E_Bonus);
		// A pass sends E_Bonus and then adds 200 points through E_UpdateScore.
		UpdateScore(200);
	}
}
