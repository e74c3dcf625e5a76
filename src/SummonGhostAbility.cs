/*
 * Keeps a ghost ally only while the player's age equals childPlayerAge. ChangePlayerAge runs on
 * start and on every AgeChanged event. At that age it spawns a ghost if none exists and shows it.
 * At any other age it removes the ghost from the ally side, destroys it after one second and
 * clears the reference.
 */
using UnityEngine;
using System.Linq;

public class SummonGhostAbility : Ability
{
    public Age allyGhostAge;
    AllyAbility ghost;
    AgeAbility playerAge;
    public Age childPlayerAge;

    public override void AbilityStart()
    {
        base.AbilityStart();
        playerAge = GetAbility<AgeAbility>();
        if (playerAge)
        {
            playerAge.AgeChanged += ChangePlayerAge;
            ChangePlayerAge(playerAge);
        }
    }

    void ChangePlayerAge(AgeAbility age)
    {
        if (playerAge.currentAge == childPlayerAge)
        {
            if (ghost == null)
            {
                SpawnGhost();
            }

            // This is checked again because SpawnGhost leaves ghost null when no ally prefab with
            // an AgeAbility is found.
            if (ghost != null)
            {
                ghost.gameObject.SetActive(true);
            }
        }
        else
        {
            if (ghost != null)
            {
                ghost.DeleteAlly(Animal.Side.Ally);
                Destroy(ghost.animal.gameObject, 1);
                // Clearing the reference lets a later return to childPlayerAge spawn a fresh
                // ghost.
                ghost = null;
            }            
        }
    }

    void SpawnGhost()
    {
        // Only ally prefabs that have an AgeAbility in their children qualify, because the spawned
        // copy must take allyGhostAge.
        Bot templateChild = GamePrefabs.Instance.allys.Where(o => o.GetComponentInChildren<AgeAbility>() != null).ToArray().RandomItem();
        if (templateChild != null)
        {
            // The ghost appears near the player's position, randomized on XZ, and is then bound to
            // this animal as its ally.
            Bot child = Instantiate(templateChild, animal.animalTransform.position.RandomizeXZ(2), Quaternion.identity);
            ghost = child.GetAbility<AllyAbility>();
            ghost.SetAlly(animal);
            AgeAbility childAge = child.GetAbility<AgeAbility>();
            childAge.Set(allyGhostAge);
        }
        else
            Debug.LogError("Не найден союзник с поддержкой возраста!");
    }
}
