using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the game states that GameStateMgr adds by name. The first state is entered before the
/// lobby level has loaded, so the scene work waits until the GUI exists.
/// </summary>
public class GameStateBase : MonoBehaviour
{
    public GAME_STATE_TYPE m_state;

    public virtual void OnEnter( GAME_STATE_TYPE prev )
    {
    }

    public virtual void OnLeave( GAME_STATE_TYPE next )
    {
        StopAllCoroutines();
    }

    protected void RunWhenSceneReady( System.Action act )
    {
        if( IsSceneReady() )
            act();
        else
            StartCoroutine( CoRunWhenSceneReady( act ) );
    }

    IEnumerator CoRunWhenSceneReady( System.Action act )
    {
        while( !IsSceneReady() )
            yield return null;

        act();
    }

    bool IsSceneReady()
    {
        return FindObjectOfType<GuiMgr>() != null;
    }

    /// <summary>
    /// Panels that start a state change cover the screen first (ShowModalLoadingScreen); the state
    /// entered takes the cover away.
    /// </summary>
    protected void HideLoadingScreen()
    {
        UITexture utex = SingleTon<GuiMgr>.inst.m_modal_black_screen.GetComponent<UITexture>();
        if( utex.alpha > 0f )
            SingleTon<GuiMgr>.inst.HideModalLoadingScreen();
    }
}
