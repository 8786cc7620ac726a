/// <summary>
/// Role subtype that only forwards spawn and unspawn to its base class.
/// </summary>
class Player: Role {
    public override void OnSpawn() {
        base.OnSpawn();
    }

    public override void OnUnspawn() {
        base.OnUnspawn();
    }
}
