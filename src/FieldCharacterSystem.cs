/*
 * Runs one battle character on the field. It loads level-applied stats from the database, then
 * spawns the character's skill emitters, HUD widgets, chase bound, nav agent and a NodeCanvas
 * state machine, and tears them all down again in FinalizeCharacter. The combat methods share
 * m_emittable_sb: IsAttackable picks it, and SkillReady, Attack and the animation and
 * decision-time getters read it. The blackboard keys go_chase_target, f_ready_time and f_cc_time
 * pass values to the state machine. Damage runs from ApplyDamage through SendDieEvent and
 * Disappear to a delayed CoDisappear, which destroys the character, reports the stage result and
 * drops rewards.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 Prefab 시스템입니다.
/// </summary>
public class FieldCharacterSystem : MonoBehaviour
{
    /// <summary>
    /// Used as the level step per HUD star (level / 10 + 1), as the number of random drops a boss
    /// gives, and as the owned-item limit that stops boss drops.
    /// </summary>
    public const int LEVEL_PER_RARITY = 10;    // 캐릭터의 종류별 등급

    // db로 부터 정보가 바로 와서 초기값이 필요함 
    public int m_n_lv = 1;

    /// <summary>
    /// Decides the side through charSide. Player and Ally count as Ally; every other role counts as
    /// Enemy.
    /// </summary>
    public CHAR_ROLE m_role;
    public int m_n_char_id;

	// db로 부터 정보가 바로 와서 초기값이 필요함 
	public string m_name = string.Empty;
	public string m_prf_name = string.Empty;
	public int m_n_rarity;
    public int m_n_property;
	public string m_class_name = string.Empty;
	/// <summary>
	/// Raw table values; the Get*Sum methods add player-only bonuses on top.
	/// </summary>
	public int m_n_ap;
	public int m_n_dp;
	/// <summary>
	/// Current HP, not the maximum. The maximum is recomputed from the database by GetHpMaxSum on
	/// every call, and ApplyDamage can push this below zero.
	/// </summary>
	public int m_n_hp;
	public int m_n_cpr;
	public int m_n_movespeed;

    public int m_n_chase_range_r;
	public int m_n_avoidance_rate;

	/// <summary>
	/// A negative id makes OpenSkillEmitter skip that slot. The three ids also map the cached
	/// emittable skill to its animation and decision time.
	/// </summary>
	public int m_n_skill_1_id;
	public int m_n_skill_2_id;
	public int m_n_skill_3_id;
	/// <summary>
	/// Seconds, converted from table values stored in hundredths.
	/// </summary>
	public float m_f_skill_cooltime;
	public float m_f_skill_range_x;
	public float m_f_skill_range_z;
	public float m_f_skill_ready_time;
    public float m_f_skill_cc_time; // by emittable_skill

    /// <summary>
    /// Filled in skill 1, 2, 3 order by Init. That order matters because IsAttackable takes the
    /// first emittable entry.
    /// </summary>
    public List<GameObject> m_l_skills = new List<GameObject>();  // by char_info
    
    /// <summary>
    /// Set only by IsAttackable, and kept unchanged when no skill is emittable. A later call can
    /// therefore still see an earlier choice.
    /// </summary>
    private SkillBase m_emittable_sb;
    private GameObject m_go_skillready_eff;
    private HUDText m_hudtext;
	private GameObject m_go_hud_char_info;
    private ChaseBound m_cb_chase_bound;
    private UISlider m_sl_healthbar;
	/// <summary>
	/// Set once by Disappear. Both Disappear and SendDieEvent return early once it is true, so
	/// repeated deaths do nothing.
	/// </summary>
	public bool m_b_disappeared = false;

    /// <summary>
    /// Init resets this, so the first chase inspection waits at least one second after spawning.
    /// </summary>
    private float f_last_chase_inspection_time = 0f;

    /// <summary>
    /// Automatic targeting runs for the auto-battle player and for non-player allies only.
    /// Enemy-side characters and a user-controlled player never get it here.
    /// </summary>
    void Update()
    {
        if (this.IsAlive() == false)
            return;

        if (this.IsNavMeshAgentEnabled() == false)
            return;

        if (m_cb_chase_bound == null)
            return;

        // Throttles inspection to about once per second. With the last check at 10.0 and now 10.8,
        // the interval is 0.8 and the method returns; at 11.05 it goes on.
        float f_time_interval = Time.time - this.f_last_chase_inspection_time;
        if (f_time_interval <= 1.0f)
            return;

        var fsmowners = gameObject.SafeAddComponent<NodeCanvas.StateMachines.FSMOwner>();
        if (fsmowners == null)
            return;

        // The timestamp is not advanced while the FSM is stopped, so the check runs on the first
        // frame after the FSM runs again.
        if (!fsmowners.FSM.isRunning)
            return;

        this.f_last_chase_inspection_time = Time.time;

        bool b_auto_battle_player = IsPlayer() && GlobalApp.inst.m_b_auto_battle;
        bool b_not_user_controlled_ally = !IsPlayer() && charSide == CHAR_SIDE.Ally;
        if (b_auto_battle_player) {
            this.InspectChaseTarget();
        } else if (b_not_user_controlled_ally) {
            this.InspectChaseTarget();
        }        
    }

    /// <summary>
    /// Acts only when the bound has no target. It asks the manager for the closest character on the
    /// other side and hands it to the bound as a candidate.
    /// </summary>
    private void InspectChaseTarget()
    {
        GameObject target = m_cb_chase_bound.GetTarget();
        if(target == null) {
            GameObject new_cand = FieldCharacterMgr.inst.GetClosestOtherSideChar(this);
            m_cb_chase_bound.AddCandidate(new_cand);
        }
    }

    /// <summary>
    /// Removes the candidates that were added from outside the bound, such as those from
    /// InspectChaseTarget. Does nothing if no bound has been opened.
    /// </summary>
    public void CancelInspectChaseTarget() 
    {
        if(m_cb_chase_bound != null) {
            m_cb_chase_bound.ClearOutsideCandidate();
        }
    }

    public bool IsPlayer()
    {
        return m_role == CHAR_ROLE.Player;
    }

    public CHAR_ROLE charRole
    {
        get{ return m_role; }
        set{ m_role = value; }
    }

    /// <summary>
    /// Derived from the role on every read rather than stored, so changing charRole also changes
    /// the side.
    /// </summary>
    public CHAR_SIDE charSide
    {
        get {
            var is_ally = m_role == CHAR_ROLE.Player || m_role == CHAR_ROLE.Ally;
            if (is_ally) {
                return CHAR_SIDE.Ally;
            } else {
                return CHAR_SIDE.Enemy;
            }
        }
    }

	/// <summary>
	/// Order matters here. The role is set first because stat loading picks boss skill ids and the
	/// HUD and FSM depend on the side. Stats load before the emitters because the skill ids come
	/// from the stat row. The chase bound's radius also comes from the loaded stats.
	/// </summary>
	public void Init(int n_char_id, int n_char_level, CHAR_ROLE char_role) 
	{       
		this.m_role = char_role;
        
		this.EnableCharacterController(true);
		this.EnableShadow(true);

        // Only logs problems; initialisation continues even when the prefab is incomplete.
        this.ValidatePrefab();
		this.InitLevelAppliedCharacterStatData(n_char_id, n_char_level);

		this.OpenSkillEmitter(m_n_skill_1_id);
		this.OpenSkillEmitter(m_n_skill_2_id);
		this.OpenSkillEmitter(m_n_skill_3_id);

		this.OpenHudText();
		this.OpenHudCharacterInfo();
        this.OpenChaseBound();
		this.OpenNavAgent();
		this.OpenFsm();

		// Happens when all three skill ids are negative, because OpenSkillEmitter then adds
		// nothing.
		if(m_l_skills.Count == 0)
        {
            Debug.LogError("skill is empty, " + gameObject.name);
        }

        this.f_last_chase_inspection_time = Time.time;
	}

	/// <summary>
	/// Reads the character row first, then the stat row for that row's stat base id at the given
	/// level.
	/// </summary>
	public void InitLevelAppliedCharacterStatData(int n_char_id, int n_char_level)
	{
		this.m_n_char_id = n_char_id;
		this.m_n_lv = n_char_level;
		var character_data_row = DbMgr.inst.GetCharacterDataRow(n_char_id);
		var char_stat_base_data_row = DbMgr.inst.GetLevelAppliedCharStatBaseDataRow(character_data_row.n_stat_base_id, n_char_level);

		this.m_name = character_data_row.name;
		this.m_prf_name = character_data_row.prf_name;
		this.m_n_rarity = character_data_row.n_rarity;
		this.m_n_property = character_data_row.n_property;

		this.m_class_name = char_stat_base_data_row.classname;
		this.m_n_ap = char_stat_base_data_row.n_ap;
		this.m_n_dp = char_stat_base_data_row.n_dp;

        // HP starts full. GetHpMaxSum reads m_n_char_id and m_n_lv, so both must be assigned
        // before this line, and for the player it includes the global HP bonus.
        this.m_n_hp = this.GetHpMaxSum();

		this.m_n_cpr = char_stat_base_data_row.n_cpr;
		this.m_n_movespeed = char_stat_base_data_row.n_ms;
        this.m_n_chase_range_r = char_stat_base_data_row.n_chase_range_r;
		this.m_n_avoidance_rate = char_stat_base_data_row.n_avoidance_rate;
        this.m_n_skill_1_id = char_stat_base_data_row.n_skill_1_id;
		this.m_n_skill_2_id = char_stat_base_data_row.n_skill_2_id;
        this.m_n_skill_3_id = char_stat_base_data_row.n_skill_3_id;

        // A boss replaces all three skill ids. This relies on the role having been set before the
        // call, as Init does.
        if (this.charRole == CHAR_ROLE.Boss) {            
            this.m_n_skill_1_id = char_stat_base_data_row.n_skill_1_id_when_boss;
            this.m_n_skill_2_id = char_stat_base_data_row.n_skill_2_id_when_boss;
            this.m_n_skill_3_id = char_stat_base_data_row.n_skill_3_id_when_boss;
        }

		// The table stores hundredths, so n_skill_cooltime 150 becomes 1.5 seconds; the same
		// scaling applies to the ranges and times below.
		this.m_f_skill_cooltime = char_stat_base_data_row.n_skill_cooltime * 0.01f;
		this.m_f_skill_range_x = char_stat_base_data_row.n_skill_range_x * 0.01f;
		this.m_f_skill_range_z = char_stat_base_data_row.n_skill_range_z * 0.01f;
		this.m_f_skill_ready_time = char_stat_base_data_row.n_skill_ready_time * 0.01f;
        this.m_f_skill_cc_time = char_stat_base_data_row.n_skill_cc_time * 0.01f;
	}

    /// <summary>
    /// Removes the nav agent only at the end of the current frame, after the other teardown in
    /// FinalizeCharacter has run.
    /// </summary>
    IEnumerator CoFinalize() 
    {
        yield return new WaitForEndOfFrame();
        this.CloseNavAgent();
    }

    /// <summary>
    /// Reverses Init. The FSM stops first, then effects, bound, HUD and emitters are released, and
    /// the agent removal is deferred.
    /// </summary>
    public void FinalizeCharacter()
    {
        this.CloseFsm();
        this.CloseEffects();
        this.CloseChaseBound();
        this.CloseHudCharacterInfo();
        this.CloseHudText();
        this.CloseSkillEmitter();
        this.StartCoroutine(CoFinalize());
    }

    /// <summary>
    /// Returns true on the first emittable skill in list order and caches it for SkillReady and
    /// Attack. When none can emit it returns false and leaves the cache as it was.
    /// </summary>
    public bool IsAttackable()
    {
        if (IsAlive() == false) {
            Debug.Log("can not attack, Already dead, name: " + name);
            return false;
        }

        // check skill cooltime
        foreach (var each in m_l_skills)	
		{
			var sb = each.GetComponent<SkillBase>();
            if (sb.IsEmittable())
			{
                m_emittable_sb = sb;
                return true;
			}
		}
        return false;
    }

    public bool IsChasable()
    {
        if (IsAlive() == false) {
            Debug.Log("can not chase, Already dead, name: " + name);
            return false;
        }

        // The target is written to the blackboard even when it is null, so the state machine also
        // sees a cleared target.
        var go_chase_target = m_cb_chase_bound.GetTarget();

        var blackboard = gameObject.GetComponent<NodeCanvas.Blackboard>();
        blackboard.SetDataValue("go_chase_target", go_chase_target);

        if (go_chase_target == null)
            return false;

        // count alive enemy sides
        foreach (var each in m_l_skills)	
		{
			var sb = each.GetComponent<SkillBase>();
			if(sb.GetAliveTargetCnt() > 0)
			{
				return false;
			}
		}
		return true;
    }

    /// <summary>
    /// Only the player can be moved, and only while its FSM is in the move, chase, ready or idle
    /// state.
    /// </summary>
    public bool IsMovable()
    {
        if (IsPlayer() == false)
            return false;

        if (IsAlive() == false) {
            Debug.Log("can not chase, Already dead, name: " + name);
            return false;
        }

		var fsmowners = GameObjectEx.SafeAddComponent<NodeCanvas.StateMachines.FSMOwner>(gameObject);
        if (fsmowners.currentStateName != "move" && fsmowners.currentStateName != "chase" && fsmowners.currentStateName != "ready" && fsmowners.currentStateName != "idle") {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Counts as dead only when the character has disappeared and its HP is 0 or less. HP 0 before
    /// Disappear still counts as alive; SendDieEvent sets HP to 0 and then calls Disappear, so
    /// after it this returns false.
    /// </summary>
    public bool IsAlive()
    {
        if (m_b_disappeared == false || m_n_hp > 0) {
            return true;
        }
        return false;
    }    

    /// <summary>
    /// Returns false when the character has no agent.
    /// </summary>
    public bool IsNavMeshAgentEnabled() 
    {
        var comp_navmesh_agent = gameObject.GetComponent<NavMeshAgent>();
        if (comp_navmesh_agent == null)
            return false;
        return comp_navmesh_agent.enabled;
    }

    /// <summary>
    /// A negative id returns null and adds nothing. An empty prefab name means the prefab name is
    /// read from the skill table. The emitter is created under this transform, bound to the id and
    /// owner, and tracked for CloseSkillEmitter.
    /// </summary>
    public GameObject OpenSkillEmitter(int skill_id, string skill_prf_name = "")
    {
        if(skill_id < 0) {
            return null;
        }
        
        string str_skillname = skill_prf_name;
        if(string.IsNullOrEmpty(skill_prf_name)) {
            var skilldatarow = DbMgr.inst.GetSkillDataRow(skill_id);
            str_skillname = skilldatarow.prf_name;
        }
        
        // SpawnSkillEmitter	
		GameObject skill_emitter = SkillMgr.inst.CreateSkillEmitter(str_skillname, this.transform);
		var skill_base = skill_emitter.GetComponent<SkillBase>();

		skill_base.Open(skill_id, this.gameObject);
		m_l_skills.Add(skill_emitter);
        return skill_emitter;
    }

    /// <summary>
    /// Closes and destroys every emitter, then clears the list so the list holds nothing that has
    /// been destroyed.
    /// </summary>
    public void CloseSkillEmitter()
    {
        foreach (var each in m_l_skills)
        {
            var skill_base = each.GetComponent<SkillBase>();
            skill_base.Close();
            SkillMgr.inst.DestroySkillEmitter(each);
        }
        m_l_skills.Clear();
    }

	/// <summary>
	/// Reads m_emittable_sb after the wait, so it emits whatever skill is cached when the delay
	/// ends.
	/// </summary>
	private IEnumerator CoAttack(float f_wait_time) 
    {
        yield return new WaitForSeconds(f_wait_time);
        
		m_emittable_sb.Emit();
    }

    /// <summary>
    /// While the tutorial counter is positive, each attack has a 50% chance to pause all FSMs and
    /// show a hint until OK is pressed. With a counter of 2 the key is
    /// TutorialDescUserTouchAttack2, and the counter then drops to 1.
    /// </summary>
    public void Attack()
    {
        if (DbMgr.inst.GetProbOfPercent(50) 
            && GlobalApp.inst.m_lsd.n_tutorial_user_touch_attack > 0) 
        {
            FieldCharacterMgr.inst.StopAllFSM();
            PopupDlgMgr.inst.ShowOkDlg(
                LocaleMgr.inst.Get("TutorialDescUserTouchAttack" + GlobalApp.inst.m_lsd.n_tutorial_user_touch_attack), 
                () => { FieldCharacterMgr.inst.StartAllFSM(); }
            );

            GlobalApp.inst.m_lsd.n_tutorial_user_touch_attack--;
        }
        
        // use function decision_time
		var f_wait_time = GetSkillDecisionTime();
        
		// Uses Unity's object truth test, so a missing or destroyed skill component skips the
		// emission.
		if(m_emittable_sb)
		{
            StartCoroutine(CoAttack(f_wait_time));
		}

        // The attack voice plays even when no skill is emitted.
        var cpsd = gameObject.GetComponent<CharacterPrefabData>();        
        SoundMgr.inst.PlaySound3DAtTransform(cpsd.GetAttackVoiceSoundName(), transform);
    }

    /// <summary>
    /// Overwrites f_ready_time, which OpenFsm seeded with the unscaled m_f_skill_ready_time, with
    /// the skill's ratio-applied scaled ready time, then readies the skill.
    /// </summary>
    public void SkillReady()
    {
        if(m_emittable_sb == null)
		{
            return;
		}
        
		var fsmowners = gameObject.SafeAddComponent<NodeCanvas.StateMachines.FSMOwner>();
        fsmowners.blackboard.SetDataValue("f_ready_time", m_emittable_sb.GetRatioAppliedScaledReadyTime());

        m_emittable_sb.Ready();
    }

    /// <summary>
    /// Shows the boss close-up with a notice and the boss music, then after one second switches the
    /// camera back to the far preset that follows the player.
    /// </summary>
    IEnumerator CoStartBossCloseupDirect()
    {
        CameraMgr.inst.SetMainCameraFollowPreset("field_closeup_boss", FieldCharacterMgr.inst.GetCharacter(CHAR_ROLE.Boss).transform);

        NoticeMgr.inst.Notice(LocaleMgr.inst.Get("BOSS_APPEAR_NOTICE"));
        SoundMgr.inst.PlayBgm("snd_bgm_battle_boss");
        SoundMgr.inst.PlaySound("snd_efx_ALARM_Fast_Low_Frequency_Pingpong");

        yield return new WaitForSeconds(1f);

        CameraMgr.inst.SetMainCameraFollowPreset("field_far", FieldCharacterMgr.inst.GetCharacter(CHAR_ROLE.Player).transform);
    }

    /// <summary>
    /// Runs the boss introduction at most once, while StageMgr's flag stays set. The flag is set
    /// before the target checks, so a call with no living target still uses up the introduction.
    /// </summary>
    public void Chase()
    {
        if (this.charRole != CHAR_ROLE.Boss)
            return;

        var sm = StageMgr.inst;
        if (sm.isBoss == false)
            return;

        if (sm.isBossInspected)
            return;
        sm.isBossInspected = true;

        var fsmowners = base.gameObject.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
        var go_chase_target = fsmowners.blackboard.GetDataValue<GameObject>("go_chase_target");
        if (go_chase_target == null || GameObjectEx.IsCharacterAlive(go_chase_target) == false)
            return;

        var fcs_chase_target = go_chase_target.GetComponent<FieldCharacterSystem>();
        // The close-up only plays when the boss is chasing an Ally-side character.
        if (fcs_chase_target.charSide == CHAR_SIDE.Ally) {
            StartCoroutine(CoStartBossCloseupDirect());
        }
    }

    /// <summary>
    /// Clamps HP to the current maximum. With HP 80, maximum 100 and a heal of 30, the sum of 110
    /// becomes 100.
    /// </summary>
    public void Heal(int n_heal_hp)
    {
        var n_hp_sum = this.GetHpMaxSum();

        m_n_hp += n_heal_hp;
        m_n_hp = System.Math.Min(m_n_hp, n_hp_sum);

        UpdateHudHealthBar();
    }

    /// <summary>
    /// HP is forced to 0 before Disappear, so IsAlive turns false even for deaths not caused by
    /// ApplyDamage.
    /// </summary>
    public void SendDieEvent()
    {
		if(m_b_disappeared == true){ return; }
		m_n_hp = 0;
		var fsmowners = base.gameObject.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
		fsmowners.SendEvent("evt_die");
		
        Disappear();
        
        var cpsd = gameObject.GetComponent<CharacterPrefabData>();        
        SoundMgr.inst.PlaySound3DAtTransform(cpsd.GetDieVoiceSoundName(), transform);
    }

    /// <summary>
    /// The hit animation length is taken out of the control time. With 1.5 and a 0.5 clip the
    /// result is 1.0; with 0.3 and a 0.5 clip the negative result becomes 0.1.
    /// </summary>
    public void SendHitEvent(float f_cc_time)
    {
        var prf_data = gameObject.GetComponent<CharacterPrefabData>();

        var f_anim_length = prf_data.GetAnimationClip(ANIM_TYPE.hit).length;
        f_cc_time -= f_anim_length;
        if (f_cc_time < 0) {
            f_cc_time = 0.1f;
        }

		var fsmowners = base.gameObject.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
		fsmowners.blackboard.SetDataValue("f_cc_time", f_cc_time);
		fsmowners.SendEvent("evt_hit");

        // A Santa drops one random reward on every hit, as well as its five on death.
        if(this.charRole == CHAR_ROLE.Santa) {
            this.DropRandomRewardItem(base.transform.position, 1);
        }
        
        SoundMgr.inst.PlaySound3DAtTransform(prf_data.GetHitVoiceSoundName(), transform);
    }

    /// <summary>
    /// Unlike SendHitEvent, it passes the full time without subtracting the animation, and plays no
    /// sound.
    /// </summary>
    public void SendCcEvent(int f_cc_time)
    {
		var fsmowners = base.gameObject.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
		fsmowners.blackboard.SetDataValue("f_cc_time", f_cc_time);
		fsmowners.SendEvent("evt_cc");
    }

	/// <summary>
	/// The position is captured before the wait and reused for the drops, which happen after
	/// DestroyCharacter.
	/// </summary>
	IEnumerator CoDisappear(float f_delay) 
	{
        var v3_item = this.transform.position;
		yield return new WaitForSeconds(f_delay);

        FieldCharacterMgr.inst.DestroyCharacter(gameObject);

        // A result is reported only while the battle is still running. The player's death means
        // defeat, and any other death that leaves no living enemy means victory.
        if(GameStateMgr.inst.CurState == GAME_STATE_TYPE.StageState) {            
            var ss = (StageState)GameStateMgr.inst.GetCurStateBase();

            if(ss.m_battle_result == StageState.BATTLE_RESULT.DOING) {
                if(this.m_role == CHAR_ROLE.Player) {
                    ss.OnBattleStageResult(false);
                } else if (FieldCharacterMgr.inst.GetAliveEnemyCnt() == 0) {
                    ss.OnBattleStageResult(true);
                }
            }
        }

        // Drops depend on the role: Santa gets 5 random drops, Dealer, Gambler and Smith each get
        // their prompt item, Boss gets 10 random drops plus a boss item, and Enemy gets 1. Player
        // and Ally get nothing.
        if (charRole == CHAR_ROLE.Santa) {
            this.DropRandomRewardItem(v3_item, 5);
        } else if (charRole == CHAR_ROLE.Dealer) {
            this.DropRewardItem(ITEM_ID.Prompt_Cart, v3_item);
        } else if(charRole == CHAR_ROLE.Gambler) {
            this.DropRewardItem(ITEM_ID.Prompt_Gamble, v3_item);
        } else if (charRole == CHAR_ROLE.Smith) {
            this.DropRewardItem(ITEM_ID.Prompt_Inventory, v3_item);
        } else if (charRole == CHAR_ROLE.Boss) {
            this.DropRandomRewardItem(v3_item, LEVEL_PER_RARITY);
            this.DropRandomBossRewardItem(v3_item, 1);
        } else if (charRole == CHAR_ROLE.Enemy) {
            this.DropRandomRewardItem(v3_item, 1);
        }
	}

    /// <summary>
    /// Always drops a single treasure chest holding one of the item.
    /// </summary>
    void DropRewardItem(ITEM_ID item_id, Vector3 v)
    {
        ItemMgr.inst.DropItem("item_treasure_chest", item_id, 1, v);
    }

    /// <summary>
    /// 보스의 전리품을 떨어뜨리는 함수
    /// </summary>
    /// <param name="v"></param>
    void DropRandomBossRewardItem(Vector3 v, int item_cnt = 1)
    {
        if (charRole != CHAR_ROLE.Boss)
            return;

        // 무기는 10개까지만 먹는다.
        if(      GlobalApp.inst.GetOwnEquipItemCnt() >= LEVEL_PER_RARITY 
            &&   GlobalApp.inst.GetOwnQuestItemCnt() >= LEVEL_PER_RARITY) 
        {
            return;
        }

        ITEM_ID item_id = ITEM_ID.NONE;
        int item_cnt_out = 1;
        DbMgr.inst.GetRandomBossRewardItem((int)GlobalApp.inst.m_n_cur_stage_number, ref item_id, ref item_cnt_out);
        if(item_id != 0) {
            ItemMgr.inst.DropItem("item_treasure_chest", item_id, item_cnt_out, v);
        }
    }

    /// <summary>
    /// Player characters never drop. Each roll asks the table for an item at the current stage
    /// number.
    /// </summary>
    void DropRandomRewardItem(Vector3 v, int item_cnt = 1)
    {
        if(this.IsPlayer() == false)
        {     
            for(int n_drop=0; n_drop < item_cnt; ++n_drop)
            {
                ITEM_ID item_id = ITEM_ID.Wealth_Gold;
                int item_cnt_out = 0;
                DbMgr.inst.GetRandomRewardItem((int)GlobalApp.inst.m_n_cur_stage_number, ref item_id, ref item_cnt_out);
                if(item_id == ITEM_ID.Wealth_Gold)
                {
                    // Gold is split into three chests of count / 3, using integer division. 100
                    // gold gives three chests of 33, which is 99 in all, and 2 gold gives three
                    // chests of 0.
                    int n_div = 3;
                    int unit_item_cnt = item_cnt_out / n_div;
                    for (int n_div_i=0; n_div_i < n_div; ++n_div_i) {
                        ItemMgr.inst.DropItem("item_treasure_chest", item_id, unit_item_cnt, v);
                    }
                }
                else if(item_id != ITEM_ID.NONE) 
                {
                    ItemMgr.inst.DropItem("item_treasure_chest", item_id, item_cnt_out, v);
                }
            }            
        }
    }

	/// <summary>
	/// Runs only once. It disables movement, shadow and navigation at once, but removal is delayed:
	/// 1 second for allies, 3 seconds for enemies, which also add level-based reward gold to the
	/// stage total first.
	/// </summary>
	public void Disappear()
	{
        if (m_b_disappeared == true)
            return;
        m_b_disappeared = true;
        
		EnableCharacterController(false);
		EnableShadow(false);
		EnableNavAgent(false);

        if (this.charSide == CHAR_SIDE.Ally) {           
            StartCoroutine(CoDisappear(1f));
        } else if (this.charSide == CHAR_SIDE.Enemy) {
            var n_reward_gold = DbMgr.inst.GetRewardWantedGold(this.m_n_lv);
            GlobalApp.inst.AddCurRewardGold(n_reward_gold);
            GuiMgr.inst.SetRewardGold((int)GlobalApp.inst.m_n_cur_reward_gold);
            StartCoroutine(CoDisappear(3f));
        }

        // A boss death also kills every enemy and changes the time scale through TweakTimeScale.
        if (charRole == CHAR_ROLE.Boss) {            
            FieldCharacterMgr.inst.KillAllEnemies();
            
            GlobalApp.inst.TweakTimeScale(0.3f, 3f);
        }
	}

    /// <summary>
    /// Each of these three helpers does nothing when its component or child is missing.
    /// </summary>
    void EnableCharacterController(bool b)
    {
        var controller = gameObject.GetComponent<CharacterController>();
		if (controller != null) {
            controller.enabled = b;
        }
    }

    void EnableShadow(bool b)
    {
        var tr_shadow = transform.FindChild("shadow");
		if (tr_shadow != null) {
            tr_shadow.gameObject.SetActive(b);
        }
    }

    void EnableNavAgent(bool b)
    {
        var comp_navmesh_agent = gameObject.GetComponent<NavMeshAgent>();
        if (comp_navmesh_agent != null) {
            comp_navmesh_agent.enabled = b;
        }
    }
    	
	/// <summary>
	///  회피되는지 여부 
	/// </summary>
	bool IsAvoided()
	{
		if(DbMgr.inst.GetProbOfPercent(this.GetAvoidanceRateSum())){
			return true;
		}
		return false;
	}

    /// <summary>
    /// Text colour priority is user touch, then miss, then critical, then normal. A miss leaves HP
    /// unchanged and returns 0.
    /// </summary>
    public int ApplyDamage(int n_ap_randomed, bool b_crit = false, bool b_by_user_touch = false)
    {
		var avoided = IsAvoided();
        Color color = DbMgr.inst.GetColor(ColorType.DamageNormal);
        if (b_crit)
            color = DbMgr.inst.GetColor(ColorType.DamageCritical);
        if (avoided)
            color = DbMgr.inst.GetColor(ColorType.DamageMiss);

        if (b_by_user_touch) {
            color = DbMgr.inst.GetColor(ColorType.DamageUserTouch);
        }

        string text = "miss";

        int n_damage = 0;
		if(avoided == false)
		{
            // Defence is subtracted unless the hit comes from a user touch. The damage is at least
            // 1, so attack 30 against defence 45 still deals 1.
            n_damage = n_ap_randomed - GetDpSum();
            if (b_by_user_touch) {
                n_damage = n_ap_randomed;
            }
            
            n_damage = System.Math.Max(1, n_damage);
            m_n_hp -= n_damage;
            text = n_damage.ToString();
		}

		//Text 생성   
		this.ShowHudText(text, color, 0.5f);
		UpdateHudHealthBar();

        // HP may go negative here. SendDieEvent's disappeared guard keeps later hits from dying
        // twice.
        if (m_n_hp <= 0) {
            this.SendDieEvent();
        }

        return n_damage;
    }

    /// <summary>
    /// Popups for characters outside the main camera frustum are dropped.
    /// </summary>
    void ShowHudText(string str_text, Color c, float f_stay_duration = 0.5f)
    {
        if(CameraMgr.inst.IsInsideMainCameraFrustum(transform.position) == false)
        {
            return;
        }
        m_hudtext.Add(str_text, c, f_stay_duration);
    }

    /// <summary>
    /// Ally-side characters get a two-digit level prefix, and every role except plain Enemy shows
    /// its upper-cased role name. An Ally-side Player at level 5 shows "Lv05.PLAYER", a Boss shows
    /// "BOSS" and an Enemy shows nothing.
    /// </summary>
    public void UpdateHudRoleName()
    {
        var str_lv = m_n_lv.ToString("00");

        var go_lbl_role_name = m_go_hud_char_info.FindRecursively("lbl_role_name");
        var lbl_role_name = go_lbl_role_name.GetComponent<UILabel>();
        lbl_role_name.color = DbMgr.inst.GetRoleNameColor(charRole);
        
        StringBuilder sb = new StringBuilder();
        if (charSide == CHAR_SIDE.Ally)
        {
            sb.Append("Lv");
            sb.Append(str_lv);
            sb.Append(".");
        }
        if(charRole != CHAR_ROLE.Enemy)
        {
            sb.Append(charRole.ToString().ToUpper());
        }

        lbl_role_name.text = sb.ToString();
    }

    /// <summary>
    /// Needs OpenHudCharacterInfo to have set m_sl_healthbar first; CloseHudCharacterInfo clears
    /// it. HP 30 of a 120 maximum gives 0.25.
    /// </summary>
    public void UpdateHudHealthBar()
    {
        var n_hp_max_sum = this.GetHpMaxSum();
        var f_hp_factor = ((float)m_n_hp / (float)n_hp_max_sum);
        m_sl_healthbar.value = f_hp_factor;
    }

    /// <summary>
    /// Spawns the pooled panel under the GUI root. The side chooses blue or red first, then the
    /// role overrides it: Player is green, and Boss is yellow with a bar twice as wide.
    /// </summary>
    void OpenHudCharacterInfo()
	{
		var go_gui_root = GuiMgr.inst.gameObject;
        m_go_hud_char_info = GameObjectPoolMgr.inst.Spawn("hud_char_info", Vector3.zero, Quaternion.identity, go_gui_root.transform, true);

		var go_healthbar = m_go_hud_char_info.FindRecursively("healthbar");
		var go_foreground = m_go_hud_char_info.FindRecursively("Foreground");
		var spr_foreground = go_foreground.GetComponent<UISprite>();
		m_sl_healthbar = go_healthbar.GetComponent<UISlider>();

        if (charSide == CHAR_SIDE.Ally) {
            spr_foreground.spriteName = "Bar_blue";
        } else if (charSide == CHAR_SIDE.Enemy) {
            spr_foreground.spriteName = "Bar_red";
        }

        if(charRole == CHAR_ROLE.Player) {
            spr_foreground.spriteName = "Bar_green";
        } else if(charRole == CHAR_ROLE.Boss) {
            var sp = go_healthbar.GetComponent<UISprite>();
            sp.width *= 2;
            spr_foreground.spriteName = "Bar_yellow";
        }

        m_go_hud_char_info.transform.localScale = new Vector3(1, 1, 1);
		// The panel follows the prefab's tag_hud_char_info child, which ValidatePrefab checks for.
		var tr_hud_char_info_tag = this.transform.FindRecursively("tag_hud_char_info");
		UIFollowTarget uift = m_go_hud_char_info.GetComponent<UIFollowTarget>();
		uift.target = tr_hud_char_info_tag;
		uift.uiCamera = CameraMgr.inst.m_gui_camera.camera;

		UpdateHudHealthBar();
        UpdateHudRoleName();
        UpdateHudRarityStars();
	}

    /// <summary>
    /// The star count is level / 10 + 1, so level 1 shows 1 star and level 25 shows 3. Each of the
    /// 8 slots uses the sprite chosen for the total count. Enemy-side stars are hidden by alpha
    /// rather than deactivated.
    /// </summary>
    void UpdateHudRarityStars()
    {
        var n_shown_star_cnt = this.m_n_lv / LEVEL_PER_RARITY + 1;
        if(this.charSide == CHAR_SIDE.Ally)
            for(int n_star_i=0; n_star_i < 8; ++n_star_i)
            {
                var go_icon_star = m_go_hud_char_info.FindRecursively("spr_rarity_" + n_star_i);
                var sp_icon_star = go_icon_star.GetComponent<UISprite>();
                sp_icon_star.spriteName = DbMgr.inst.GetIconStarSpriteName(n_shown_star_cnt);

                if(n_star_i < n_shown_star_cnt)
                {
                    go_icon_star.SetActive(true);
                } else {
                    go_icon_star.SetActive(false);
                }
            }
        else
            for (int n_star_i = 0; n_star_i < 8; ++n_star_i) {
                var go_icon_star = m_go_hud_char_info.FindRecursively("spr_rarity_" + n_star_i);
                var sp_icon_star = go_icon_star.GetComponent<UISprite>();
                sp_icon_star.alpha = 0f;
            }
    }

    /// <summary>
    /// The slider reference is cleared before the panel goes back to the pool.
    /// </summary>
    void CloseHudCharacterInfo()
	{
        m_sl_healthbar = null;
        GameObjectPoolMgr.inst.Despawn(m_go_hud_char_info);
	}

	void OpenHudText()
	{
        var go_gui_root = GuiMgr.inst.gameObject;
        var go_hud_text = GameObjectPoolMgr.inst.Spawn("hud_text", Vector3.zero, Quaternion.identity, go_gui_root.transform, true);
        go_hud_text.transform.localScale = new Vector3(1, 1, 1);
        m_hudtext = go_hud_text.GetComponent<HUDText>();

		var tr_hud_text_tag = transform.FindRecursively("tag_hud_text");
		var uift = go_hud_text.SafeAddComponent<UIFollowTarget>();
		uift.target = tr_hud_text_tag;
	}

	/// <summary>
	/// Returns the popup object to the pool when one was opened.
	/// </summary>
	void CloseHudText()
	{
        if(m_hudtext != null) {
            GameObjectPoolMgr.inst.Despawn(m_hudtext.gameObject);
        }
	}

    /// <summary>
    /// The chase radius is computed once, when the bound opens, so equipment changed later does not
    /// change it here.
    /// </summary>
    void OpenChaseBound()
    {
        var go_chase_bound = GameObjectPoolMgr.inst.Spawn("bnd_chase", Vector3.zero, Quaternion.identity, transform, true);
        m_cb_chase_bound = go_chase_bound.SafeAddComponent<ChaseBound>();
        m_cb_chase_bound.Open(gameObject, GetChaseRangeRSum());
    }

    /// <summary>
    /// Finds the bound again by its child name and refreshes the field before closing and
    /// despawning it.
    /// </summary>
    void CloseChaseBound()
    {
        var go_chase_bound = this.gameObject.FindRecursively("bnd_chase");
        m_cb_chase_bound = go_chase_bound.GetComponent<ChaseBound>();
        m_cb_chase_bound.Close();
        GameObjectPoolMgr.inst.Despawn(go_chase_bound);
    }

	/// <summary>
	/// Seeds the blackboard keys the combat methods use. Ally-side characters also get clickPos.
	/// Both sides load fsm_actor unless a prefab name is given, and the FSM object is then renamed
	/// to the given name.
	/// </summary>
	public GameObject OpenFsm(string prf_name = "")
	{
		var fsmOwner = gameObject.SafeAddComponent<NodeCanvas.StateMachines.FSMOwner>();
		var blackboard = gameObject.SafeAddComponent<NodeCanvas.Blackboard>();
		fsmOwner.blackboard = blackboard;
		fsmOwner.blackboard.SetDataValue("go_chase_target", null);
		fsmOwner.blackboard.SetDataValue("f_ready_time", m_f_skill_ready_time);
        fsmOwner.blackboard.SetDataValue("f_cc_time", null);

        NodeCanvas.StateMachines.FSM fsm = null;
        if (this.charSide == CHAR_SIDE.Ally)
        {
            fsmOwner.blackboard.SetDataValue("clickPos", Vector3.zero);
            fsm = FsmMgr.inst.CreateFsm(transform, prf_name.Equals(string.Empty) ? "fsm_actor" : prf_name);
        }
        else if (this.charSide == CHAR_SIDE.Enemy)
        {
            fsm = FsmMgr.inst.CreateFsm(transform, prf_name.Equals(string.Empty) ? "fsm_actor" : prf_name);
        }
        fsmOwner.StartBehaviour(fsm);
        fsmOwner.FSM.gameObject.name = prf_name;

        return fsmOwner.FSM.gameObject;
	}

	/// <summary>
	/// Reverses OpenFsm: stops the behaviour, detaches the blackboard and graph, removes the
	/// components and destroys the FSM object.
	/// </summary>
	public void CloseFsm()
	{
		// FSM 닫기 
		var fsmOwner = gameObject.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
        var go_fsm = fsmOwner.FSM.gameObject;

		fsmOwner.StopBehaviour();
		fsmOwner.blackboard = null;
		fsmOwner.FSM = null;
		GameObjectEx.RemoveComponent<NodeCanvas.Blackboard>(gameObject);
		GameObjectEx.RemoveComponent<NodeCanvas.StateMachines.FSMOwner>(gameObject);
		GameObjectEx.RemoveComponent<NodeCanvas.AgentUtilities>(gameObject);

        Destroy(go_fsm);
	}

    /// <summary>
    /// Returns every child found by FindChildren("eff_") to the pool, then clears the skill-ready
    /// effect through its setter.
    /// </summary>
    void CloseEffects() 
    {
		var children = transform.FindChildren("eff_");
		foreach(var each in children)
		{
            GameObjectPoolMgr.inst.Despawn(each.gameObject);
        }
        skillReadyEffect = null;
    }

    /// <summary>
    /// Only a null assignment destroys the held effect through EffectMgr; assigning another object
    /// just replaces the reference.
    /// </summary>
    public GameObject skillReadyEffect
    {
        get {
            return m_go_skillready_eff;
        }
        set {
			if (value == null && m_go_skillready_eff != null)
            {
                EffectMgr.inst.DestroyEffect(m_go_skillready_eff);
            }
            m_go_skillready_eff = value;
        }
    }

    /// <summary>
    /// Disappear disables this agent, and CoFinalize removes it.
    /// </summary>
    void OpenNavAgent()
    {
        var comp = gameObject.SafeAddComponent<NavMeshAgent>();
        comp.enabled = true;
    }

	void CloseNavAgent()
	{
		gameObject.RemoveComponent<NavMeshAgent>();
	}

    /// <summary>
    /// Logs a message for each missing required part: the controller, valid prefab data, the two
    /// HUD tags and the shadow child.
    /// </summary>
    void ValidatePrefab() 
    {
        var cc = gameObject.GetComponent<CharacterController>();
        if (cc == null) {
            Debug.LogError(string.Format("Invalid CharacterController cha_name {0}", gameObject.name));
        }

        var prf_data = gameObject.GetComponent<CharacterPrefabData>();
        if (prf_data.IsValid() == false) {
            Debug.LogError("Invalid Character Prefab Data, name : " + this.name);
        }

        var hud_charinfo_tag = transform.FindChild("tag_hud_char_info");
		if(hud_charinfo_tag == null) {
			Debug.LogError(string.Format("Invalid tag_hud_char_info cha_name {0}", gameObject.name));
		}

        var hud_text_tag = transform.FindChild("tag_hud_text");
        if (hud_text_tag == null) {
            Debug.LogError(string.Format("Invalid tag_hud_text cha_name {0}", gameObject.name));
        }

		var shadow = transform.FindChild("shadow");
        if(shadow == null) {
            Debug.LogError(string.Format("Invalid shadow cha_name {0}", gameObject.name));
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit) 
    {
        if (IsPlayer() == false) {
            return;
        }
    }

    /// <summary>
    /// Emits the melee skill directly on a user touch, when it exists and allows it.
    /// </summary>
    public void AttackByUserTouch()
    {
        var ms = _GetMeleeAttackSkill();
        if (ms == null) {
            return;
        }

        if (ms.IsEmitableByUserTouch() == false) {
            return;
        }

        ms.EmitByUserTouch();
    }

    /// <summary>
    /// Returns the last emitter whose name starts with skill_melee_attack, or null if none matches.
    /// </summary>
    private SkillMeleeAttack _GetMeleeAttackSkill()
    {
        SkillMeleeAttack melee_attack = null;
        foreach (var each in m_l_skills) {
            if (each.name.StartsWith("skill_melee_attack") == false) {
                continue;
            }
            melee_attack = each.GetComponent<SkillMeleeAttack>();
        }

        return melee_attack;
    }
    
    /// <summary>
    /// Only the player gets global bonuses; every other role gets 0 here and in the DP and HP
    /// versions.
    /// </summary>
    public float GetApAddition()
    {
        if (this.m_role != CHAR_ROLE.Player)
            return 0f;

        return GlobalApp.inst.GetApAddition();
    }

    /// <summary>
    /// Attack 40 at ratio 150 with a bonus of 5.5 gives 60 + 5.5 = 65.5, truncated to 65.
    /// </summary>
    public int GetApSum(int n_ratio = 100)
    {
        var n_ap_sum = m_n_ap * n_ratio * 0.01f + GetApAddition();
        return (int)n_ap_sum;
    }

    public float GetDpAddition()
    {
        if (this.m_role != CHAR_ROLE.Player)
            return 0f;

        return GlobalApp.inst.GetDpAddition();
    }

    /// <summary>
    /// Unlike attack, defence takes no ratio; the sum is truncated to an int.
    /// </summary>
    public int GetDpSum()
    {
        var n_dp_sum = m_n_dp + GetDpAddition();
        return (int)n_dp_sum;
    }

    public float GetHpMaxAddition()
    {
        if (this.m_role != CHAR_ROLE.Player)
            return 0f;

        return GlobalApp.inst.GetHpMaxAddition();
    }

    /// <summary>
    /// Reread from the stat table on every call, using the current character id and level, plus the
    /// player's bonus.
    /// </summary>
    public int GetHpMaxSum()
    {
        var n_char_stat_hp = DbMgr.inst.GetCharStatBaseDataRowByCharID(this.m_n_char_id, m_n_lv).n_hp;
        var n_hp_addition = this.GetHpMaxAddition();
        var n_hp_sum = n_char_stat_hp + n_hp_addition;

        return (int)n_hp_sum;
    }

	/// <summary>
	/// For the player, each equipped slot adds its scaled, level-applied value. The base value is
	/// scaled and multiplied by the ratio, and the truncated total is capped at 50.
	/// </summary>
	public int GetCprSum(int n_ratio = 100)
	{
        float f_cpr_addition = 0;
        if (this.m_role == CHAR_ROLE.Player) {
            foreach (var each in GlobalApp.inst.m_lsd.l_equip_item_slots) {
				var f_lv_applied_cpr = DbMgr.inst.GetLevelAppliedItemDataCpr(each.item_id, each.n_lv);
				f_cpr_addition += DbMgr.inst.GetValueScaled(f_lv_applied_cpr);
            }
        }
		return System.Math.Min(50, (int)(f_cpr_addition + DbMgr.inst.GetValueScaled(m_n_cpr) * n_ratio * 0.01f));
	}

	/// <summary>
	/// Equipment movement speed is added unscaled, and only the base speed takes the ratio.
	/// </summary>
	public int GetMsSum(int n_ratio = 100)
	{
		float f_ms_addition = 0;
        if(this.m_role == CHAR_ROLE.Player){
            foreach(var each in GlobalApp.inst.m_lsd.l_equip_item_slots){
                f_ms_addition += DbMgr.inst.GetLevelAppliedItemDataMs(each.item_id, each.n_lv);
            }
        }
		return (int)(f_ms_addition + m_n_movespeed * n_ratio * 0.01f);
	}

    /// <summary>
    /// Equipment range is added unscaled, with no ratio and no cap.
    /// </summary>
    public int GetChaseRangeRSum()
    {
        float n_chase_range_r_addition = 0;
        if(m_role == CHAR_ROLE.Player)
        {
            foreach(var each in GlobalApp.inst.m_lsd.l_equip_item_slots){
                n_chase_range_r_addition += DbMgr.inst.GetLevelAppliedItemDataChaseRangeR(each.item_id, each.n_lv);
            }
        }
        return (int)(n_chase_range_r_addition + m_n_chase_range_r);
    }

	/// <summary>
	/// The same pattern as the critical rate, capped at 50; IsAvoided uses the result as a percent
	/// chance.
	/// </summary>
	public int GetAvoidanceRateSum()
	{
		float f_avoidance_rate_addition = 0;
		if(this.m_role == CHAR_ROLE.Player){
			foreach(var each in GlobalApp.inst.m_lsd.l_equip_item_slots){
				var f_lv_applied_data_avoidance_rate = DbMgr.inst.GetLevelAppliedItemDataAvoidanceRate(each.item_id, each.n_lv);
				f_avoidance_rate_addition += DbMgr.inst.GetValueScaled(f_lv_applied_data_avoidance_rate);
			}
		}
		return System.Math.Min(50, (int)(f_avoidance_rate_addition + DbMgr.inst.GetValueScaled(m_n_avoidance_rate)));
	}

    /// <summary>
    /// Maps the cached skill to its slot by id, and falls back to ready when nothing is cached or
    /// no id matches. If two slots share an id, the earlier slot wins.
    /// </summary>
    public ANIM_TYPE GetReadyAnim()
    {
        var anim_type = ANIM_TYPE.ready;
        if(m_emittable_sb == null)
        {
            Debug.LogError("GetReadyAnim::There is no emittable skill");
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_1_id)
        {
            anim_type = ANIM_TYPE.ready;
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_2_id)
        {
            anim_type = ANIM_TYPE.ready_2;
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_3_id)
        {
            anim_type =  ANIM_TYPE.ready_3;
        }
        return anim_type;
    }

    /// <summary>
    /// Uses the same slot mapping as GetReadyAnim, falling back to attack.
    /// </summary>
    public ANIM_TYPE GetSkillAnim()
    {
        var anim_type = ANIM_TYPE.attack;
        if(m_emittable_sb == null)
        {
            Debug.LogError("GetSkillAnim::There is no emittable skill");
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_1_id)
        {
            anim_type = ANIM_TYPE.attack;
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_2_id)
        {
            anim_type = ANIM_TYPE.skill_2;
        } else if(m_emittable_sb.m_n_id ==  m_n_skill_3_id)
        {
            anim_type =  ANIM_TYPE.skill_3;
        }
        return anim_type;
    }

    /// <summary>
    /// Returns 0 when nothing is cached or no id matches, so Attack then emits without delay.
    /// </summary>
    public float GetSkillDecisionTime()
    {
        var cps = gameObject.GetComponent<CharacterPrefabData>();
        var f_skill_decision_time = 0f;
        if (m_emittable_sb == null)
        {
            Debug.LogError("GetSkillAnim::There is no emittable skill");
        }
        else if (m_emittable_sb.m_n_id == m_n_skill_1_id)
        {
            f_skill_decision_time = cps.f_attack_decision_time;
        }
        else if (m_emittable_sb.m_n_id == m_n_skill_2_id)
        {
            f_skill_decision_time = cps.f_attack_decision_time_2;
        }
        else if (m_emittable_sb.m_n_id == m_n_skill_3_id)
        {
            f_skill_decision_time = cps.f_attack_decision_time_3;
        }
        return f_skill_decision_time;
    }
}
