/*
 * Pooled item whose OnUnspawn subtracts Dead from itself until it is null, which drops every
 * subscriber.
 */
using System;
using UnityEngine;

public class Item: ReusbleObject, IReusable {
    public event Action<Item> Dead;

    public override void OnSpawn() {
    }

    public override void OnUnspawn() {
        while(Dead != null) {
            Dead -= Dead;
        }
    }
}
