/// <summary>
/// Lets the animal gather allies.
/// </summary>
public class GetAllysAbility : Ability
{
}
