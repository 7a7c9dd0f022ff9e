/*
 * On Awake, loads the player and building tables through DataTools and copies them into typed
 * dictionaries keyed by id. The player table's highest numbered row becomes a separate lock entry
 * rather than a role.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticData : Singleton<StaticData> {
	private PlayerInfo m_playerLock;
	private Dictionary<int, PlayerInfo> m_playerInfo = new Dictionary<int, PlayerInfo> ();
	private Dictionary<int, BuildingInfo> m_buildingInfo = new Dictionary<int, BuildingInfo>();

	protected override void Awake()
	{
		base.Awake ();
		// Each DataTools Init must come before the copy that reads its cached table.
		DataTools.InitPlayInfo();
		InitPlayerInfo ();
		DataTools.InitBuildingInfo();
		InitBuildingInfo ();
	}

	private void InitPlayerInfo ()
	{
		int playerList = DataTools.GetPlayerListLength ();
		// Walks keys 1 to Count: with 4 rows, keys 1 to 3 become roles keyed by their ID column,
		// key 4 becomes the lock entry with id -1, and key 0 is skipped.
		for (int i = 0; i <= playerList; i++) {
			if (i == 0) {
				continue;
			} else if (i == playerList) {
				m_playerLock = new PlayerInfo {
					id = -1,
					name = DataTools.GetPlayerName(i)
				};
			} else {
				int id = DataTools.GetPlayerID(i);
				string name = DataTools.GetPlayerName(i);
				m_playerInfo.Add (id, new PlayerInfo {
					id = id,
					name = name
				});
			}
		}
		// The logged count includes the lock row.
		Debug.Log (playerList + " PlayerInfo Loaded");
	}

	public PlayerInfo GetPlayerLock() {
		return m_playerLock;
	}

	public Dictionary<int, PlayerInfo> PlayerInfo {
		get {
			return m_playerInfo;
		}
	}

	/// <summary>
	/// Reads keys 1 to Count, as InitPlayerInfo does, but with no lock row.
	/// </summary>
	private void InitBuildingInfo() {
		int buildingList = DataTools.dataBuildingInfo.Count;
		for (int i = 1; i <= buildingList; i++) {
			m_buildingInfo.Add (i, new BuildingInfo {
				id = i,
				name = DataTools.GetBuildingName(i),
				width = DataTools.GetBuildingWidth(i)
			});
		}
	}

	public Dictionary<int, BuildingInfo> BuildingInfo {
		get {
			return m_buildingInfo;
		}
	}
}
