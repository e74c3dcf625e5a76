/*
 * Moves a car between random car points and wrecks it on its first collision with an animal of
 * another side, damaging that animal by 50, freezing its own body, dealing itself infinite damage
 * and destroying it 120 seconds later.
 */
using UnityEngine;

public class CarAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.pathFind = base.GetAbility<PathFindAbility>();
		this.pathFind.graphMask = 2;
		this.animal.collisionCheckers.Add(this);
	}

	public override void Act()
	{
		base.Act();
		if (this.pathFind.target == null || this.pathFind.TargetReached)
		{
			this.pathFind.SetTarget(this, GamePrefabs.Instance.carPoints.RandomItem());
		}
	}

	public override void AnimalOnCollisionEnter(Collision col)
	{
		Animal other = col.gameObject.GetComponent<Animal>();
		if (other != null && other.side != this.animal.side)
		{
			// Unregistering first keeps a second collision from repeating the crash while the
			// wreck lingers.
			this.animal.collisionCheckers.Remove(this);
			base.AddDeactivator(this);
			this.animal.rb.constraints = RigidbodyConstraints.FreezeAll;
			if (this.animal.cc != null)
			{
				this.animal.cc.enabled = false;
			}
			Health otherHealth = other.GetAbility<Health>();
			if (otherHealth != null)
			{
				otherHealth.ApplyDamage(this, "hit by car", 50f, false, true);
			}
			Destroy(base.gameObject, 120f);
			Health health = this.animal.GetAbility<Health>();
			if (health != null)
			{
				health.ApplyDamage(this, "broke", float.PositiveInfinity, true, true);
			}
		}
	}

	private PathFindAbility pathFind;
}
