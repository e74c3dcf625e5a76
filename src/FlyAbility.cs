using System;

/// <summary>
/// Flying; flyUpdateLevelEvent tells of a new flight level.
/// </summary>
public class FlyAbility : BaseMoveAbility
{
    public event Action flyUpdateLevelEvent;
}
