/*
 * Moves a pooled traffic car along +x at a fixed speed once started. It grants a bonus once per
 * Init when Player's trigger sends it Across, and it returns to the pool on touching DeadEnd.
 */
using UnityEngine;

public class Car : Item {
	public Car() {

	}
	private float speed;

	private bool isStart;
	public bool IsStart {
		set {isStart = value;}
	}

	private event System.Action<Car> GoDead;

	private bool hasAcross;

	public void Init(float posX, bool s) {
		IsStart = s;
		// Jitters x by up to half a unit either way, then picks a lane: z between 0.6 and 1.4 on a
		// high roll, otherwise a z in the matching negative band.
		posX += Random.Range(-0.5f, 0.5f);
		speed = 3;
		float rand = Random.value;
		if (rand > 0.5f) {
			rand = Random.Range(0.6f, 1.4f);	
		} else {
			rand = Random.Range(-0.6f, -1.4f);
		}
		transform.position = new Vector3(posX, 0.2f, rand);
		GoDead = ListenDead;
		// Cleared on each Init so a reused car can award the bonus again.
		hasAcross = false;
	}

	void FixedUpdate () {
		if (!isStart) {
			return;
		}
		// Scaled by the frame step, so at speed 3 the car covers 3 units per second.
		float x = transform.position.x + speed * Time.deltaTime;
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	private void Reset() {
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj) {
		Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
	}

	private void Across() {
		if (!hasAcross) {
			hasAcross = true;
			Singleton<Utilities>.Instance.Bonus();
		}
	}

	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.name == "DeadEnd") {
			GoDead(this);
		}
	}

	public override void OnSpawn() {

		base.OnSpawn();
	}

	public override void OnUnspawn() {

		base.OnUnspawn();
	}
}
