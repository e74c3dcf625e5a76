using System;
using UnityEngine;

public class ChildAbility : PassiveAbility
{
	public override void AbilityAwake()
	{
		base.AbilityAwake();
		this.pathFindAbility = base.GetAbility<PathFindAbility>();
		this.peacefulAbility = base.GetAbility<PeacefulAbility>();
		this.allyAbility = base.GetAbility<AllyAbility>();
		this.moveAbility = base.GetAbility<MoveAbility>();
	}

	/// <summary>
	/// While this child exists, the parent female stops being an ally and stops being peaceful, and
	/// she paths towards the child.
	/// </summary>
	public override void AbilityStart()
	{
		base.AbilityStart();
		if (this.parentFemale != null)
		{
			this.parentAllyAbility = this.parentFemale.GetAbility<AllyAbility>();
			this.parentAllyAbility.AddDeactivator(this);
			this.parentPeacefulAbility = this.parentFemale.GetAbility<PeacefulAbility>();
			this.parentPeacefulAbility.AddDeactivator(this);
			this.parentPathFindAbility = this.parentFemale.GetAbility<PathFindAbility>();
			this.parentPathFindAbility.SetTarget(this, base.transform);
		}
		// The run target exists only with a home, and Act uses it under the same check. It is made
		// once and reused when the start is repeated.
		if (this.home != null)
		{
			if (this.runTargetTransform == null)
				this.runTargetTransform = new GameObject("childRunTarget").transform;
			this.runTargetTransform.position = this.home.transform.position;
		}
	}

	/// <summary>
	/// While active, the child is neither peaceful nor an ally.
	/// </summary>
	protected override void OnActivate()
	{
		base.OnActivate();
		this.peacefulAbility.AddDeactivator(this);
		this.allyAbility.AddDeactivator(this);
	}

	/// <summary>
	/// Once deactivated, the child is peaceful and an ally again.
	/// </summary>
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		this.peacefulAbility.RemoveDeactivator(this);
		this.allyAbility.RemoveDeactivator(this);
	}

	/// <summary>
	/// Repeats the whole start sequence, reusing the run target.
	/// </summary>
	public void ForceStart()
	{
		this.AbilityStart();
	}

	public override void Act()
	{
		base.Act();
		if (this.home != null)
		{
			// Each offset lies in [-eatFoodRadius, eatFoodRadius], so with 0.5 it is within half a
			// unit of home. A new point is picked on every Act.
			float offsetX = UnityEngine.Random.Range(-1f, 1f) * this.eatFoodRadius;
			float offsetZ = UnityEngine.Random.Range(-1f, 1f) * this.eatFoodRadius;
			this.runTargetTransform.position = this.home.transform.position + new Vector3(offsetX, 0f, offsetZ);
			this.pathFindAbility.SetTarget(this, this.runTargetTransform);
		}
	}

	public Home home;

	public Animal parentFemale;

	public ParentAbility parent;

	public float eatFoodRadius = 0.5f;

	private EatAbility eatAbility;

	private PathFindAbility pathFindAbility;

	private PeacefulAbility peacefulAbility;

	private AllyAbility allyAbility;

	private MoveAbility moveAbility;

	private Transform runTargetTransform;

	private PeacefulAbility parentPeacefulAbility;

	private AllyAbility parentAllyAbility;

	private PathFindAbility parentPathFindAbility;
}
