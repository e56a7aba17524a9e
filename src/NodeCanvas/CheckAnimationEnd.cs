using UnityEngine;

namespace NodeCanvas{
	namespace Conditions{

		/// <summary>
		/// True once the character's clip of animationClipType has played its length since the state
		/// began. In the "attack" state the clip is the emitted skill's (FieldCharacterSystem.GetSkillAnim),
		/// as PlayAnimationAction plays it.
		/// </summary>
		[Category("@Custom/Animation")]
		public class CheckAnimationEnd: ConditionTask {

			public ANIM_TYPE animationClipType;

			private int m_n_last_check_frame = -10;
			private float m_f_begin_time;

			protected override string info{
				get {return "Animation '" + animationClipType.ToString() + "' ended";}
			}

			protected override bool OnCheck(){
				// A state's transitions are checked every frame, so a frame without a check means
				// the state was entered anew.
				if (Time.frameCount - m_n_last_check_frame > 1){
					m_f_begin_time = Time.time;
				}
				m_n_last_check_frame = Time.frameCount;

				ANIM_TYPE anim_type = animationClipType;
				FieldCharacterSystem fcs = agent.gameObject.GetComponent<FieldCharacterSystem>();
				if (anim_type == ANIM_TYPE.attack && fcs != null){
					anim_type = fcs.GetSkillAnim();
				}

				CharacterPrefabData cpd = agent.gameObject.GetComponent<CharacterPrefabData>();
				AnimationClip ac = cpd != null ? cpd.GetAnimationClip(anim_type) : null;
				float f_length = ac != null ? ac.length : 0f;
				return Time.time - m_f_begin_time >= f_length;
			}
		}
	}
}
