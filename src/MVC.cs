/*
 * Static registry that routes named events. SendEvent creates a new controller of the type
 * registered for the event and runs it, then hands the same event to each registered view that
 * lists it. Models and views are stored by Name, so registering another one under the same name
 * replaces the first.
 */
using System;
using System.Collections.Generic;

public static class MVC
{
	public static Dictionary<string, Model> Models = new Dictionary<string, Model>();
	public static Dictionary<string, View> Views = new Dictionary<string, View>();
	public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();
	
	public static void RegisterModel(Model model) {		
		Models[model.Name] = model;
	}

	public static void RegisterView(View view) {
		if (Views.ContainsKey(view.Name)) {
			Views.Remove(view.Name);
		}
		// Gives the view its chance to fill AttentionEvents, which SendEvent later matches
		// against.
		view.RegisterEvents();
		Views[view.Name] = view;
	}

	public static void RegisterController(string eventName, Type controllerType) {
		CommandMap[eventName] = controllerType;
	}

	public static T GetModel<T> () where T : Model
	{
		// Returns the first model of type T or a subclass, in dictionary order, or null if none is
		// registered.
		foreach (Model model in Models.Values) {
			if (model is T) {
				return (T)model;
			}
		}

		return null;
	}

	public static T GetView<T> () where T : View
	{
		foreach (View view in Views.Values) {
			if (view is T) {
				return (T)view;
			}
		}

		return null;
	}

	public static void SendEvent(string eventName, object data = null) {
		if (CommandMap.ContainsKey(eventName)) {
			var type = CommandMap[eventName];
			// A new controller is built for each event, so none keeps state between events; the
			// type needs a public parameterless constructor.
			var controller = Activator.CreateInstance(type) as Controller;

			controller.Execute(data);
		}

		// Views receive the event after the controller has run.
		foreach (var view in Views.Values) {
			if (view.AttentionEvents.Contains(eventName)) {
				view.HandleEvent(eventName, data);
			}
		}
	}
}
