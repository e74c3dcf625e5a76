/*
 * Tracks an animal's health. ApplyDamage lowers Value, raises Damaged and stamps lastDamage, then
 * calls Die once Value reaches zero or below. Die raises Death, plays the death sound, sets the
 * animators to dead and deactivates every ability with this component as deactivator. It then
 * adjusts colliders and the Rigidbody, and either makes the game lose for the player or schedules
 * the corpse's removal for others. Resurrect undoes the animator and deactivator changes,
 * unfreezes position and refills Value to maxValue.
 */
using System;
using UnityEngine;

public class Health : StatAbility
{
    [Header("Health")]
    public AudioClip attackedSound;
    public AudioClip deathSound;

    public float lastDamage;

    GetAllysAbility getAllysAbility;

    public bool triggerColliderOnDeath = true;

    public override void AbilityStart()
    {
        base.AbilityStart();
        getAllysAbility = GetAbility<GetAllysAbility>();
    }

    public event Action<Health, string> Death;
    public event Action<UnityEngine.Object, Health, string> Damaged;

    public void Resurrect()
    {
        foreach (var animator in animal.animators)
        {

            animator.SetBool("dead", false);
            animator.SetTrigger("die");
        }
        foreach (var ability in animal.abilities)
        {
            // Removes the deactivator that Die put on every ability, so they can run again.
            ability.RemoveDeactivator(this);
        }
       
        var rb = animal.GetComponent<Rigidbody>();

        // Position is freed again and rotation stays locked on all axes.
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                         RigidbodyConstraints.FreezeRotationZ;
        Value = maxValue;
    }


    /// <summary>
    /// Returns true only for the hit that brings Value to zero or below and triggers Die.
    /// </summary>
    public bool ApplyDamage(UnityEngine.Object source, string message, float damage, bool isAttack,bool playSound = true)
    {
       
        // Damage arriving while Value is exactly zero is ignored and reports false.
        if (Value == 0)
            return false;

        Value -= damage;

        if (Damaged != null)
            Damaged(source, this, message);


        // Real-time stamp, so it is not affected by time scale.
        lastDamage = Time.realtimeSinceStartup;
        if (Value <= 0)
        {
            Die(message);
            return true;
        }
        else
        {
            // The attacked sound plays only for surviving hits that are attacks and have playSound
            // set.
            if (playSound)
            {
                if (isAttack)
                {
                    if (attackedSound != null)
                        SoundManager.PlaySound(attackedSound, 1, false, animal.animalTransform);
                }
            }
        }

        return false;
    }

    void Die(string message)
    {
        if (Death != null)
            Death(this, message);

        if (deathSound != null)
            SoundManager.PlaySound(deathSound, 1, false, animal.animalTransform);

        foreach (var animator in animal.animators)
        {
            animator.SetBool("dead", true);
            animator.SetTrigger("die");
        }

        foreach (var ability in animal.abilities)
        {
            // Deactivates every ability. Resurrect removes the same deactivator.
            ability.AddDeactivator(this);
        }

        if (animal.cc != null)
        {
            animal.cc.enabled = false;

            // Non-player animals get a capsule shaped like the disabled CharacterController, so
            // the body keeps a collider.
            if (!playerAbility)
            {
                var collider = animal.gameObject.AddComponent<CapsuleCollider>();

                collider.height = animal.cc.height;
                collider.center = animal.cc.center;
                collider.radius = animal.cc.radius;
            }
        }

        var rb = animal.GetComponent<Rigidbody>();

        if (triggerColliderOnDeath)
        {
            // Non-players lose their Rigidbody. Unity destroys it at the end of the frame, so the
            // constraint line below still reaches it.
            if (!playerAbility)
                Destroy(rb);

            if (rb != null)
                rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        else
        {
            // Y position stays free here, so the body can still fall.
            if (rb != null)
                rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }

        if (playerAbility)
            SwipeControls.GameManager.Instance.Lose();
        else
        {
            // Non-player corpses are handed to DestroyManager with a 120 delay and broken if they
            // carry a Breakeable.
            DestroyManager.Destroy(animal.gameObject, 120);
            var breakeable = animal.GetComponent<Breakeable>();
            if (breakeable != null)
                breakeable.Break(Vector3.zero, float.PositiveInfinity);
        }
    }


}
