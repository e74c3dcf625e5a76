using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steers a bot to its target in a straight line: moveDirection is the target's direction in the
/// animal's own axes. graphMask and the tags are kept for a navigation graph.
/// </summary>
public class PathFindAbility : PassiveAbility
{
    [Header("Path")]
    public float reachDistance = 1;
    public int graphMask = -1;

    [NonSerialized] public Transform target;
    [NonSerialized] public Vector3 moveDirection;

    readonly Dictionary<string, bool> tagAvailability = new Dictionary<string, bool>();

    public bool TargetReached { get; private set; }

    public void SetTarget(Ability source, Transform target)
    {
        this.target = target;
        TargetReached = false;
    }

    public void SetTagAvailability(string tag, bool available)
    {
        tagAvailability[tag] = available;
    }

    public override void Act()
    {
        base.Act();
        if (target == null)
        {
            moveDirection = Vector3.zero;
            return;
        }
        var offset = target.position - animal.animalTransform.position;
        TargetReached = offset.magnitude <= reachDistance;
        moveDirection = TargetReached ? Vector3.zero : animal.animalTransform.InverseTransformDirection(offset.normalized);
    }
}
