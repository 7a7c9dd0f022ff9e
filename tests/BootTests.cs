/*
 * Boots the game from cleared saved data and checks what the first screen holds: the menu state,
 * title panel, music, the starting road and buildings, the cars and the role, lock and sprite
 * tables loaded at boot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep their state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests {
	[Fact]
	public void BootShowsTheTitleOverAFullRoad() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		string screen = Host.Screen();

		Assert.Equal(GameState.Meun, Game.Instance.state);
		Assert.Contains("Start: Logo", screen);
		Assert.DoesNotContain("Run:", screen);
		Assert.Contains("sounds: BgMusic(loop)", screen);
		// The road starts as ten pieces twelve units apart from x 0, with twenty buildings.
		Assert.Contains("roads 10 (x 0 12 24 36 48 60 72 84 96 108), buildings 20", screen);
		Transform world = GameObject.FindGameObjectWithTag("WorldGenerator").transform;
		// Exactly ten buildings under the world generator keep the identity rotation.
		Assert.Equal(10, world.Cast<Transform>().Count(t => t.GetComponent<Building>() != null && t.rotation.Equals(Quaternion.identity)));
		Assert.Contains("cars 9:", screen);
		Assert.Equal(8, Game.Instance.StaticData.PlayerInfo.Count);
		Assert.Equal("Lock", Game.Instance.StaticData.GetPlayerLock().name);
		Assert.Equal(9, Game.Instance.Atlas.UIRolesSprites.Count);
	}
}
