/// <summary>
/// Base for singleton components that register controllers and send events, passing both calls
/// straight to the static MVC hub.
/// </summary>
public abstract class ApplicationBase<T> : Singleton<T> where T : UnityEngine.MonoBehaviour {
	protected ApplicationBase() {

	}

	protected void RegisterController (string eventName, System.Type controllerType)
	{
		MVC.RegisterController (eventName, controllerType);
	}

	protected void SendEvent(string eventName, object args = null)
	{
		MVC.SendEvent (eventName, args);
	}
}
