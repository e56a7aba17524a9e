/*
 * Sets up the intro scene once it is ready: it shows the intro map and its camera, plays the title
 * animation and opens the intro panel before hiding the loading screen, and it stops the title
 * animation on leave.
 */
using UnityEngine;

public class IntroState : GameStateBase
{
    public override void OnEnter( GAME_STATE_TYPE prev )
    {
        RunWhenSceneReady( () =>
        {
            SingleTon<MapMgr>.inst.ShowMap( MapMgr.MAP_TYPE.IntroMap );
            SingleTon<CameraMgr>.inst.SetMainCamera( MapMgr.MAP_TYPE.IntroMap );
            SingleTon<CameraMgr>.inst.OperateTitleAnimation( true );
            SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.Intro );
            HideLoadingScreen();
        });
    }

    public override void OnLeave( GAME_STATE_TYPE next )
    {
        base.OnLeave( next );
        SingleTon<CameraMgr>.inst.OperateTitleAnimation( false );
    }
}
