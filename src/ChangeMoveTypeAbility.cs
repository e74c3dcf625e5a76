/// <summary>
/// Switches the animal to one move ability and off the others.
/// </summary>
public class ChangeMoveTypeAbility : Ability
{
    public void ChangeMoveType(BaseMoveAbility move)
    {
        foreach (var other in GetAbilities<BaseMoveAbility>())
            if (other != move)
                other.AddDeactivator(other);
        move.RemoveDeactivator(move);
    }
}
