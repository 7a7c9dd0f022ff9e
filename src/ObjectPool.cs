using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the prefabs of Resources by name. A returned object waits, inactive, under the pool, which
/// lives on the Game object and so outlasts scene loads.
/// </summary>
public class ObjectPool : Singleton<ObjectPool> {

	Dictionary<string, List<GameObject>> m_free = new Dictionary<string, List<GameObject>>();
	List<GameObject> m_spawned = new List<GameObject>();

	/// <summary>
	/// A waiting object of that prefab, or a new one; it comes back active, named as the prefab.
	/// </summary>
	public GameObject Spawn(string name) {
		List<GameObject> free;
		if (!m_free.TryGetValue(name, out free)) {
			free = new List<GameObject>();
			m_free[name] = free;
		}
		GameObject go;
		if (free.Count > 0) {
			go = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		} else {
			go = Instantiate(Resources.Load<GameObject>(name));
			go.name = name;
		}
		go.SetActive(true);
		m_spawned.Add(go);
		foreach (IReusable r in go.GetComponents<IReusable>()) {
			r.OnSpawn();
		}
		return go;
	}

	/// <summary>
	/// The object waits, inactive, under the pool for the next Spawn of its prefab.
	/// </summary>
	public void Unspawn(GameObject go) {
		m_spawned.Remove(go);
		foreach (IReusable r in go.GetComponents<IReusable>()) {
			r.OnUnspawn();
		}
		go.SetActive(false);
		go.transform.SetParent(transform);
		m_free[go.name].Add(go);
	}

	public void UnspawnAll() {
		foreach (GameObject go in m_spawned.ToArray()) {
			Unspawn(go);
		}
	}
}
