/*
 * Holds a character prefab's race, weapon and footstep kind, its attack decision times, and a list
 * mapping ANIM_TYPE to clips. Awake caches the Animator or legacy Animation and fills the shared
 * static race-to-voice tables that the voice getters read. AnimateCrossFade uses Mecanim when an
 * Animator exists and legacy Animation otherwise, and returns the clip length.
 * AnimateCrossFadeOnce plays a clip and then queues a fade back to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CharacterPrefabData : MonoBehaviour {

	[ System.Serializable ]
	public class AnimationClipData {
		public ANIM_TYPE 		atype;
		public AnimationClip	clip;
	}

	public enum CHAR_RACE_TYPE {

		MONSTER 		= 0,
		MALE			,
		FEMALE			,
		DWARF			,
		
	};

	public enum CHAR_WEAPON_TYPE {

		HAND			= 0,
		SWORD			,
		BOW				,
		WAND			,
		AX				,
		IRON_MACE		,
		BITE			,
	};

	public enum CHAR_FOOT_STEP_SOUND {
		
		ASPHALT			= 0,
		GRAVEL			,
		AIR				,
	};

	public Animator 	m_ator							= null;
	public Animation 	m_ation 						= null;
	public float		f_attack_decision_time			= 0f;
	public float		f_attack_decision_time_2		= 0f;
	public float		f_attack_decision_time_3		= 0f;
	public float		m_f_scale_of_boss				= 2f;

	public CHAR_RACE_TYPE	race_type = CHAR_RACE_TYPE.MONSTER;
	public CHAR_FOOT_STEP_SOUND 	foot_step_sound = CHAR_FOOT_STEP_SOUND.ASPHALT;
	public CHAR_WEAPON_TYPE weapon_type = CHAR_WEAPON_TYPE.HAND;
	public List< AnimationClipData > l_animation_clip_datas_ = new List< AnimationClipData >();

	/// <summary>
	/// Every Awake rewrites the static tables with the same values, so all instances share one
	/// mapping; the voice getters throw KeyNotFoundException only if no instance has run Awake yet.
	/// </summary>
	private void Awake() {
		
		m_ator = gameObject.GetComponent< Animator >();
		m_ation = gameObject.animation;
	
		if ( m_ator ) {
		}

		m_d_attack_sound_names[ CHAR_RACE_TYPE.FEMALE ] = "snd_voice_female_attack";
		m_d_attack_sound_names[ CHAR_RACE_TYPE.DWARF ] = "snd_voice_dwarf_attack";
		m_d_attack_sound_names[ CHAR_RACE_TYPE.MALE ] = "snd_voice_male_attack";
		m_d_attack_sound_names[ CHAR_RACE_TYPE.MONSTER ] = "snd_voice_monster_attack";

		m_d_hit_sound_names[ CHAR_RACE_TYPE.FEMALE ] = "snd_voice_female_hit";
		m_d_hit_sound_names[ CHAR_RACE_TYPE.DWARF ] = "snd_voice_dwarf_hit";
		m_d_hit_sound_names[ CHAR_RACE_TYPE.MALE ] = "snd_voice_male_hit";
		m_d_hit_sound_names[ CHAR_RACE_TYPE.MONSTER ] = "snd_voice_monster_hit";

		m_d_die_sound_names[ CHAR_RACE_TYPE.FEMALE ] = "snd_voice_female_die";
		m_d_die_sound_names[ CHAR_RACE_TYPE.DWARF ] = "snd_voice_dwarf_die";
		m_d_die_sound_names[ CHAR_RACE_TYPE.MALE ] = "snd_voice_male_die";
		m_d_die_sound_names[ CHAR_RACE_TYPE.MONSTER ] = "snd_voice_monster_die";

		m_d_chase_sound_names[ CHAR_RACE_TYPE.FEMALE ] = "snd_voice_female_chase";
		m_d_chase_sound_names[ CHAR_RACE_TYPE.DWARF ] = "snd_voice_dwarf_chase";
		m_d_chase_sound_names[ CHAR_RACE_TYPE.MALE ] = "snd_voice_male_chase";
		m_d_chase_sound_names[ CHAR_RACE_TYPE.MONSTER ] = "snd_voice_monster_chase";
	}

	public static Dictionary< CHAR_RACE_TYPE, string > m_d_attack_sound_names = new Dictionary< CHAR_RACE_TYPE, string >();
	public static Dictionary< CHAR_RACE_TYPE, string > m_d_hit_sound_names = new Dictionary< CHAR_RACE_TYPE, string >();
	public static Dictionary< CHAR_RACE_TYPE, string > m_d_die_sound_names = new Dictionary< CHAR_RACE_TYPE, string >();
	public static Dictionary< CHAR_RACE_TYPE, string > m_d_chase_sound_names = new Dictionary< CHAR_RACE_TYPE, string >();
	
	public string GetAttackVoiceSoundName() {
		return m_d_attack_sound_names[ race_type ];
	}

	public string GetHitVoiceSoundName() {
		return m_d_hit_sound_names[ race_type ];
	}

	public string GetDieVoiceSoundName() {
		return m_d_die_sound_names[ race_type ];
	}

	public string GetChaseVoiceSoundName() {
		return m_d_chase_sound_names[ race_type ];
	}

	public string GetFootStepSoundName() {
		
		if ( foot_step_sound == CHAR_FOOT_STEP_SOUND.ASPHALT ) {
			
			return "snd_efx_footsteps_run_trainers_asphalt_x8";
			
		} else if ( foot_step_sound == CHAR_FOOT_STEP_SOUND.AIR ) {
			
			return "snd_efx_FABRIC_Movement_Long";
			
		} else {
			
			return "snd_efx_footsteps_run_trainers_compact_gravel_x8";
		}
	}

	/// <summary>
	/// Linear search for the first match. When nothing matches it logs and returns null, and
	/// callers that read .length or .name then throw after this log.
	/// </summary>
	public AnimationClip GetAnimationClip( ANIM_TYPE anm_type ) {
		
		foreach ( var it in l_animation_clip_datas_ ) {
			
			if ( it.atype == anm_type )
				return it.clip;
		}

		Debug.LogError( "There is no animation clip, animation name : " + anm_type.ToString() + ", gameObject name : " + name );
		
		return null;
	}

	public bool IsValid() {

		// Any of the three decision times left at exactly 0 makes the prefab invalid.
		if ( f_attack_decision_time == 0f || 
		    f_attack_decision_time_2 == 0f ||
		    f_attack_decision_time_3 == 0f ) {

			Debug.LogError( "attack decision time is empty." );
			return false;
		}

		if ( m_ator == null && m_ation == null ) {

			Debug.LogError( "There is no component like Animator or Animation." );
			return false;
		}

		// Every ANIM_TYPE needs a clip, except that lie_down, salute and jump are required only
		// for names starting with cha_f02_. For example, cha_m01_x without a jump clip still
		// passes, but cha_f02_x without one fails.
		foreach ( ANIM_TYPE anim_type in System.Enum.GetValues( typeof( ANIM_TYPE ) ) ) {

			if ( !name.StartsWith( "cha_f02_" ) &&
			    ( anim_type == ANIM_TYPE.lie_down ||
			    anim_type == ANIM_TYPE.salute ||
			    anim_type == ANIM_TYPE.jump ) ) {
				
			} else {

				if ( GetAnimationClip( anim_type ) == null ) {

					return false;
				}
			}
		}

		return true;
	}

	public float AnimateCrossFade( ANIM_TYPE atype, float f_time ) {

		float f_ret = 0f;

		if ( m_ator ) {
			
			f_ret = MecanimCrossFade( atype, f_time );
			
		} else {
			
			f_ret = LegacyCrossFade( atype, f_time );
		}

		return f_ret;
	}

	/// <summary>
	/// Waits for the clip length minus the fade time so the blend ends as the clip does; a 1.0 s
	/// clip with a 0.25 s fade starts the idle fade at 0.75 s.
	/// </summary>
	IEnumerator CoCrossFadeQueued( ANIM_TYPE atype, float f_cross_time, float f_wait_time ) {

		yield return new WaitForSeconds( f_wait_time - f_cross_time );

		if ( m_ator ) {
			
			MecanimCrossFade( atype, f_cross_time );
			
		} else if ( m_ation ) {
			
			LegacyCrossFade( atype, f_cross_time );
		}
	}
	
	/// <summary>
	/// Does nothing when neither component exists. Earlier queued idle coroutines are not stopped,
	/// so calling again before a clip ends leaves the first call's idle fade pending.
	/// </summary>
	public void AnimateCrossFadeOnce( ANIM_TYPE atype, float f_cross_time ) {

		if ( m_ator ) { 
			MecanimCrossFade( atype, f_cross_time );

			StartCoroutine( CoCrossFadeQueued( ANIM_TYPE.idle, f_cross_time, 
			                                  GetAnimationClip( atype ).length ) );

		} else if ( m_ation ) {
			
			LegacyCrossFade( atype, f_cross_time );

			StartCoroutine( CoCrossFadeQueued( ANIM_TYPE.idle, f_cross_time, 
			                                  GetAnimationClip( atype ).length ) );
		}
	}
	
	float MecanimCrossFade( ANIM_TYPE atype, float f_time ) {
		
		// Mecanim is addressed by state name, so the Animator needs a state named exactly like the
		// ANIM_TYPE value, such as idle; legacy playback uses the clip's own name instead.
		m_ator.CrossFade( atype.ToString(), f_time );

		return GetAnimationClip( atype ).length;
	}
	
	float LegacyCrossFade( ANIM_TYPE atype, float f_time ) {
		
		m_ation.CrossFade( GetAnimationClip( atype ).name, f_time );

		return GetAnimationClip( atype ).length;
	}

	/// <summary>
	/// Appends without checking for an existing type, so re-adding a type does not replace the clip
	/// GetAnimationClip finds first.
	/// </summary>
	public void AddAnimatorClipData( ANIM_TYPE atype, AnimationClip aclip ) {
		
		AnimationClipData acd = new AnimationClipData();
		acd.atype = atype; 
		acd.clip = aclip;
		l_animation_clip_datas_.Add( acd );
	}

	public void ClearAnimatorClipDatas() {
		
		l_animation_clip_datas_.Clear();
	}

	public bool HasAnimationClip( ANIM_TYPE arg_atype ) {
	
		foreach ( AnimationClipData it in l_animation_clip_datas_ ) {
			
			if ( it.atype == arg_atype ) {
				
				return true;
			}
		}

		return false;
	}
}
