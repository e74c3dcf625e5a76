/// <summary>
/// Stores base health and per-level bonus, both overwritten from cloud ability data.
/// </summary>
public class AllyHealthAbility : Ability
{
	public override void ApplyCloudData(Animal.CloudAbilitiesData data)
	{
		this.baseHealth = data.baseLevel;
		this.perLevelBonus = data.perLevelBonus;
	}

	public float baseHealth;

	public float perLevelBonus;
}
