/*
 * Stat ability whose Value is reset to zero when it starts.
 */
using UnityEngine;

public class SpawnAllies : StatAbility
{
    public override void AbilityStart()
    {
        base.AbilityStart();
        Value = 0;
    }
}
