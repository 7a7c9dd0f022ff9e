/*
 * Base for pooled scene objects; unspawning clears every handler from its Dead event.
 */
using UnityEngine;

public class Item : ReusbleObject, IReusable {
	public Item() {}

	public event System.Action<Item> Dead;

	public override void OnSpawn() {

	}
	public override void OnUnspawn() {
		while (Dead != null) {
			Dead -= Dead;
		}
	}
}
