/*
 * Base for scene views that MVC notifies by event name. A view lists the names it wants in
 * AttentionEvents and receives them in HandleEvent. RegisterEvents, which MVC.RegisterView calls,
 * is where that list can be filled.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class View : MonoBehaviour {
	/// <summary>
	/// Only events named here reach HandleEvent; the list is hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public List<string> AttentionEvents = new List<string>();

	/// <summary>
	/// Used as the key in MVC.Views, so views sharing a name replace each other.
	/// </summary>
	public abstract string Name {get;}

	public abstract void HandleEvent(string eventName, object data);

	protected View ()
	{
	}

	//======================================================
	// Event Registration
	//======================================================

	public virtual void RegisterEvents ()
	{
	}

	//======================================================
	// Utility
	//======================================================

	protected T GetModel<T> () where T : Model
	{
		return MVC.GetModel<T> ();
	}

	protected void SendEvent (string eventName, object data = null)
	{
		MVC.SendEvent (eventName, data);
	}
}
