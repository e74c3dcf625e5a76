using UnityEngine;

/// <summary>
/// A choice among totalObjects options of the animal's look; the selected one is applied at start.
/// </summary>
public abstract class CustomizeAbillity : Ability
{
    [Header("Customize")]
    public int selected;
    public int totalObjects;

    protected abstract void Set();

    public override void AbilityStart()
    {
        base.AbilityStart();
        Set();
    }

    public void Select(int index)
    {
        selected = index % totalObjects;
        Set();
    }
}
