using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts when the player presses its button, which is shown while the ability is active and
/// something activates it.
/// </summary>
public class ActiveAbility : Ability
{
    [Header("Active")]
    public Button button;
    public Sprite buttonSprite;
    public ButtonCoolDown buttonCoolDown;
    public AudioClip[] actionSounds;

    [NonSerialized] public List<object> activators = new List<object>();

    public override void AbilityStart()
    {
        base.AbilityStart();
        if (button != null)
            button.onClick.AddListener(Act);
    }

    public void AddActivator(object activator)
    {
        if (!activators.Contains(activator))
            activators.Add(activator);
    }

    public bool RemoveActivator(object activator)
    {
        return activators.Remove(activator);
    }

    protected virtual void Update()
    {
        if (button != null)
            button.gameObject.SetActive(active && activators.Count > 0);
    }
}
