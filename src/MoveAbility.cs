/// <summary>
/// Walking on the ground.
/// </summary>
public class MoveAbility : BaseMoveAbility
{
}
