/*
 * Static wrappers over PlayerPrefs for progress, high score, coins, the selected role, owned roles
 * and a saved clock time. Missing keys fall back to 0, or to role 1 for the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Saver
{
	static Dictionary<string, int> dicProgress;

	public static int GetProgress() {
		return PlayerPrefs.GetInt(Consts.S_GameProgress, 0);
	}

	public static void SetProgress(int index) {
		PlayerPrefs.SetInt(Consts.S_GameProgress, index);
	}

	public static int GetHiScore() {
		return PlayerPrefs.GetInt(Consts.S_HiScore, 0);
	}

	public static void SetHiScore(int num) {
		PlayerPrefs.SetInt(Consts.S_HiScore, num);
	}

	public static int GetCoin() {
		return PlayerPrefs.GetInt(Consts.S_Coins, 0);
	}

	public static void SetCoin(int num) {
		PlayerPrefs.SetInt(Consts.S_Coins, num);
	}

	public static int GetRole() {
		// Role 1 is the selection when none has been saved.
		return PlayerPrefs.GetInt(Consts.S_Role, 1);
	}

	public static void SetRole(int num) {
		PlayerPrefs.SetInt(Consts.S_Role, num);
	}

	public static bool GetRoleOwn(int id, string name) {
		// Role 1 counts as owned with no saved key.
		if (id == 1) {
			return true;
		}
		// The key joins id and name, so id 3 and name X read Role_3_X; any nonzero value means
		// owned.
		if (PlayerPrefs.GetInt("Role_" + id + "_" + name, 0) == 0) {
			return false;
		}
		return true;
	}

	public static void SetRoleOwn(int id, string name) {
		PlayerPrefs.SetInt("Role_" + id + "_" + name, 1);
	}

	public static bool GetOwnAllRoles() {
		if (PlayerPrefs.GetInt(Consts.S_OwnAllRoles, 0) == 0) {
			return false;
		}
		return true;
	}

	public static void SetOwnAllRole() {
		PlayerPrefs.SetInt(Consts.S_OwnAllRoles, 1);
	}

	public static void SetTimer() {
		// Only day of month, hour, minute and second are kept; month and year are not saved.
		PlayerPrefs.SetInt("Timer_D", System.DateTime.Now.Day);
		PlayerPrefs.SetInt("Timer_H", System.DateTime.Now.Hour);
		PlayerPrefs.SetInt("Timer_M", System.DateTime.Now.Minute);
		PlayerPrefs.SetInt("Timer_S", System.DateTime.Now.Second);
	}

	/// <summary>
	/// Takes D, H, M or S; any other text returns -1, and a key never saved returns 0.
	/// </summary>
	public static int GetTimer(string timeType) {
		switch (timeType) {
			case "D": 
			return PlayerPrefs.GetInt("Timer_D");
			
			case "H": 
			return PlayerPrefs.GetInt("Timer_H");
			
			case "M": 
			return PlayerPrefs.GetInt("Timer_M");
			
			case "S": 
			return PlayerPrefs.GetInt("Timer_S");
			default: 
			return -1;
		}
	}
        
}
