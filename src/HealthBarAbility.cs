/*
 * In angry-animal mode, puts a health bar canvas on the animal, which Act keeps facing the camera
 * and filled toward health over max health; otherwise the ability deactivates itself.
 */
using SwipeControls;
using UnityEngine;
using UnityEngine.UI;

public class HealthBarAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		if (GameManager.Instance.IsAngryAnimal)
		{
			this.health = base.GetAbility<Health>();
			this.healthBarCanvas = Instantiate(GamePrefabs.Instance.canvasHealthBar, base.transform.position, base.transform.rotation, base.transform);
			this.healthBarCanvas.worldCamera = Camera.main;
			this.barFill = this.healthBarCanvas.transform.GetChild(0).GetChild(0).GetComponentInChildren<Image>();
		}
		else
		{
			base.AddDeactivator(this);
		}
		base.AbilityStart();
	}

	public override void Act()
	{
		this.healthBarCanvas.transform.LookAt(base.transform.position + this.healthBarCanvas.worldCamera.transform.rotation * Vector3.forward, this.healthBarCanvas.worldCamera.transform.rotation * Vector3.up);
		// If refreshTime is 0.05, each Act closes a fifth of the gap; from 0.25 up Lerp clamps its
		// factor to 1 and the bar jumps straight to the target.
		this.barFill.fillAmount = Mathf.Lerp(this.barFill.fillAmount, this.health.Value / this.health.maxValue, this.refreshTime * 4f);
	}

	private Canvas healthBarCanvas;

	private Image barFill;

	private Health health;
}
