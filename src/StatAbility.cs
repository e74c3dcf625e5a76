using UnityEngine;

/// <summary>
/// A stat such as health or air, kept between 0 and maxValue and changed by Regeneration per second.
/// </summary>
public class StatAbility : PassiveAbility
{
    [Header("Stat")]
    public float maxValue = 100;
    public float regeneration;
    public float perLevelRegenerationBonus;

    float value;

    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp(value, 0, maxValue); }
    }

    public float Regeneration
    {
        get { return regeneration + perLevelRegenerationBonus * level; }
    }

    public override void AbilityStart()
    {
        Value = maxValue;
        base.AbilityStart();
    }

    public override void Act()
    {
        base.Act();
        Value += Regeneration * refreshTime;
    }
}
