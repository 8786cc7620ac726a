/*
 * Central registry where models and views are stored by name and event names map to controller
 * types. SendEvent first runs a new controller for the event. It then passes the event to every
 * registered view that lists it in AttentionEvents.
 */
using System;
using System.Collections.Generic;

public static class MVC {
    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();
    public static Dictionary<string, View> Views = new Dictionary<string, View>();
    public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();

    public static void RegisterModel(Model model) {
        Models[model.Name] = model;
    }

    public static void RegisterView(View view) {
        // Registering a name again replaces the earlier view. RegisterEvents runs before the view
        // is stored.
        if(Views.ContainsKey(view.Name)) {
            Views.Remove(view.Name);
        }
        view.RegisterEvents();
        Views[view.Name] = view;
    }

    public static void RegisterController(string eventName, Type controllerType) {
        CommandMap[eventName] = controllerType;
    }

    public static T GetModel<T>() where T : Model {
        // Returns the first match in dictionary order, or null if no model of that type is
        // registered.
        foreach(var m in Models.Values) {
            if(m is T) {
                return m as T;
            }
        }
        return null;
    }

    public static T GetView<T>() where T : View {
        foreach(var v in Views.Values) {
            if(v is T) {
                return v as T;
            }
        }
        return null;
    }

    public static void SendEvent(string eventName, object data = null) {
        //处理 command
        if(CommandMap.ContainsKey(eventName)) {
            //1.通过反射⽣生成这个Command的实例
            Type commandType = CommandMap[eventName];
            // A new controller is built for each event, so the mapped type needs a public
            // parameterless constructor and must derive from Controller.
            Controller commander = Activator.CreateInstance(commandType) as Controller;
            commander.Execute(data);
        }
        //处理Mediator=> HandleEvent
        foreach(var view in Views.Values) {
            if(view.AttentionEvents.Contains(eventName)) {
                view.HandleEvent(eventName, data);
            }
        }
    }
}
