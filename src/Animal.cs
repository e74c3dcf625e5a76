/*
 * An animal gathers every ability on itself and its children, wakes each of them in Awake, then in
 * Start hands out rows of its balance sheet before it starts them. Collisions go to the abilities
 * listed in collisionCheckers, and the abilities find one another through GetAbility and
 * GetAbilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A creature: it gathers its abilities, awakes and starts them, and hands them its collisions and
/// the rows of its balance sheet.
/// </summary>
public class Animal : MonoBehaviour
{
    public enum Side { Enemy, Ally }

    /// <summary>
    /// A row of the balance sheet: the values for the ability of that class name.
    /// </summary>
    [Serializable]
    public class CloudAbilitiesData
    {
        public string ability;
        public float baseLevel;
        public float perLevelBonus;
        public float regeneration;
        public float perLevelRegenerationBonus;
    }

    public Side side;
    public Transform animalTransform;

    [Header("Balance")]
    public string balanceBook;
    public string balanceSheet;

    [NonSerialized] public List<Animator> animators;
    [NonSerialized] public List<Ability> abilities;
    [NonSerialized] public List<Ability> collisionCheckers = new List<Ability>();
    [NonSerialized] public CharacterController cc;
    [NonSerialized] public Rigidbody rb;

    public bool useGravity
    {
        // Without a Rigidbody this reads false, and the setter does nothing.
        get { return rb != null && rb.useGravity; }
        set { if (rb != null) rb.useGravity = value; }
    }

    void Awake()
    {
        if (animalTransform == null)
            animalTransform = transform;
        animators = GetComponentsInChildren<Animator>(true).ToList();
        // Passing true also gathers abilities on inactive children.
        abilities = GetComponentsInChildren<Ability>(true).ToList();
        cc = GetComponent<CharacterController>();
        rb = GetComponent<Rigidbody>();
        foreach (var ability in abilities)
            ability.AbilityAwake();
    }

    void Start()
    {
        // A row goes to every ability whose exact class name equals row.ability; a subclass with
        // another name gets nothing.
        if (!string.IsNullOrEmpty(balanceBook))
        {
            var rows = SheetReader.ReadSheet<CloudAbilitiesData>(balanceBook, balanceSheet);
            if (rows != null)
                foreach (var row in rows)
                    foreach (var ability in abilities.Where(a => a.GetType().Name == row.ability))
                        ability.ApplyCloudData(row);
        }
        // Starting comes after the sheet rows, so each ability starts with its balanced values.
        foreach (var ability in abilities)
            ability.AbilityStart();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Iterating over a copy lets a checker add or remove checkers while it is being called.
        foreach (var checker in collisionCheckers.ToArray())
            checker.AnimalOnCollisionEnter(collision);
    }

    public T GetAbility<T>() where T : Ability
    {
        // Returns the first matching ability in the order they were gathered, or null when there
        // is none.
        return abilities.OfType<T>().FirstOrDefault();
    }

    public List<T> GetAbilities<T>() where T : Ability
    {
        return abilities.OfType<T>().ToList();
    }
}
