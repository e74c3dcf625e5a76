using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part of an animal's behaviour. It is active while it has started and nothing deactivates it;
/// the Animal calls AbilityAwake and AbilityStart.
/// </summary>
public class Ability : MonoBehaviour
{
    [Header("Ability")]
    public int level;
    public float refreshTime = 0.1f;

    [NonSerialized] public Animal animal;
    [NonSerialized] public bool playerAbility;
    [NonSerialized] public bool initialized;
    [NonSerialized] public bool active;
    [NonSerialized] public List<object> deactivators = new List<object>();

    public virtual void AbilityAwake()
    {
        animal = GetComponentInParent<Animal>();
        playerAbility = animal is Player;
    }

    public virtual void AbilityStart()
    {
        initialized = true;
        UpdateState();
    }

    public virtual void Act()
    {
    }

    public void AddDeactivator(object deactivator)
    {
        if (!deactivators.Contains(deactivator))
            deactivators.Add(deactivator);
        UpdateState();
    }

    public void RemoveDeactivator(object deactivator)
    {
        deactivators.Remove(deactivator);
        UpdateState();
    }

    protected virtual void UpdateState()
    {
        bool nowActive = initialized && deactivators.Count == 0;
        if (nowActive == active)
            return;
        active = nowActive;
        if (active)
            OnActivate();
        else
            OnDeactivate();
    }

    protected virtual void OnActivate()
    {
    }

    protected virtual void OnDeactivate()
    {
    }

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return animal.GetAbilities<T>();
    }

    /// <summary>
    /// Takes a row of the balance sheet; the abilities that are balanced override it.
    /// </summary>
    public virtual void ApplyCloudData(Animal.CloudAbilitiesData data)
    {
    }

    public virtual void AnimalOnCollisionEnter(Collision collision)
    {
    }
}
