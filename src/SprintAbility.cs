/*
 * Sprint toggle built on the ability's deactivator list. It starts deactivated by itself. Enable
 * removes that deactivator and applies the level's speed multiplier to every move ability, and
 * Disable puts it back and resets the multiplier to 1. While active, Act drains Endurance and
 * switches off at zero. For the player, Update greys out the button and forces Disable at low
 * endurance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility
{
    [Header("Sprint")]
    public float enduranceDecrease = 5;

    public Button button;

    public Transform speed_up_point;

    public GameObject speed_up_prefab;

    public float[] perLevelSpeedMultipliers;

    System.Collections.Generic.List<BaseMoveAbility> moveAbilities;
    Endurance endurance;


    float startTime;

    public override void AbilityStart()
    {
        base.AbilityStart();
        moveAbilities = GetAbilities<BaseMoveAbility>();
        endurance = GetAbility<Endurance>();

        // Its own deactivator is the on/off switch used by Enable and Disable.
        AddDeactivator(this);
    }

    void Update()
    {
        if (playerAbility)
        {
            // The threshold of 5 is stricter than Enable's check above 0, so a player sprint
            // started between 0 and 5 is cancelled on the next Update.
            if (endurance.Value <= 5)
            {
                button.interactable = false;
                Disable();
            }
            else
            {
                button.interactable = true;
            }
        }
    }

    public void Enable()
    {
        if (!active && endurance.Value > 0)
        {
            RemoveDeactivator(this);
            foreach (var move in moveAbilities)
                move.AddMultiplier(this, perLevelSpeedMultipliers[level]);
        }
    }

    public void Disable()
    {
        if (active)
        {
            AddDeactivator(this);
            foreach (var move in moveAbilities)
                move.AddMultiplier(this, 1);
        }
    }

    protected override void UpdateState()
    {
        base.UpdateState();
        if (button != null)
            button.gameObject.SetActive(!deactivators.Exists(o => o != this));
    }

    public override void Act()
    {
        base.Act();
        if (active)
            endurance.Value -= enduranceDecrease * refreshTime;
        if (endurance.Value <= 0)
            Disable();
    }

    public void SpeedUp()
    {
        Instantiate(speed_up_prefab, speed_up_point);
    }
}
