/*
 * Two panels whose home buttons both step the game state back through GameStateMgr.
 */
using UnityEngine;

public class StoryBeginPanel : PanelBase
{
    public void OnBtnHome()
    {
    	SingleTon<GameStateMgr>.inst.BackwardState(true);
    }
}

public class StoryEndPanel : PanelBase
{
    public void OnBtnHome()
    {
        SingleTon<GameStateMgr>.inst.BackwardState(true);
    }
}
