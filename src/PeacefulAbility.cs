/// <summary>
/// Keeps the animal from attacking while it is active.
/// </summary>
public class PeacefulAbility : PassiveAbility
{
}
