/*
 * Plays runs through the Host and checks movement, scoring, the road pool, near misses, crashes,
 * pause and restart against the scene objects, GameModel, the saved values and the text lines of
 * Host.Screen. Helpers find the player, the active road pieces and cars, and a panel's line on the
 * screen; Crash steers into traffic until the run ends. Each test starts from cleared saved data
 * and a fresh boot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests {
	static Transform Player() { return GameObject.FindGameObjectWithTag("Player").transform; }
	static Transform World() { return GameObject.FindGameObjectWithTag("WorldGenerator").transform; }
	/// <summary>
	/// Pooled pieces are inactive and left out, so only the road in use is counted.
	/// </summary>
	static Transform[] Roads() { return World().Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<Road>() != null).ToArray(); }
	/// <summary>
	/// Cars are sorted by x, so the first is the one furthest back.
	/// </summary>
	static Transform[] Cars() { return World().FindChild("Cars").Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.position.x).ToArray(); }
	static int Score() { return MVC.GetModel<GameModel>().Score; }
	/// <summary>
	/// Panel lines start with two spaces and the panel name; a panel not on screen gives an empty
	/// string.
	/// </summary>
	static string Panel(string name) { return Host.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("  " + name + ": ")) ?? ""; }

	// Steers toward the next car ahead until the run ends.
	static void Crash() {
		Transform p = Player();
		for (int i = 0; i < 900 && Game.Instance.state != GameState.End; i++) {
			// It aims at the first car more than three units ahead and steers one frame at a time
			// while the player's z is more than 0.2 off that car's z. It gives up after 900
			// frames.
			float z = Cars().First(c => c.position.x > p.position.x + 3).position.z;
			Host.Do(p.position.z < z - 0.2f ? "key Left 1" : p.position.z > z + 0.2f ? "key Right 1" : "frames 1");
		}
		Assert.Equal(GameState.End, Game.Instance.state);
	}

	[Fact]
	public void StartDrivesOnAndCountsAPointAFrame() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Transform car = Cars()[0];
		float carX = car.position.x;
		// Before Start neither the player nor the cars move and no score is counted.
		Host.Do("wait 0.5");
		Assert.Equal(0, Score());
		Assert.Equal(0f, Player().position.x);
		Assert.Equal(carX, car.position.x);

		Host.Do("click Start");
		Assert.Equal(GameState.Run, Game.Instance.state);
		Assert.Contains("sounds: BgMusic(loop) Button CarEngine(loop)", Host.Screen());
		int score = Score();
		Host.Do("wait 1");
		// One second of waiting adds exactly 60 points.
		Assert.Equal(score + 60, Score());
		Assert.StartsWith("  Run: Score \"" + Score() + "\", ScoreShadow \"" + Score() + "\", CoinText", Panel("Run"));
		Assert.Equal("", Panel("Start"));
		Assert.True(Player().position.x > 4);
		Assert.True(car.position.x > carX + 2.5f);
	}

	[Fact]
	public void SteeringMovesAcrossTheRoadWithinItsEdges() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Host.Do("click Start");
		// Right moves the player toward negative z, and z is held at -2; the mouse step reaches
		// the other edge at +2.
		Host.Do("key Right 10");
		Assert.True(Player().position.z < -0.2f);
		Host.Do("key Right 30");
		Assert.Equal(-2f, Player().position.z);
		Host.Do("mouse 100 80");
		Assert.Equal(2f, Player().position.z);
		Host.Do("mouse 600 25");
		Assert.True(Player().position.z < 1.5f);
		// Steering plays one of the two drift sounds.
		Assert.Matches("sounds: .*Car_Drift_[12]", Host.Screen());
		Assert.Equal(GameState.Run, Game.Instance.state);
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		// The camera stays five units behind the player on x.
		Assert.Equal(Player().position.x - 5, camera.position.x, 3);
	}

	[Fact]
	public void RoadPiecesLeftBehindComeBackAheadFromThePool() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		GameObject first = Roads().Single(r => r.position.x == 0).gameObject;
		Host.Do("click Start");
		Host.Do("wait 4");
		float[] xs = Roads().Select(r => r.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(10, xs.Length);
		Assert.True(xs[0] > 0);
		// Ten pieces stay active, twelve units apart. The piece first at 0 has moved to 120, one
		// step past the last starting piece at 108.
		Assert.Equal(12f * 9, xs[9] - xs[0]);
		Assert.True(first.activeSelf);
		Assert.Equal(120f, first.transform.position.x);
		// A car put on a new piece while running moves at once.
		Transform car = Cars().Last();
		float carX = car.position.x;
		Host.Do("wait 0.5");
		Assert.True(car.position.x > carX + 1);
		// Pieces reused more than once still go back to the pool once each.
		Host.Do("wait 20");
		// After a long run there are still ten active pieces and twenty buildings.
		Assert.Equal(10, Roads().Length);
		Assert.Contains(", buildings 20,", Host.Screen());
	}

	[Fact]
	public void NearMissPaysTwoHundredOncePerCar() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Host.Do("click Start");
		Car car = Cars()[0].GetComponent<Car>();
		int score = Score();
		car.SendMessage("Across");
		car.SendMessage("Across");
		// A second Across on the same car pays nothing: 200 points once.
		Assert.Equal(score + 200, Score());
		Assert.Contains("Bonus", Panel("Run"));
		// A car handed out again by the pool pays again.
		car.Init(car.transform.position.x, true);
		car.SendMessage("Across");
		Assert.Equal(score + 400, Score());
	}

	[Fact]
	public void CrashEndsTheRunAndSavesBestAndCoins() {
		PlayerPrefs.DeleteAll();
		Saver.SetCoin(5);
		Host.Boot();
		Host.Do("click Start");
		// AddCoin during the run raises the starting 5 coins to 6, and the crash saves that total.
		Host.Do("click AddCoin");
		Crash();
		string screen = Host.Screen();
		Assert.Contains("Car_Crash", screen);
		Assert.Contains("fx shown", screen);
		// The engine loop stops at the crash.
		Assert.DoesNotContain("CarEngine", screen);
		Host.Do("wait 1");
		int score = Score();
		Assert.Contains("Score \"" + score + "\", HiScore \"Best:" + score + "\", CoinText \"6\"", Panel("End"));
		Assert.Equal("", Panel("Run"));
		Assert.Equal(GameState.End, Game.Instance.state);
		Assert.Equal(score, Saver.GetHiScore());
		Assert.Equal(6, Saver.GetCoin());
	}

	[Fact]
	public void ClickEndShowsTheEndPanel() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Host.Do("click Start");
		Host.Do("wait 1");
		Host.Do("click End");
		int score = Score();
		Assert.Equal(GameState.End, Game.Instance.state);
		Assert.Contains("Score \"" + score + "\", HiScore \"Best:" + score + "\"", Panel("End"));
		// Ending with the End button also saves the high score.
		Assert.Equal(score, Saver.GetHiScore());
	}

	[Fact]
	public void PauseFreezesTheRunAndResumeGoesOn() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Host.Do("click Start");
		Host.Do("wait 1");
		Host.Do("click Pause");
		float x = Player().position.x, carX = Cars()[0].position.x;
		int score = Score();
		Host.Do("wait 1");
		Assert.Equal(GameState.Wait, Game.Instance.state);
		Assert.Contains("[Resume]", Panel("Pause"));
		Assert.DoesNotContain("CarEngine", Host.Screen());
		// While paused the player, the cars and the score stay as they were.
		Assert.Equal(x, Player().position.x);
		Assert.Equal(carX, Cars()[0].position.x);
		Assert.Equal(score, Score());

		Host.Do("click Resume");
		Host.Do("wait 0.5");
		Assert.Equal(GameState.Run, Game.Instance.state);
		Assert.Equal("", Panel("Pause"));
		Assert.Contains("CarEngine(loop)", Host.Screen());
		// After Resume the run goes on, moving and scoring again.
		Assert.True(Player().position.x > x + 3);
		Assert.True(Score() > score + 30);
	}

	[Fact]
	public void RestartBringsAFreshRoadAndKeepsTheBest() {
		PlayerPrefs.DeleteAll();
		Saver.SetCoin(3);
		Host.Boot();
		Host.Do("click Start");
		Host.Do("click AddCoin");
		// Waiting eight seconds before steering into traffic makes this run score more than the
		// second run.
		Host.Do("wait 8");
		Crash();
		int best = Score();
		Host.Do("click Restart");
		Host.Do("frames 2");
		Assert.Contains("[Start]", Panel("Start"));
		Assert.Equal(0, Score());
		// The 3 saved coins plus AddCoin give 4, kept through Restart, while the score goes back
		// to 0.
		Assert.Equal(4, MVC.GetModel<GameModel>().Coin);
		// Restart lays the road out again from x 0.
		Assert.Contains("roads 10 (x 0 12 24 36 48 60 72 84 96 108), buildings 20", Host.Screen());

		Host.Do("click Start");
		Crash();
		Host.Do("wait 1");
		int second = Score();
		Assert.True(second < best);
		// The lower second score is shown beside the first run's best, which stays saved.
		Assert.Contains("Score \"" + second + "\", HiScore \"Best:" + best + "\", CoinText \"4\"", Panel("End"));
		Assert.Equal(best, Saver.GetHiScore());
		Assert.Contains("fx shown", Host.Screen());
	}

	[Fact]
	public void SteeringAndNearMissesAreIgnoredAfterACrash() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Host.Do("click Start");
		Crash();
		Host.Do("wait 1");
		float z = Player().position.z;
		int score = Score();
		Host.Do("key Left 60");
		Host.Do("mouse 600 60");
		// After a crash neither keys nor the mouse move the player.
		Assert.Equal(z, Player().position.z, 2);
		// The car's second box collider is sent to the player as if entered, and it scores nothing
		// after the crash.
		Player().gameObject.SendMessage("OnTriggerEnter", Cars().Last().GetComponents<BoxCollider>()[1]);
		Assert.Equal(score, Score());
	}
}
