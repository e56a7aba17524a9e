using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ranged skill that shoots the nearest target in range.
/// </summary>
public class SkillProjectile : SkillBase
{
    protected override List<GameObject> GetEmitTargets()
    {
        return GetNearestTarget();
    }
}
