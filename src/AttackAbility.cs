/// <summary>
/// The animal's normal attack.
/// </summary>
public class AttackAbility : ActiveAbility
{
}
