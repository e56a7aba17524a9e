/*
 * Custom NodeCanvas action tasks. They play a sound through SoundMgr, clone the agent at the
 * task's position into a blackboard variable, and play a character animation with a cross-fade.
 * Two Astar movement action types are declared with no members. The sound and clone actions always
 * finish in the same frame they start. The animation action can stay running until its clip nearly
 * ends.
 */
namespace NodeCanvas.Actions
{
    using UnityEngine;
    using System.Collections.Generic;

    [Category("@Custom/Audio")]
    [Name("Play Audio Refined")]
    [AgentType(typeof(Transform))]
    public class PlayAudioAction : ActionTask
    {
        [RequiredField]
        public string audioPrefabName;
        private GameObject go_snd;
        private AudioClip ac_clip;

        [SliderField(0f, 1f)]
        public float Volume = 1f;

        protected override string OnInit()
        {
            return null;
        }

        protected override string info
        {
            get { return "PlayAudio '" + audioPrefabName + "'" ; }
        }

        protected override void OnExecute()
        {
            // The action ends in the same frame it starts, so the tree never waits for the sound,
            // and the sound plays on after it.
            SingleTon<SoundMgr>.inst.PlaySound(audioPrefabName, 0f);

            EndAction();
        }

        protected override void OnUpdate() { }

        protected override void OnStop() { }

        protected override void OnPause()
        {
            // Pauses by the same prefab name that was used to start the sound.
            SingleTon<SoundMgr>.inst.PauseSound(audioPrefabName);
        }
    }
}




namespace NodeCanvas.Actions
{

    using UnityEngine;
    using System.Collections.Generic;
    using NodeCanvas.Variables;

    [Category("@Custom/Effect")]
    [AgentType(typeof(Transform))]
    public class PlayEffectAction : ActionTask
    {
        public BBVector clonePosition;
        public BBGameObject saveCloneAs = new BBGameObject { blackboardOnly = true };

        protected override string info
        {
            get { return "Instantiate " + agentInfo + " at " + clonePosition + " as " + saveCloneAs; }
        }

        protected override void OnExecute()
        {
            // Each run overwrites clonePosition with this task's transform position, so any value
            // bound to it beforehand is replaced.
            clonePosition.value = this.transform.position;
            // The clone is made from the agent's own GameObject and stored in the blackboard
            // variable.
            saveCloneAs.value = (GameObject)Instantiate(agent.gameObject, clonePosition.value, Quaternion.identity);
            EndAction();
        }
    }
}


namespace NodeCanvas.Actions
{

    using UnityEngine;
    using System.Collections.Generic;

    [Category("@Custom/Movement")]
    [Name("Move to GameObject Astar")]
    [AgentType(typeof(AstarPathSimpleAgent))]
    public class MoveToGameObjectAstarAction : ActionTask
    {

    }
}


namespace NodeCanvas.Actions
{

    using UnityEngine;
    using System.Collections.Generic;


    [Category("@Custom/Movement")]
    [Name("Move to Position Astar")]
    [AgentType(typeof(AstarPathSimpleAgent))]
    public class MoveToPositionAstarAction : ActionTask
    {

    }
}


// NC Ext
namespace NodeCanvas.Actions
{

    using UnityEngine;
    using System.Collections.Generic;
    using NodeCanvas.StateMachines;

    [Category("@Custom/Animation")]
    [Name("Play Animation Refined")]
    public class PlayAnimationAction : ActionTask
    {

        /// <summary>
        /// Shared by every instance of this action. It maps each character to the clip last played
        /// for it, and nothing here removes entries.
        /// </summary>
        static Dictionary<CharacterPrefabData, ANIM_TYPE> lastPlayedClips = new Dictionary<CharacterPrefabData, ANIM_TYPE>();

        [RequiredField]
        public ANIM_TYPE animationClipType;
        public bool waitUntilFinish;
        public float animationClipLength;
        [SliderField(0f, 1f)]
        public float crossFadeTime = 0.05f;

        protected override string info
        {
            get { return "PlayAnim '" + animationClipType.ToString() + "'"; }
        }

        protected override void OnExecute()
        {
            FSMOwner fo = agent.gameObject.GetComponent<FSMOwner>();
            FieldCharacterSystem fcs = agent.gameObject.GetComponent<FieldCharacterSystem>();

            // Any state other than ready clears the skill ready effect.
            if (fo != null && fo.currentStateName != "ready" && fcs != null)
            {
                fcs.skillReadyEffect = null;
            }

            // The FSM state overrides the configured clip. The override is written into the field,
            // so it stays on this task for later runs.
            if (fo != null && fo.currentStateName == "attack" && fcs != null)
            {
                animationClipType = fcs.GetSkillAnim();
            } else if (fo != null && fo.currentStateName == "ready" && fcs != null)
            {
                animationClipType = fcs.GetReadyAnim();
            }

            CharacterPrefabData cpd = agent.gameObject.GetComponent<CharacterPrefabData>();
            AnimationClip ac = cpd.GetAnimationClip(animationClipType);

            // Skips replaying the clip that is already playing. For example, two runs in a row
            // with the same clip and waitUntilFinish off make the second run end at once. With
            // waitUntilFinish on, the clip restarts.
            if (lastPlayedClips.ContainsKey(cpd) && lastPlayedClips[cpd] == animationClipType && !waitUntilFinish)
            {
                EndAction(true);
                return;
            }

            lastPlayedClips[cpd] = animationClipType;

            // Stored so that OnUpdate can tell when to end the action.
            animationClipLength = ac.length;
            cpd.AnimateCrossFade(animationClipType, crossFadeTime);

            if (!waitUntilFinish) { EndAction(true); }
        }

        protected override void OnUpdate()
        {
            // Ends early by the fade time so the next clip can blend in. A 1.2 s clip with a 0.05
            // fade ends at 1.15 s elapsed.
            if (elapsedTime >= animationClipLength - crossFadeTime)
            { EndAction(true); }
        }
    }
}
