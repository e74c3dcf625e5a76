/*
 * Refills the AirStat while the breath point is at or above the start point, playing breath
 * particles and blending to the standard mixer snapshot; otherwise it pauses the particles and
 * blends to the underwater snapshot. Act relies on AbilityStart having fetched the AirStat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class BreathAbility : PassiveAbility
{
    public Transform pointBreath, startPointBreath;
    AirStat air;

    public AudioMixerSnapshot underWaterSnapshot, standardSnapshot;

    public override void AbilityStart()
    {
        base.AbilityStart();
        air = GetAbility<AirStat>();
    }

    public override void Act()
    {
        base.Act();
            if (pointBreath.position.y >= startPointBreath.position.y)
            {
                // This adds a fifth of maxValue per unit of refreshTime; for example, maxValue 100
                // and refreshTime 0.5 add 10.
                air.Value += (air.maxValue / 5) * refreshTime;
                pointBreath.GetComponentInChildren<ParticleSystem>().Play();

                if (air.Value == air.maxValue) { pointBreath.GetComponentInChildren<ParticleSystem>().Pause(); }

                Debug.Log("You Breath!");
                standardSnapshot.TransitionTo(.5f);
           }
            else
            {
                pointBreath.GetComponentInChildren<ParticleSystem>().Pause();

                Debug.Log("You cannot Breath!");
            underWaterSnapshot.TransitionTo(.5f);
        }
    }
}
