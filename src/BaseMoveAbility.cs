using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the animal each tick: by the joystick for the player, along its path for a bot. Only the
/// animal's first move ability starts active; the others wait for a change of move type.
/// </summary>
public class BaseMoveAbility : PassiveAbility
{
    [Header("Move")]
    public float moveSpeed = 3;
    public float rotateSpeed = 90;

    /// <summary>Read like the joystick: x turns, y goes up or down, z goes forward.</summary>
    [NonSerialized] public Vector3 moveDirection;

    protected PathFindAbility pathFindAbility;

    readonly Dictionary<object, float> multipliers = new Dictionary<object, float>();

    public float speedMultiplier
    {
        get
        {
            float multiplier = 1;
            foreach (var value in multipliers.Values)
                multiplier *= value;
            return multiplier;
        }
    }

    public void AddMultiplier(object source, float value)
    {
        multipliers[source] = value;
    }

    public override void AbilityAwake()
    {
        base.AbilityAwake();
        pathFindAbility = GetAbility<PathFindAbility>();
        if (GetAbility<BaseMoveAbility>() != this)
            AddDeactivator(this);
    }

    public override void Act()
    {
        base.Act();
        if (playerAbility)
            CastPlayerJoystick();
        else
            CastBotMovement();
        Move();
    }

    protected virtual void CastPlayerJoystick()
    {
        moveDirection = Player.Instance.Joystick;
    }

    protected virtual void CastBotMovement()
    {
        if (pathFindAbility.active)
            moveDirection = pathFindAbility.moveDirection;
    }

    protected virtual void Move()
    {
        animal.animalTransform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
        var velocity = animal.animalTransform.forward * moveDirection.z * moveSpeed * speedMultiplier;
        if (animal.cc != null)
            animal.cc.Move(velocity * refreshTime);
        else
            animal.rb.velocity = velocity;
    }
}
