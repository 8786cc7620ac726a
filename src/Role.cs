/// <summary>
/// Base of the pooled roles; nothing to reset by default, subclasses add to it.
/// </summary>
public abstract class Role : ReusbleObject {
    public override void OnSpawn() {
    }

    public override void OnUnspawn() {
    }
}
