using UnityEngine;

/// <summary>
/// Puts the animal to sleep; asleep, each tick restores its sleepiness stat, and it wakes when the
/// stat is full.
/// </summary>
public class SleepAbility : PassiveAbility
{
    [Header("Sleep")]
    public float regen = 10;

    Sleepinness sleepinness;
    bool sleeping;

    public override void AbilityStart()
    {
        base.AbilityStart();
        sleepinness = GetAbility<Sleepinness>();
    }

    public void ForcedSleep()
    {
        SetSleeping(true);
    }

    public override void Act()
    {
        base.Act();
        if (!sleeping)
            return;
        sleepinness.Regen(regen * refreshTime);
        if (sleepinness.Value == sleepinness.maxValue)
            SetSleeping(false);
    }

    void SetSleeping(bool value)
    {
        sleeping = value;
        foreach (var animator in animal.animators)
            animator.SetBool("sleep", value);
    }
}
