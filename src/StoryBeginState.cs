/*
 * Through RunWhenSceneReady, shows the story map with its camera and the StoryBegin panel, hides
 * the loading screen, and only then marks the prologue as seen.
 */
using UnityEngine;

public class StoryBeginState : GameStateBase
{
    public override void OnEnter( GAME_STATE_TYPE prev )
    {
        RunWhenSceneReady( () =>
        {
            SingleTon<MapMgr>.inst.ShowMap( MapMgr.MAP_TYPE.StoryMap );
            SingleTon<CameraMgr>.inst.SetMainCamera( MapMgr.MAP_TYPE.StoryMap );
            SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.StoryBegin );
            HideLoadingScreen();

            SingleTon<GlobalApp>.inst.seenPrologueFirstPlay = true;
        });
    }
}
