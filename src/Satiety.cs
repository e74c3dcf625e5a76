/*
 * Applies starving damage of damageSpeed times refreshTime to Health on each Act in which the stat
 * Value is exactly zero.
 */
using UnityEngine;

public class Satiety : StatAbility
{
    Health health;
    public float damageSpeed = 1f;
    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();
        if (Value == 0)
        {
            health.ApplyDamage(this, "starving", damageSpeed * refreshTime, false, true);
        }
    }
}
