/*
 * Base for event commands: subclasses implement Execute for the event's data, and the protected
 * helpers hand registration of models, views and controllers, and model lookup, straight to MVC.
 */
using System;

/// <summary>
/// 控制器基类：MVC 为每个事件新建一个实例并执行
/// </summary>
public abstract class Controller {
    public abstract void Execute(object data);

    protected void RegisterModel(Model model) {
        MVC.RegisterModel(model);
    }

    protected void RegisterView(View view) {
        MVC.RegisterView(view);
    }

    protected void RegisterController(string eventName, Type controllerType) {
        MVC.RegisterController(eventName, controllerType);
    }

    protected T GetModel<T>() where T : Model {
        return MVC.GetModel<T>();
    }
}
