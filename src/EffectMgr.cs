using UnityEngine;
using System.Collections;

/// <summary>
/// Visual effects: spawns a named effect prefab for m_f_effect_life seconds. Not to be confused
/// with AffectMgr, which applies gameplay affects.
/// </summary>
public class EffectMgr : SingleTon<EffectMgr>
{
	public float m_f_effect_life = 3f;

	/// <summary>
	/// b_real_time counts the life in real seconds, for effects shown while the time scale may
	/// be lowered, such as on the stage result.
	/// </summary>
	public GameObject PlayEffect(string eff_name, Vector3 v_local_pos, Transform tf_parent, bool b_real_time = false)
	{
		GameObject eff = SingleTon<GameObjectPoolMgr>.inst.Create(eff_name, v_local_pos, Quaternion.identity, tf_parent);
		if (b_real_time)
			StartCoroutine(CoDestroyEffectRealTime(eff, m_f_effect_life));
		else
			SingleTon<GameObjectPoolMgr>.inst.Destroy(eff, m_f_effect_life);
		return eff;
	}

	IEnumerator CoDestroyEffectRealTime(GameObject eff, float f_life)
	{
		yield return StartCoroutine(Utility.WaitForRealSeconds(f_life));
		if (eff != null)
			DestroyEffect(eff);
	}

	public void DestroyEffect(GameObject eff)
	{
		SingleTon<GameObjectPoolMgr>.inst.Destroy(eff);
	}
}
