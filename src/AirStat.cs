/*
 * Each refresh while this stat's value is exactly zero, it damages the animal's Health by
 * damageSpeed times refreshTime as non-attack damage.
 */
using UnityEngine;

public class AirStat : StatAbility
{
    Health health;
    public float damageSpeed = 20;

    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();
        if (Value == 0)
            health.ApplyDamage(this, "Not enough air", damageSpeed * refreshTime, false);
    }
}
