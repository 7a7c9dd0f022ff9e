/*
 * Pooled road segment that, on touching DeadEnd, returns itself to the pool and requests a new
 * segment through an E_SpawnRoad event.
 */
using UnityEngine;

class Road : Item {
	public Road() {
		
	}
	
	private event System.Action<Road> GoDead;

	public void Init(float posX) {
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
		GoDead = ListenDead;
	}

	private void Reset() {
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj) {
		Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
	}

	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.name == "DeadEnd") {
			GoDead(this);

			// The requested replacement is always road type 1.
			int roadType = 1;
			SpawnItemArgs data = new SpawnItemArgs{
				RoadID = roadType
			};
			Singleton<Utilities>.Instance.AddGameObject(Consts.E_SpawnRoad, data);
		}
	}

	public override void OnSpawn() {

		base.OnSpawn();
	}

	public override void OnUnspawn() {

		base.OnUnspawn();
	}
}
