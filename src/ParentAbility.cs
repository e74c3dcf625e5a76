/// <summary>
/// Marks the parent of a child.
/// </summary>
public class ParentAbility : Ability
{
}
