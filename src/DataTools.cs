/*
 * Parses comma-separated text assets from Resources/Data into nested dictionaries and caches the
 * player and building tables in static fields. Each row is keyed by the text of its first cell,
 * and each cell by the header name from the first line. Callers look rows up with index.ToString()
 * and parse the cell text into int or float.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingInfo
{
	public int id;
	public string name;
	public float width;
}

public class DataTools
{
	private const string path = "Assets/Game/Resources/Data/";

	public static Dictionary<string, Dictionary<string, string>> dataPlayerInfo = null;
	public static Dictionary<string, Dictionary<string, string>> dataBuildingInfo;

	public static void InitPlayInfo ()
	{
		// Loads only once; ReleaseData clears both caches so the next Init call reads the asset
		// again.
		if (dataPlayerInfo == null) {
			dataPlayerInfo = LoadData (path, "PlayerInfo");
		}
	}

	public static void InitBuildingInfo() {
		if (dataBuildingInfo == null) {
			dataBuildingInfo = LoadData (path, "BuildingInfo");
		}
	}

	public static void ReleaseData() {
		dataPlayerInfo = null;
		dataBuildingInfo = null;
	}

	public static Dictionary<string, Dictionary<string, string>> LoadData (string sPath, string sName)
	{
		Dictionary<string, Dictionary<string, string>> dict = new Dictionary<string, Dictionary<string, string>> ();

		string sData = string.Empty;
		TextAsset textAsset = (TextAsset)Resources.Load ("Data/"+sName, typeof(TextAsset));
		sData = textAsset.ToString ();

		string[] strSplitLine = sData.Split ('\n');

		string strLine;
		string[] strCol = null;
		Dictionary<string, string> dictSource;

		for (int i = 0;i < strSplitLine.Length; i++) {
			strLine = strSplitLine [i];

			// Blank or very short lines, such as a trailing empty line, are skipped.
			if (strLine == null || strLine == string.Empty || strLine.Length < 3)
				continue;

			// The first line gives column names, and every later line becomes a row mapping those
			// names to its cells: a header ID,Name and a row 1,A give dict["1"] = {ID: "1", Name:
			// "A"}.
			if (i == 0) {
				int iColNum = strLine.Split (',').Length;
				strCol = new string[iColNum];

				for (int j = 0; j < iColNum; j++) {
					strCol [j] = strLine.Split (',') [j];                    
				}
			} else if (i >= 1) {
				int iColNum = strLine.Split (',').Length;
				dictSource = new Dictionary<string, string> ();

				// A row with fewer cells than the header simply lacks the later column names.
				for (int k = 0; k < iColNum; k++) {
					dictSource.Add (strCol [k], strLine.Split (',') [k]);
				}
				// Two rows with the same first cell make Dictionary.Add throw.
				dict.Add (strLine.Split (',') [0], dictSource);
			}
		}
		return dict;
	}

	public static int GetPlayerListLength() {
		// Counts data rows only; the header line is never stored as a row.
		return dataPlayerInfo.Count;
	}

	public static int GetPlayerID(int index) {
		// index.ToString() must match the first-cell text exactly, so row 3 is found only if that
		// cell reads "3".
		return int.Parse(dataPlayerInfo [index.ToString ()] ["ID"]);
	}

	public static string GetPlayerName(int index) {
		return dataPlayerInfo [index.ToString ()] ["Name"];
	}

	public static string GetBuildingName(int index) {
		return dataBuildingInfo [index.ToString ()] ["Name"];
	}

	public static float GetBuildingWidth(int index) {
		return float.Parse(dataBuildingInfo [index.ToString ()] ["Width"]);
	}
}
