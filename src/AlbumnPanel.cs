/*
 * Fills a centering scroll grid with one pooled item per character row, and highlights whichever
 * item the grid centers. Enabling the panel starts a coroutine that waits for the end of the
 * frame, builds the items, and only then hooks the grid's center callback. Disabling the panel
 * returns the items to the pool. The centered item is remembered so that the next centering can
 * shrink it back and set it idle.
 */
using UnityEngine;
using System.Collections;

public class AlbumnPanel : PanelBase {
    public UIGrid m_grd_albumn;
    /// <summary>
    /// Item that is currently enlarged. It is null until the first centering, and it is compared by
    /// reference so that repeat callbacks for the same item are skipped.
    /// </summary>
    GameObject m_center_item = null;

    public UILabel m_lbl_char_name;

    public float m_f_center_scale_duration = 0.2f;
    public Vector3 m_v_center_scale = new Vector3(1.5f, 1.5f, 1.5f);
    Vector3 m_v_org_scale = new Vector3(1.0f, 1.0f, 1.0f);


    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// Items are built before onCenter is assigned, so the callback is only wired once the grid
    /// already holds its children.
    /// </summary>
    IEnumerator CoLoadAlbumnCharacters() {
        yield return new WaitForEndOfFrame();
        LoadAlbumnCharacters();
        InitOnCenterCallBack();
    }

    void OnEnable() {
        StartCoroutine(CoLoadAlbumnCharacters());
    }

    void OnDisable() {
        UnLoadAlbumnCharacters();
    }

    void UnLoadAlbumnCharacters() {
        // The items created in the load loop (renamed to the row name) are returned to the pool.
        foreach (Transform t in m_grd_albumn.transform) {
            if (t.GetComponent<AlbumnScrollItem>() != null) {
                SingleTon<GameObjectPoolMgr>.inst.Destroy(t.gameObject);
            }
        }
    }

    /// <summary>
    /// Each item is renamed to row.name, and OnCenterItem later shows that name in the label. One
    /// item is created per index from 0 to GetCharacterCnt() - 1.
    /// </summary>
    void LoadAlbumnCharacters()
    {
        int char_cnt = SingleTon<DbMgr>.inst.GetCharacterCnt();

        for (int i = 0; i < char_cnt; i++)
        {
            CharacterDataRow row = SingleTon<DbMgr>.inst.GetCharacterDataRow(i);

            GameObject grp_item = SingleTon<GameObjectPoolMgr>.inst.Create(
                "sitem_albumn",
                Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform);
            grp_item.transform.localScale = new Vector3(1, 1, 1);
            grp_item.name = row.name;

            GameObject character = SingleTon<AlbumnCharacterMgr>.inst.CreateCharacter(row.prf_name, grp_item.transform);
            // The model moves to the NGUI layer so it renders with the UI. Its CharacterController
            // and its "shadow" child are turned off.
            character.ChangeLayerRecursivley("NGUI");
            character.GetComponent<CharacterController>().enabled = false;
            character.transform.FindChild("shadow").gameObject.SetActive(false);

            // The model is scaled by 200, lowered 150 units and turned 180 degrees about Y inside
            // its item.
            character.transform.localScale = new Vector3(200, 200, 200);
            character.transform.localPosition = new Vector3(0, -150, 0);
            character.transform.localEulerAngles = new Vector3(0, 180, 0);

            // AddChild places the item into the grid's layout under m_grd_albumn.
            m_grd_albumn.AddChild(grp_item.transform);
        }
    }

    public void OnBtnHome()
    {
        SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.HeroMap);
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
        SingleTon<CameraMgr>.inst.SetMainCamera(MapMgr.MAP_TYPE.HeroMap);
    }
    
    public void InitOnCenterCallBack() {
        UICenterOnChild center = m_grd_albumn.gameObject.GetComponent<UICenterOnChild>();
        center.onCenter = OnCenterItem;
    }

    public void OnCenterItem(GameObject centeredObject) {
        // The same object was centered again, so nothing is restarted.
        if (m_center_item == centeredObject)
            return;

        AlbumnScrollItem asi = centeredObject.GetComponent<AlbumnScrollItem>();

        if (null != m_center_item) {
            // The previous item eases back to (1,1,1) over m_f_center_scale_duration and its
            // character returns to idle.
            TweenScale.Begin(m_center_item, m_f_center_scale_duration, m_v_org_scale).method = UITweener.Method.EaseInOut;
            AlbumnScrollItem prev_asi = m_center_item.GetComponent<AlbumnScrollItem>();
            if (null != prev_asi)
                prev_asi.DoCharAnimate(ANIM_TYPE.idle);
        }

        TweenScale.Begin(centeredObject, m_f_center_scale_duration, m_v_center_scale).method = UITweener.Method.EaseInOut;
        // The name label tweens from zero to one each time the centered item changes, so the name
        // pops in.
        TweenScale ts = TweenScale.Begin(m_lbl_char_name.gameObject, m_f_center_scale_duration, Vector3.one);
        ts.method = UITweener.Method.EaseInOut;
        ts.from = Vector3.zero;

        m_lbl_char_name.text = centeredObject.name;

        // The new item is stored before its character plays attack. The next change will then
        // reset this item.
        m_center_item = centeredObject;
        asi.DoCharAnimate(ANIM_TYPE.attack);
    }
}
