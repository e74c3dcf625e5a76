/*
 * Regenerates this stat each refresh at a rate chosen from movement. The full regenRate applies
 * when the first move ability is inactive or still, nothing while sprinting, and Regeneration/2
 * while moving without sprinting. Change adds a raw amount.
 */
using UnityEngine;

public class Endurance : StatAbility
{
    System.Collections.Generic.List<BaseMoveAbility> moves;
    AttackAbility attackAbility;

    public float regenRate = 10;
    public float slowdownSpeedValue = 5;

    public override void AbilityStart()
    {
        moves = animal.GetAbilities<BaseMoveAbility>();
        attackAbility = GetAbility<AttackAbility>();

        base.AbilityStart();
    }

    public override void Act()
    {
        var currentRegenRate = regenRate;

        // Only the first move ability in the list is checked.
        var moveSpeed = moves[0].active ? moves[0].moveSpeed : 0;
        if (moveSpeed > 0)
        {
            if (animal.GetAbility<SprintAbility>().active)
                currentRegenRate = 0;
            else
           {

                currentRegenRate = Regeneration/2;
           }
            
        }

        // Example: idle with regenRate 10 and refreshTime 0.5 adds 5 per Act.
        Value += currentRegenRate * refreshTime;
    }

    public void Change(float change)
    {
        Value += change;
      
    }
}
