using System;

/// <summary>
/// Makes the animal attack; activated tells whether it is chasing now.
/// </summary>
public class AgressiveAbility : PassiveAbility
{
    [NonSerialized] public bool activated;
}
