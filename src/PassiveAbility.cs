/*
 * While the ability is active, one coroutine calls Act every refreshTime seconds; activation
 * starts it and deactivation stops it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Acts by itself: while active, Act runs every refreshTime seconds.
/// </summary>
public class PassiveAbility : Ability
{
    Coroutine acting;

    protected override void OnActivate()
    {
        base.OnActivate();
        // The guard keeps a second loop from starting if the ability is activated again.
        if (acting == null)
            acting = StartCoroutine(ActEvery());
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        if (acting != null)
        {
            StopCoroutine(acting);
            acting = null;
        }
    }

    IEnumerator ActEvery()
    {
        while (true)
        {
            // The first Act comes one refreshTime after activation, not at once.
            yield return new WaitForSeconds(refreshTime);
            Act();
        }
    }
}
