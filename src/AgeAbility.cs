using System;

/// <summary>
/// The animal's age; AgeChanged tells of a new one.
/// </summary>
public class AgeAbility : Ability
{
    public Age currentAge;

    public event Action<AgeAbility> AgeChanged;

    public void Set(Age age)
    {
        currentAge = age;
        if (AgeChanged != null)
            AgeChanged(this);
    }
}
