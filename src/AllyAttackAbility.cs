/// <summary>
/// Stores base attack and per-level bonus, both overwritten from cloud ability data.
/// </summary>
public class AllyAttackAbility : Ability
{
	public override void ApplyCloudData(Animal.CloudAbilitiesData data)
	{
		this.baseAttack = data.baseLevel;
		this.perLevelBonus = data.perLevelBonus;
	}

	public float baseAttack;

	public float perLevelBonus;
}
