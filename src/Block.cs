using UnityEngine;

/// <summary>
/// Pooled block that Spawner adds under the item manager.
/// </summary>
public class Block : ReusbleObject {
    /// <summary>
    /// Puts the block at its new parent's origin.
    /// </summary>
    public void Init() {
        transform.localPosition = Vector3.zero;
    }

    public override void OnSpawn() {
    }

    public override void OnUnspawn() {
    }
}
