/// <summary>
/// Base for command objects bound to event names; its helpers pass model and view lookups and
/// registrations to the static MVC registry.
/// </summary>
public abstract class Controller {
	protected Controller ()
	{
	}

	/// <summary>
	/// Runs on a new instance that MVC.SendEvent creates each time the bound event fires; data is
	/// that event's argument and may be null.
	/// </summary>
	public abstract void Execute (object data);

	//======================================================
	// Helper
	//======================================================

	protected T GetModel<T> ()
		where T : Model
	{
		return MVC.GetModel<T> ();
	}

	protected T GetView<T> ()
		where T : View
	{
		return MVC.GetView<T> ();
	}

	protected void RegisterModel (Model model)
	{
		MVC.RegisterModel (model);
	}

	protected void RegisterView (View view)
	{
		MVC.RegisterView (view);
	}

	protected void RegisterController (string eventName, System.Type controllerType)
	{
		MVC.RegisterController (eventName, controllerType);
	}
}
