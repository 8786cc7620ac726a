/// <summary>
/// model表示数据操作 ：用于对数据的操作 ，自定义实现然后再控制器
/// </summary>
public abstract class Model {
    /// <summary>
    /// MVC.RegisterModel uses this as the key, so a second model with the same name replaces the
    /// first.
    /// </summary>
    public abstract string Name {
        get;
    }

    protected Model() {
    }

    protected void SendEvent(string eventName, object data = null) {
        MVC.SendEvent(eventName, data);
    }
}
