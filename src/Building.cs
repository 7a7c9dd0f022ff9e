/*
 * Places a pooled building beside the road facing one of two ways, and returns it to the object
 * pool when it touches the object named DeadEnd.
 */
using UnityEngine;

class Building : Item {
	public Building() {}

	private event System.Action<Building> GoDead;

	private bool towards;

	public void Init(bool towards, float posX) {
		this.towards = towards;
		// true keeps the default rotation and moves the building 8 units toward +z from where it
		// stands; false turns it 180 degrees about y and moves it 8 units toward -z.
		if (towards) {
			transform.rotation = Quaternion.identity;
			transform.position = new Vector3(posX, transform.position.y, transform.position.z + 8);
		} else {
			transform.rotation = new Quaternion(0, 1f, 0, 0);
			transform.position = new Vector3(posX, transform.position.y, transform.position.z - 8);
		}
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
		}
	}

	public override void OnSpawn() {

		base.OnSpawn();
	}

	public override void OnUnspawn() {

		base.OnUnspawn();
	}
}
