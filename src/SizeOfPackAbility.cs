/// <summary>
/// MaxAllies adds perLevelBonus per level to additionalAllies: defaults 5 and 1 give 8 at level 3;
/// cloud values are truncated.
/// </summary>
public class SizeOfPackAbility : Ability
{
	public int MaxAllies
	{
		get
		{
			return this.additionalAllies + this.perLevelBonus * this.level;
		}
	}

	public override void ApplyCloudData(Animal.CloudAbilitiesData data)
	{
		this.additionalAllies = (int)data.baseLevel;
		this.perLevelBonus = (int)data.perLevelBonus;
	}

	public int spawned;

	public int additionalAllies = 5;

	public int perLevelBonus = 1;
}
