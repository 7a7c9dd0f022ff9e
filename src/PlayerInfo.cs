/*
 * Plain record of one player role: id, display name and move speed.
 */
using UnityEngine;

public class PlayerInfo {

	public int id;
	public string name;
	public float moveSpeed;
	
}
