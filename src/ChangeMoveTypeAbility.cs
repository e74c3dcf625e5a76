/// <summary>
/// Switches the animal to one move ability and off the others, with gravity for a ground move and
/// none for flying.
/// </summary>
public class ChangeMoveTypeAbility : Ability
{
    public void ChangeMoveType(BaseMoveAbility move)
    {
        foreach (var other in GetAbilities<BaseMoveAbility>())
            if (other != move)
                other.AddDeactivator(other);
        move.RemoveDeactivator(move);
        animal.useGravity = !(move is FlyAbility);
    }
}
