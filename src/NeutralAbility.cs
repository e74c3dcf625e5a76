/// <summary>
/// Keeps aggression off until health raises Damaged; Rage then deactivates peacefulness, lifts its
/// own block on aggression and deactivates this ability, and stays subscribed for later hits.
/// </summary>
public class NeutralAbility : Ability
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.health = base.GetAbility<Health>();
		this.peacefulAbility = base.GetAbility<PeacefulAbility>();
		this.agressiveAbility = base.GetAbility<AgressiveAbility>();
		this.agressiveAbility.AddDeactivator(this);
		this.health.Damaged += this.Rage;
	}

	public void Rage(UnityEngine.Object source, Health health, string message)
	{
		this.peacefulAbility.AddDeactivator(this);
		this.agressiveAbility.RemoveDeactivator(this);
		base.AddDeactivator(this);
	}

	private Health health;

	private PeacefulAbility peacefulAbility;

	private AgressiveAbility agressiveAbility;
}
