/*
 * Links a sleepiness stat to movement. When Value is 0.5 or below, an active flyer has its
 * moveSpeed scaled by moveSlowDown once, and otherwise the creature is forced to sleep. Above 0.5,
 * the speed saved in flightSpeed is restored. flightSpeed is refreshed on each fly level event.
 */
using UnityEngine;

public class Sleepinness : StatAbility
{
    SleepAbility sleepAbility;
    FlyAbility flyAbility;
    bool isSlower;
    float flightSpeed = 1;

    [Range(0.05f, 1)]
    public float moveSlowDown = .35f;

    public override void AbilityStart()
    {
        base.AbilityStart();
        sleepAbility = GetAbility<SleepAbility>();
        flyAbility = GetAbility<FlyAbility>();
        if (flyAbility != null)
        {
            flyAbility.flyUpdateLevelEvent += SetFlightSpeed;
            SetFlightSpeed();
        }
    }

    public override void Act()
    {
        base.Act();
        if (Value <= 0.5f)
        {
            if (flyAbility != null && flyAbility.active)
            {
                // isSlower stops the multiply from compounding on every Act: a speed of 10 with
                // 0.35 becomes 3.5, not 1.225 on the next Act.
                if (!isSlower)
                {
                    flyAbility.moveSpeed *= moveSlowDown;
                    isSlower = true;
                }
            }
            else
            {
                sleepAbility.ForcedSleep();
            }
        }
        else
        {
            if (isSlower && flyAbility != null && flyAbility.active)
            {
                flyAbility.moveSpeed = flightSpeed;
                isSlower = false;
            }
        }
    }

    public void Regen(float regen)
    {
        Value += regen;
    }

    void SetFlightSpeed()
    {
        flightSpeed = flyAbility.moveSpeed;
    }
}
