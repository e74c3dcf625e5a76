/*
 * Keeps a chasing boss near its spawn point: AbilityStart leaves a marker at the boss's starting
 * position, and each Act compares the boss's distance from it with letGoRadius.
 */
using SwipeControls;
using UnityEngine;

public class BossAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		// The marker is a separate object parented to the map marks container, not to the boss, so
		// it stays put while the boss moves.
		this.startPos = new GameObject("BossStartPos").transform;
		this.startPos.position = this.animal.animalTransform.position;
		this.startPos.SetParent(GameManager.Instance.mapMarksContainer);
		this.agressiveAbility = base.GetAbility<AgressiveAbility>();
		this.pathFindAbility = base.GetAbility<PathFindAbility>();
	}

	public override void Act()
	{
		base.Act();
		// A chasing boss that strays past letGoRadius lets go and is sent home.
		if (this.agressiveAbility.activated)
		{
			float distance = Vector3.Distance(this.animal.animalTransform.position, this.startPos.position);
			if (distance > this.letGoRadius)
			{
				this.pathFindAbility.SetTarget(this.agressiveAbility, this.startPos);
				this.agressiveAbility.activated = false;
			}
		}
	}

	private void OnEnable()
	{
		// Enabling and disabling the component run the base activation hooks.
		base.OnActivate();
	}

	private void OnDisable()
	{
		base.OnDeactivate();
	}

	private Transform startPos;

	private AgressiveAbility agressiveAbility;

	private PathFindAbility pathFindAbility;

	public float letGoRadius = 20f;
}
