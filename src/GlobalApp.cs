/*
 * Holds the player's saved progress in one in-memory save object and wraps reads and writes to it;
 * most setters write the store back at once. On start it fixes the save path under the persistent
 * data folder, caps the frame rate, keeps the screen awake, loads the save and rewrites it. Owned
 * items move by uid between three lists in the save object: the inventory, the craft slots and the
 * equip slots. Class items such as currencies sit in a list indexed by item id. Equipped items
 * feed the attack, defence and health bonuses.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GlobalApp : SingleTon<GlobalApp> {
    public enum APP_MODE
    {
        APP,
        TOOL,
    }

    /// <summary>
    /// Read by EntryPoint to decide whether to run the game flow or only load the lobby level.
    /// </summary>
    public APP_MODE m_app_mode;
    public bool m_b_auto_battle;
    public string LOCAL_SAVE_DATA_FULL_PATH = string.Empty;
    /// <summary>
    /// The single save object; the item lists and flags below live inside it. Its Load and Save are
    /// the persistence calls made here, apart from the buffered gold prefs.
    /// </summary>
    public LocalSaveDataObscured m_lsd = new LocalSaveDataObscured();

    /// <summary>
    /// Current-run counters, kept outside the save object and compared with the stored bests by the
    /// best-score setters.
    /// </summary>
    public ObscuredInt m_n_cur_stage_number = 0;
    public ObscuredInt m_n_cur_reward_gold = 0;

    private bool m_b_input_enable = true;
    
    void Awake()
    {
        // Set before loading so that InitLocalData and the load log refer to the same file.
        LOCAL_SAVE_DATA_FULL_PATH = Application.persistentDataPath + "/lsd.xml";
        Application.targetFrameRate = 45;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        LoadLocalData();
        // Writing straight after loading puts whatever was loaded back to storage at once.
        SaveLocalData();
    }

    /// <summary>
    /// Pushes the saved sound flags and volumes into the sound manager each time this object is
    /// enabled.
    /// </summary>
    void OnEnable() {
        // Sound
        SoundMgr.inst.SetSoundOn(SingleTon<GlobalApp>.inst.efxAudioOn);
        SoundMgr.inst.SetBgmOn(SingleTon<GlobalApp>.inst.bgmAudioOn);
        SoundMgr.inst.SetSoundVolume(SingleTon<GlobalApp>.inst.efxAudioVol);
        SoundMgr.inst.SetBgmVolume(SingleTon<GlobalApp>.inst.bgmAudioVol);
    }

    public void PauseGame()
    {
    }

    public void ResumeGame()
    {
    }

    public void UpdateLoadData() {
        GuiMgr.inst.UpdateItemCnt(ITEM_ID.Wealth_Diamond, GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
        GuiMgr.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
        GuiMgr.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
        GuiMgr.inst.RefreshItemConsumeBtns();
    }

    public string GetBestRewardGoldString() {
        // n0 formats with group separators and no decimals, e.g. 1234567 becomes 1,234,567 under
        // an English culture.
        return string.Format("{0:n0}", m_lsd.n_best_reward_gold);
    }

    public void AddUserLevel() {
        // Bumps the level without saving; the userLevel setter is the path that saves.
        ++m_lsd.n_user_level;
    }

    public string GetUserGoldString() {
        return string.Format("{0:n0}", GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
    }

    public void AddCurRewardGold(int n) {
        m_n_cur_reward_gold += n;
    }

    public string GetCurRewardGoldString() {
        return string.Format("{0:n0}", m_n_cur_reward_gold);
    }
    
    public bool inputEnabled {
        get { return m_b_input_enable; }
        // Mirrors the flag into UICamera's static switch so UI input follows the same state.
        set { m_b_input_enable = value; UICamera.s_b_input_enable = value; }
    }

    /// <summary>
    /// Adds to the current count and stores the sum, e.g. 100 gold plus 25 stores 125 and returns
    /// it. A negative n_cnt subtracts, and no lower bound is applied.
    /// </summary>
    public int AddOwnClassItemValue(ITEM_ID item_id, int n_cnt, bool b_save = true) {
        return SetOwnClassItemValue(item_id, GetOwnClassItemValue(item_id) + n_cnt, b_save);
    }

    /// <summary>
    /// Class items are indexed by their ITEM_ID value, so the list must hold an entry at that index
    /// for every id used. Passing b_save false lets callers batch changes and save once.
    /// </summary>
    public int SetOwnClassItemValue(ITEM_ID item_id, int n_cnt, bool b_save = true) {
        OwnItemObscured oi = m_lsd.l_own_class_items[(int)item_id];
        oi.n_cnt = n_cnt;
        oi.item_id = item_id;

        if (b_save)
            SaveLocalData();

        return n_cnt;
    }

    public int GetOwnClassItemValue(ITEM_ID item_id) {
        OwnItemObscured oi = m_lsd.l_own_class_items[(int)item_id];
        return oi.n_cnt;
    }

    public int GetOwnClassItemLevel(ITEM_ID item_id) {
        OwnItemObscured oi = m_lsd.l_own_class_items[(int)item_id];
        return oi.n_lv;
    }

    public int SetOwnClassItemLevel(ITEM_ID item_id, int n_lv) {
        OwnItemObscured oi = m_lsd.l_own_class_items[(int)item_id];
        // Unlike the count setter, this one always saves.
        oi.n_lv = n_lv;

        SaveLocalData();
        return n_lv;
    }

    public void ClearCraftSlot() {
        // Drops the slotted items outright; ResetCraftSlot is the variant that returns them to the
        // inventory.
        m_lsd.l_craft_item_slots.Clear();
        SaveLocalData();
    }

    public void ResetCraftSlot() {
        foreach (OwnItemObscured oi in m_lsd.l_craft_item_slots) {
            m_lsd.l_own_object_items.Add(oi);
        }

        m_lsd.l_craft_item_slots.Clear();
        SaveLocalData();
    }

    /// <summary>
    /// Moves an inventory item into craft slot idx. If idx is inside the slot list, the item
    /// already there is swapped back to the inventory; otherwise the new item is appended, so idx 5
    /// with two slots lands at index 2. An unknown uid changes nothing and returns null, though the
    /// save still runs.
    /// </summary>
    public OwnItemObscured PutCraftSlot(int idx, string uid) {
        OwnItemObscured oi = m_lsd.l_own_object_items.Find(
            delegate(OwnItemObscured item) { return item.uid == uid; }
        );

        if (oi != null) {
            if (m_lsd.l_craft_item_slots.IndexOf(oi) < 0) {
                m_lsd.l_own_object_items.Remove(oi);

                if (idx < m_lsd.l_craft_item_slots.Count) {
                    OwnItemObscured org = m_lsd.l_craft_item_slots[idx];
                    m_lsd.l_craft_item_slots[idx] = oi;
                    m_lsd.l_own_object_items.Add(org);
                }
                else {
                    m_lsd.l_craft_item_slots.Add(oi);
                }
            }
        }

        SaveLocalData();
        return oi;
    }

    /// <summary>
    /// Moves an item from the inventory to the equip list by uid, so an equipped item stops
    /// counting as inventory. Returns null for an unknown uid.
    /// </summary>
    public OwnItemObscured TakeOnEquipItem(string uid) {
        OwnItemObscured oi = m_lsd.l_own_object_items.Find(
            delegate(OwnItemObscured item) { return item.uid == uid; }
        );

        if (oi != null) {
            if (m_lsd.l_equip_item_slots.IndexOf(oi) < 0) {
                m_lsd.l_own_object_items.Remove(oi);
                m_lsd.l_equip_item_slots.Add(oi);
            }
        }

        SaveLocalData();
        return oi;
    }

    /// <summary>
    /// Reverse of TakeOnEquipItem: finds the uid among equipped items and returns it to the
    /// inventory.
    /// </summary>
    public OwnItemObscured TakeOffEquipItem(string uid) {
        OwnItemObscured oi = m_lsd.l_equip_item_slots.Find(
            delegate(OwnItemObscured item) { return item.uid == uid; }
        );

        if (oi != null) {
            if (m_lsd.l_own_object_items.IndexOf(oi) < 0) {
                m_lsd.l_equip_item_slots.Remove(oi);
                m_lsd.l_own_object_items.Add(oi);
            }
        }

        SaveLocalData();
        return oi;
    }

    /// <summary>
    /// Removes only from the inventory; items sitting in craft or equip slots are not found here.
    /// </summary>
    public OwnItemObscured DelOwnObjectItem(string uid) {
        OwnItemObscured oi = m_lsd.l_own_object_items.Find(
            delegate(OwnItemObscured item) { return item.uid == uid; }
        );

        if (oi != null) {
            m_lsd.l_own_object_items.Remove(oi);
        }

        SaveLocalData();
        return oi;
    }

    /// <summary>
    /// Creates a single-count item with a fresh uid from DbMgr. An n_lv of zero or less takes the
    /// item's start level from DbMgr instead. The uid is returned so callers can address the item
    /// later.
    /// </summary>
    public string AddOwnObjectItem(ITEM_ID item_id, int n_lv = 0) {
        OwnItemObscured oi = new OwnItemObscured();

        oi.n_cnt = 1;
        oi.item_id = item_id;
        oi.uid = SingleTon<DbMgr>.inst.GetItemUniqueId(); 
        oi.n_lv = ((n_lv > 0) ? n_lv : SingleTon<DbMgr>.inst.GetItemStartLevel(item_id));
        
        m_lsd.l_own_object_items.Add(oi);
        
        SaveLocalData();
        return oi.uid;
    }

    /// <summary>
    /// Searches only the inventory list and returns null when the uid is absent.
    /// </summary>
    public OwnItemObscured GetOwnObjectItem(string uid) {
        OwnItemObscured oi = m_lsd.l_own_object_items.Find(
            delegate(OwnItemObscured item) { return item.uid == uid; }
        );

        return oi;
    }
    
    /// <summary>
    /// The uid must be in the inventory: a missing one yields null, and reading n_lv then throws.
    /// </summary>
    public int GetOwnObjectItemLevel(string uid) {
        OwnItemObscured oi = this.GetOwnObjectItem(uid);
        return oi.n_lv;
    }

    public int SetOwnObjectItemLevel(string uid, int n_lv) {
        OwnItemObscured oi = this.GetOwnObjectItem(uid);
        oi.n_lv = n_lv;
        
        SaveLocalData();
        return n_lv;
    }

    /// <summary>
    /// Counts only unequipped inventory items of Equip type, since equipped ones live in the equip
    /// list.
    /// </summary>
    public int GetOwnEquipItemCnt() {
        int n = 0;

        foreach (OwnItemObscured oi in m_lsd.l_own_object_items) {
            if (SingleTon<DbMgr>.inst.GetItemType(oi.item_id) == ITEM_TYPE.Equip)
                ++n;
        }

        return n;
    }

    public int GetOwnQuestItemCnt() {
        int n = 0;

        foreach (OwnItemObscured oi in m_lsd.l_own_object_items) {
            if (SingleTon<DbMgr>.inst.GetItemType(oi.item_id) == ITEM_TYPE.Quest)
                ++n;
        }

        return n;
    }
    
    public int userLevel {
        get {
            return m_lsd.n_user_level;
        }
        set {
            m_lsd.n_user_level = value;
            SaveLocalData();
        }
    }

    public int userRarity {
        // Integer division raises rarity once every LEVEL_PER_RARITY levels, starting at 1. If
        // that constant were 10, level 25 would give 25 / 10 + 1 = 3.
        get { return userLevel / FieldCharacterSystem.LEVEL_PER_RARITY + 1; }
    }

    public long userBestRewardGold {
        get { return m_lsd.n_best_reward_gold; }
        // Writes only when the current run's gold beats the stored best, and it stores the
        // assigned value, not the current gold. It does not save by itself.
        set { if (m_n_cur_reward_gold > m_lsd.n_best_reward_gold) m_lsd.n_best_reward_gold = value; }
    }

    public int userBestStageNum
    {
        get
        {
            return m_lsd.n_best_stage_num;
        }
        set
        {
            // Same gate as the gold best: the current stage number must exceed the stored best for
            // the assigned value to be kept, and no save follows.
            if (m_n_cur_stage_number > m_lsd.n_best_stage_num)
                m_lsd.n_best_stage_num = value;
        }
    }

    /// <summary>
    /// Each flag and value from here on reads straight from the save object and saves on every set,
    /// so a burst of assignments writes storage once per assignment.
    /// </summary>
    public bool efxAudioOn {
        get {
            return m_lsd.b_efx_on;
        }
        set {
            m_lsd.b_efx_on = value;
            SaveLocalData();
        }
    }

    public bool bgmAudioOn {
        get {
            return m_lsd.b_bgm_on;
        }
        set {
            m_lsd.b_bgm_on = value;
            SaveLocalData();
        }
    }

    public float efxAudioVol {
        get {
            return m_lsd.f_efx_val;
        }
        set {
            m_lsd.f_efx_val = value;
            SaveLocalData();
        }
    }

    public float bgmAudioVol {
        get {
            return m_lsd.f_bgm_val;
        }
        set {
            m_lsd.f_bgm_val = value;
            SaveLocalData();
        }
    }
    
    public bool rewardedFirstPlay {
        get {
            return m_lsd.b_rewarded_first_play;
        }
        set {
            m_lsd.b_rewarded_first_play = value;
            SaveLocalData();
        }
    }

    public bool rewardedFirstRate {
        get {
            return m_lsd.b_rewarded_first_rate;
        }
        set {
            m_lsd.b_rewarded_first_rate = value;
            SaveLocalData();
        }
    }

    public bool rewardedFacebookLike {
        get {
            return m_lsd.b_rewarded_facebook_like;
        }
        set {
            m_lsd.b_rewarded_facebook_like = value;
            SaveLocalData();
        }
    }

    public bool rewardedTwitterFollow {
        get {
            return m_lsd.b_rewarded_twitter_follow;
        }
        set {
            m_lsd.b_rewarded_twitter_follow = value;
            SaveLocalData();
        }
    }

    public bool seenPrologueFirstPlay {
        get {
            return m_lsd.b_seen_prologue_first_play;
        }
        set {
            m_lsd.b_seen_prologue_first_play = value;
            SaveLocalData();
        }
    }

    public bool seenEpillogueFirstPlay {
        get {
            return m_lsd.b_seen_epilogue_first_play;
        }
        set {
            m_lsd.b_seen_epilogue_first_play = value;
            SaveLocalData();
        }
    }

    public bool winLastBossStage {
        get {
            return m_lsd.b_win_last_boss_stage;
        }
        set {
            m_lsd.b_win_last_boss_stage = value;
            SaveLocalData();
        }
    }

    public bool localPushNoti {
        get {
            return m_lsd.b_local_push_noti;
        }
        set {
            m_lsd.b_local_push_noti = value;
            SaveLocalData();
        }
    }

    public int lastLocalpushNotiId {
        get {
            return m_lsd.n_last_local_push_noti_id;
        }
        set {
            m_lsd.n_last_local_push_noti_id = value;
            SaveLocalData();
        }
    }

    public string lastSuspendedDateTime {
        get {
            return m_lsd.last_suspended_date_time;
        }
        set {
            m_lsd.last_suspended_date_time = value;
            SaveLocalData();
        }
    }

    public int tutorialUserTouchAttack {
        get {
            return m_lsd.n_tutorial_user_touch_attack;
        }
        set {
            m_lsd.n_tutorial_user_touch_attack = value;
            SaveLocalData();
        }
    }

    public bool removeAd {
        get {
            return m_lsd.b_remove_ad;
        }
        set {
            m_lsd.b_remove_ad = value;
            SaveLocalData();
        }
    }

    /// <summary>
    /// Kept in obscured prefs under its own key rather than in the save object, reading 0 when
    /// nothing is stored.
    /// </summary>
    public int bufferedCurRewardGold {
        get {
            return ObscuredPrefs.GetInt("bufferedCurRewardGold", 0);
        }

        set {
            ObscuredPrefs.SetInt("bufferedCurRewardGold", value);
        }
    }

    public void ClearConsumeItemOnSlot() {
        // Clears without saving, unlike the add and remove calls below.
        m_lsd.l_consume_item_slots.Clear();
    }

    public void DelConsumeItemOnSlot(ITEM_ID item_id) {
        m_lsd.l_consume_item_slots.Remove(item_id);
        SaveLocalData();
    }

    public void AddConsumeItemOnSlot(ITEM_ID item_id) {
        m_lsd.l_consume_item_slots.Add(item_id);
        SaveLocalData();
    }

    /// <summary>
    /// Sums the level-scaled attack of every equipped item, read through the singleton; an empty
    /// equip list gives 0. The Dp and HpMax versions below follow the same loop.
    /// </summary>
    public float GetApAddition() {
        float n_ap = 0.0f;

        foreach (OwnItemObscured oi in SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots) {
            n_ap += SingleTon<DbMgr>.inst.GetLevelAppliedItemDataAp(oi.item_id, oi.n_lv);
        }

        return n_ap;
    }

    public float GetDpAddition() {
        float n_dp = 0.0f;

        foreach (OwnItemObscured oi in SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots) {
            n_dp += SingleTon<DbMgr>.inst.GetLevelAppliedItemDataDp(oi.item_id, oi.n_lv);
        }

        return n_dp;
    }

    public float GetHpMaxAddition() {
        float n_hp_max = 0.0f;

        foreach (OwnItemObscured oi in SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots) {
            n_hp_max += SingleTon<DbMgr>.inst.GetLevelAppliedItemDataHp(oi.item_id, oi.n_lv);
        }

        return n_hp_max;
    }

    public void InitLocalData() {
        // Blanks the prefs entry and deletes the save file, but leaves the in-memory save object
        // as it is. File.Delete does nothing if the file is already gone.
        ObscuredPrefs.SetString("lsd", "");
        File.Delete(LOCAL_SAVE_DATA_FULL_PATH);
        Debug.Log("OK: Deleted Pref Data, " + ObscuredPrefs.GetString("lsd"));
    }

    public void LoadLocalData() {
        m_lsd.Load();
        Debug.Log("OK: complete to load local save data, " + LOCAL_SAVE_DATA_FULL_PATH);
    }

    public void SaveLocalData() {
        m_lsd.Save();
    }

    public void SampleLocalData() {
        // Adds one of each listed item to the inventory; each call saves, so this writes storage
        // once per item.
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Sword);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Armor);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Band);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Bluehand);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Bluehat);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Book);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Compass);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Crown);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Diamondring);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Guitar);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Gun);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Hammer);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Helmet);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Pda);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Ring);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Hourglass);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Shell);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Shoes);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Silverglove);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Soccerball);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Treasuremap);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Equip_Shield);

        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Watch);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Acorn);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Americano);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Applegreen);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Applered);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Beer);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Bottledark);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Bottle);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Chickenleg);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Coin);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Flower);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Flyingghost);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Ghost);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Goldkey);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Goldbars);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Hamburger);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Hurricane);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Letter);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Locker);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Pill);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Rollcake);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Spider);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Tooth);
        GlobalApp.inst.AddOwnObjectItem(ITEM_ID.Quest_Skull);
    }

    /// <summary>
    /// Stores the current scale, changes it, and restores it after a wait in real seconds, since a
    /// scaled wait would stretch or shrink with the changed scale.
    /// </summary>
    private IEnumerator CoTweakTimeScale(float f_time_scale, float f_duraion) {
        float f_org_time_scale = Time.timeScale;
        Time.timeScale = f_time_scale;
        yield return StartCoroutine(Utility.WaitForRealSeconds(f_duraion));
        Time.timeScale = f_org_time_scale;
    }

    /// <summary>
    /// By default slows time to 0.3 for three real seconds.
    /// </summary>
    public void TweakTimeScale(float f_time_scale=0.3f, float f_duration=3.0f) {
        StartCoroutine(CoTweakTimeScale(f_time_scale, f_duration));
    }
}
