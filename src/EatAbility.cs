/*
 * Lets the animal eat Food reported by the player trigger. CheckItem adds each Food as an
 * activator, and UncheckItem removes it and ends eating if it is the current food. Act chooses the
 * current food and resets the progress bar. Update then eats a frame's share and adds the eaten
 * amount to whichever stats exist. Registration with the trigger happens in AbilityStart.
 */
using System;
using UnityEngine;

public class EatAbility : ActiveAbility, IItemChecker
{
	public Action<Food> StartEating;
	public Action<Food> EndEating;
	public Action<Food> AteFood;

	public float eatTime = 4.5f;

    public int specialFoodReward = 200;

	public PlayerTriggerCollider trigger;

	public Food currentFood;

	Health health;
	Satiety satiety;
	Venom venom;

	public override void AbilityStart()
	{
		base.AbilityStart();

		health = GetAbility<Health>();
		satiety = GetAbility<Satiety>();
		venom = GetAbility<Venom>();

		trigger.itemCheckers.Add(this);
	}

	public override void Act()
	{
		if (activators.Count > 0)
		{
			// Food already being eaten is kept, and the latest activator is used only when none is
			// current.
			if (currentFood == null)
			{
				currentFood = activators.LastItem() as Food;
			}

			DestroyManager.RefreshTimer(currentFood.gameObject);

			if (StartEating != null) StartEating(currentFood);

            UIController.Instance.ResetProgressBar(buttonSprite, currentFood.progress);

            //Play sound
            if (actionSounds.Length > 0)
				SoundManager.PlaySound(actionSounds.RandomItem(), 1f, false, animal.animalTransform);
		}
	}

	protected override void Update()
	{
		base.Update();


		if (activators.Count > 0)
		{
			if (currentFood != null)
			{
				animal.animators.ForEach(animator => animator.SetTrigger("eating"));

				// For example, 4.5 × 0.02 s gives 0.09 per frame, and the returned amount scales
				// every restore.
				float eaten = currentFood.Eat(this, eatTime * Time.deltaTime);

				if (eaten > 0f)
				{
					UIController.Instance.ShowProgress(buttonSprite, currentFood.progress, 1f, false);

					if (health != null)
						health.Value += eaten * currentFood.healthRestore;
					if (satiety != null)
						satiety.Value += eaten * currentFood.satietyRestore;
					if (venom != null)
						venom.Value += eaten * currentFood.healthRestore;
				}
			}
		}
	}

	public void Ate(Food food)
	{
		if (AteFood != null) AteFood(food);
	}

	void OnDestroyFood(Food food)
	{
		UncheckItem(food.gameObject);
	}

	public void CheckItem(GameObject item)
	{
		Food food = Food.Check(item);

		if (food != null)
		{
			AddActivator(food);
			food.Destroyed += OnDestroyFood;
		}
	}

	public void UncheckItem(GameObject item)
	{
		Food food = item.GetComponent<Food>();

		if (food != null)
		{
			if (RemoveActivator(food))
			{
				food.Destroyed -= OnDestroyFood;

				if (food == currentFood)
				{
					if (EndEating != null) EndEating(currentFood);
					currentFood = null;
				}
			}
		}
	}
}
