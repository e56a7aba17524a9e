/*
 * Opens the stage selection list. On each enable it fades in the background and spring-scales the
 * list group, then rebuilds the grid from StageDataTable and warns about full inventories. The
 * grid holds every stage the user has reached plus one locked next stage, and each item is given
 * the previous row's boss stage number as its start.
 */
using System.Linq;
using UnityEngine;

public class StageListPanel : PanelBase
{
    public UIGrid m_grd_stage_list;
    public GameObject m_grp_stage_list;

    public UITexture m_tex_bg;

    void OnEnable()
    {
        //begin direct
        StartBeginDirect();

        //grd에서 tab view를 선택할 때, UIGrid를 반환해서 출력할 떄, scrollView를 reposition해줘야. 한방에 동일한 위치에 출력된다.
        //[[[아니면 적절하다고 생각하는 값을 UIGrid에 전달해줄 것.]]]        
        InitStageListTabGridData();
        // Old entries are hidden and destroyed first; Destroy is deferred to the end of the frame,
        // so the grid still holds them, hidden, while new ones are added.
        LoadStageListTabGridData();

        CheckInventory();
    }


    void StartBeginDirect()
    {
        m_tex_bg.alpha = 0.0f;
        // Fades the background to 0.7 alpha over 0.3 s, and from is forced to 0 so every opening
        // starts fully transparent.
        TweenAlpha ta = TweenAlpha.Begin(m_tex_bg.gameObject, 0.3f, 0.7f);
        ta.from = 0.0f;
        ta.method = UITweener.Method.EaseInOut;

        // iTween.ScaleFrom tweens from the given scale back to the current one, so the scale is
        // reset to one first; otherwise a half-finished earlier tween would become the target.
        m_grp_stage_list.transform.localScale = UnityEngine.Vector3.one;
        float scale_time = 0.1f;
        // The 0.3 s delay equals the fade length, so the list pops in after the background has
        // faded in.
        iTween.ScaleFrom(m_grp_stage_list, iTween.Hash("delay", 0.3f,
                                                        "time", scale_time,
                                                        "easeType", "spring",
                                                        "scale", UnityEngine.Vector3.zero));

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);
    }

    void InitStageListTabGridData()
    {
        foreach (Transform tf in m_grd_stage_list.transform)
        {
            tf.gameObject.SetActive(false);
            // Destroy is deferred to the end of the frame, so destroying children while
            // enumerating the transform does not disturb the loop.
            Destroy(tf.gameObject);
        }
    }

    void LoadStageListTabGridData()
    {        
        StageDataTable sdt = SingleTon<DbMgr>.inst.gameObject.GetComponent<StageDataTable>();

        int n_boss_num = 0;
        // Example: with boss stage numbers 5, 10 and 15 and a best stage of 7, the first row is
        // unlocked with its own icon, the second is locked with the question icon, and the loop
        // breaks before the third.
        foreach (StageDataRow row in sdt.items)
        {            
            string stage_icon = (SingleTon<GlobalApp>.inst.userBestStageNum >= row.n_boss_stage_num) ? row.stage_icon_name : "question";
            // This is the exact negation of the icon test above, so locked items always show the
            // question icon.
            bool b_locked = (row.n_boss_stage_num > SingleTon<GlobalApp>.inst.userBestStageNum) ? true : false;      //불가능한 버튼되었는지 속성.
            GameObject inst_stage_list = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_stage_list",
                                                                                    Vector3.zero,
                                                                                    Quaternion.identity,
                                                                                    SingleTon<GuiMgr>.inst.gameObject.transform,
                                                                                    true);
            StageListScrollItem stage_list_scroll_item = inst_stage_list.GetComponent<StageListScrollItem>();
            // n_boss_num holds the previous row's boss stage number, which is 0 for the first item
            // and 5 for the second in the example above.
            stage_list_scroll_item.Open(row.n_id + 1, n_boss_num, b_locked ? true : false,
                                        SingleTon<LocaleMgr>.inst.Get(row.name_locale), SingleTon<LocaleMgr>.inst.Get(row.desc_locale),
                                        stage_icon);

            // Appending n_id gives each pooled instance a distinct name inside the grid.
            inst_stage_list.name = inst_stage_list.name + "_" + row.n_id;
            m_grd_stage_list.AddChild(inst_stage_list.transform);
            // Scale is set after AddChild, so it is applied under the grid's transform.
            inst_stage_list.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            n_boss_num = row.n_boss_stage_num;      //다음 스테이지 판단하기 위해..

            //이 경우에는 다음 스테이지까지 보여주기.. 스테이지 진행이 안된 last index인 경우 - skip하고 list add마무리. 

            if (b_locked)
            {
                // The locked row has already been added, so the list ends with exactly one stage
                // the user cannot play yet.
                break;
            }
        }
    }

    /// <summary>
    /// Each inventory is full at 10 or more items. With 12 equip items and 3 quest items the user
    /// sees FullOfEquipItem, then CanNotGetMoreItems. With both full, three notices appear, and the
    /// closing notice still appears only once.
    /// </summary>
    void CheckInventory()
    {
        bool b_notice_shown = false;

        if (SingleTon<GlobalApp>.inst.GetOwnEquipItemCnt() >= 10)
        {
            SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("FullOfEquipItem"), 0.0f);
            b_notice_shown = true;
        }

        if (SingleTon<GlobalApp>.inst.GetOwnQuestItemCnt() >= 10)
        {
            SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("FullOfQuestItem"), 0.0f);
            b_notice_shown = true;
        }

        if (b_notice_shown)
        {
            SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("CanNotGetMoreItems"), 0.0f);
        }
    }

    
}
