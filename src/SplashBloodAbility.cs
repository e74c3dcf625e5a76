/*
 * Spawns a random blood particle prefab at the creature's position and rotation each time its
 * Health reports damage, and destroys it after five seconds. With the global blood setting off,
 * the ability registers itself as a deactivator and Health stays null.
 */
using UnityEngine;


public class SplashBloodAbility : Ability
{
    Health health;
    public override void AbilityStart()
    {
        if (GamePrefabs.Instance.useBlood)
        {
            health = GetAbility<Health>();
        }
        else
        {
            AddDeactivator(this);
        }

        base.AbilityStart();
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        if (health!=null)
        {
            // The handler is attached on activation and removed on deactivation, so toggling never
            // stacks handlers.
            health.Damaged += OnDamage;
        }
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        if (health != null)
        {
            health.Damaged -= OnDamage;
        }
    }


    public void OnDamage(Object source, Health health, string message)
    {
        GameObject newBlood = Instantiate(GamePrefabs.Instance.bloodParticles.RandomItem(), animal.animalTransform.position, animal.animalTransform.rotation);
        Destroy(newBlood, 5);
    }
}
