/// <summary>
/// Climbing along walls.
/// </summary>
public class WallMoveAbility : BaseMoveAbility
{
}
