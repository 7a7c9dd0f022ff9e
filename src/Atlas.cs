/*
 * Loads all sprites under the Resources path Atlas/ui_role when the component wakes and keeps them
 * in a dictionary keyed by sprite name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Atlas : Singleton<Atlas> {
	private string path = "Atlas/";

	public Dictionary<string, Sprite> m_roles = new Dictionary<string, Sprite>();
	protected override void Awake() {
		base.Awake ();
		Sprite[] temp = Resources.LoadAll<Sprite>(path+"ui_role");
		Debug.Log(temp.Length + "  Sprites Loaded");	
		for (int i = 0; i < temp.Length; i++) {		
			// Dictionary.Add throws on a repeated key, so two sprites sharing a name stop the
			// load.
			m_roles.Add(temp[i].name, temp[i]);
		}
	}

	public Dictionary<string, Sprite> UIRolesSprites {
		get{
			return m_roles;
		}
	}
}
