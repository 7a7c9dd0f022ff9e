/*
 * A pooled obstacle that sends itself back to the game's object pool one second after Init starts
 * its countdown.
 */
using UnityEngine;
using System.Collections;

class Block : Item {
	public Block() {

	}

	private event System.Action<Block> GoDead;


	public void Init() {
		// Set before the coroutine starts because IEDestroy invokes GoDead with no null check.
		GoDead = ListenDead;

		StartCoroutine(IEDestroy());
	}

	IEnumerator IEDestroy() {
		yield return new WaitForSeconds(1);
		GoDead(this);
	}

	private void Reset() {
		transform.position = Vector3.zero;
	}

	private void ListenDead(Item obj) {
		Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
	}

	public override void OnSpawn() {

		base.OnSpawn();
	}

	public override void OnUnspawn() {

		base.OnUnspawn();
	}
}
