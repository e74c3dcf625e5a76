/*
 * Applies thirst damage of damageSpeed times refreshTime, by default 0.3 × refreshTime, on each
 * Act in which Value is exactly zero.
 */
using UnityEngine;

public class WaterStat : StatAbility
{
    Health health;
    public float damageSpeed = 0.3f;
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
            health.ApplyDamage(this, "thirst", damageSpeed * refreshTime, false, true);
        }
    }
}
