/*
 * Abstract component base that requires the pool's spawn and unspawn hooks.
 */
using UnityEngine;

public abstract class ReusbleObject : MonoBehaviour, IReusable {	
    public abstract void OnSpawn();
    public abstract void OnUnspawn();
}
