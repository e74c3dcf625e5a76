/*
 * Cooldown special attack. Update enables it only while the regular attack is active and
 * endurance, if present, covers enduranceCost. Act raises Attack, spends endurance, starts the
 * cooldown, triggers the animation and damages other-side animals with Health in the trigger
 * collider. Attacked is raised before each hit, and Kill when ApplyDamage returns true.
 */
using UnityEngine;

public class SuperAttackAbility : ActiveAbility
{
    public System.Action Attack;
    public System.Action<SuperAttackAbility, Health> Attacked;
    public System.Action<Animal> Kill;

    AttackAbility attackAbility;
    Endurance endurance;
    public float enduranceCost = 25;
    public float damage = 100;
    public float perLevelDamageBonus;
    public float baseCooldown = 20;
    public float perLevelCoolDownBonus = -1;

    public PlayerTriggerCollider triggerCollider;

    public override void AbilityStart()
    {
        base.AbilityStart();
        attackAbility = GetAbility<AttackAbility>();
        endurance = GetAbility<Endurance>();        
    }

    protected override void Update()
    {
        base.Update();
        // A missing Endurance counts as affordable. With endurance 24 and cost 25, the ability
        // removes itself as an activator.
        bool enduranceCondition = (endurance == null || endurance.Value >= enduranceCost);
        if (enduranceCondition && attackAbility.active)
        {
            AddActivator(this);
        }
        else
        {
            RemoveActivator(this);
        }
    }

    public override void Act()
    {
        base.Act();
        if (Attack != null)
        {
            Attack();
        }
        if (endurance != null)
        {
            endurance.Value -= enduranceCost;
        }

        // With the defaults 20 and -1, level 5 gives a cooldown of 20 + (-1 × 5) = 15.
        buttonCoolDown.SetTimer(baseCooldown + perLevelCoolDownBonus * level);

        foreach (var animator in animal.animators)
        {
            animator.SetTrigger("specialAttack");
        }

        foreach (var attacked in triggerCollider.collidedObjects)
        {
            if (attacked == null)
                continue;
            Animal animal = attacked.GetComponent<Animal>();
            if (animal == null)
                continue;

            // The local animal shadows the field, so this.animal is the attacker. Same-side
            // animals are skipped.
            if (animal.side != this.animal.side)
            {
                Health health = animal.GetAbility<Health>();
                if (health != null)
                {
                    if (Attacked != null)
                    {
                        Attacked(this, health);
                    }

                    // Damage grows linearly with level: with a bonus of 10, level 3 gives 100 + 10
                    // × 3 = 130.
                    if (health.ApplyDamage(this, "super attack from " + this.animal.name, damage + perLevelDamageBonus * level, true))
                    {
                        if (Kill != null)
                        {
                            Kill(animal);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// baseLevel and perLevelBonus set damage, and regeneration and its per-level bonus set the
    /// cooldown. enduranceCost is left unchanged.
    /// </summary>
    public override void ApplyCloudData(Animal.CloudAbilitiesData data)
    {
        damage = data.baseLevel;
        perLevelDamageBonus = data.perLevelBonus;
        baseCooldown = data.regeneration;
        perLevelCoolDownBonus = data.perLevelRegenerationBonus;
    }
}
