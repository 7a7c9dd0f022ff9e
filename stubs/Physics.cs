// Stand-in for the game engine's physics: box contacts only. When two BoxColliders start to
// overlap and one of their objects has a Rigidbody, both objects get OnCollisionEnter, or
// OnTriggerEnter when either box is a trigger. Nothing is moved by forces.
using System.Collections.Generic;

namespace UnityEngine {

public class Collider : Component {
	public bool isTrigger;
}

/// <summary>An axis-aligned box at the object's position; rotation and scale are not applied.</summary>
public class BoxCollider : Collider {
	public Vector3 size = Vector3.one;

	internal bool Overlaps(BoxCollider other) {
		Vector3 a = transform.position, b = other.transform.position;
		return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
			&& System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
			&& System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
	}
}

public class Rigidbody : Component {
	public bool isKinematic;
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
}

public class Collision {
	public GameObject gameObject;
	public Collision(GameObject gameObject) { this.gameObject = gameObject; }
}

internal static class Physics {
	internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

	internal static void Step() {
		var boxes = new List<BoxCollider>();
		foreach (GameObject go in Engine.ActiveObjects()) boxes.AddRange(go.GetComponents<BoxCollider>());
		var now = new HashSet<(BoxCollider, BoxCollider)>();
		var entered = new List<(BoxCollider, BoxCollider)>();
		for (int i = 0; i < boxes.Count; i++) {
			for (int j = i + 1; j < boxes.Count; j++) {
				BoxCollider a = boxes[i], b = boxes[j];
				if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
				if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
				now.Add((a, b));
				if (!contacts.Contains((a, b))) entered.Add((a, b));
			}
		}
		contacts = now;
		foreach (var (a, b) in entered) {
			if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			} else {
				a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.gameObject));
				b.gameObject.SendMessage("OnCollisionEnter", new Collision(a.gameObject));
			}
		}
	}
}
}
