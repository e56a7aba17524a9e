using UnityEngine;

public class LobbyState : GameStateBase
{
    public GameObject m_info_character;

    public override void OnEnter( GAME_STATE_TYPE prev )
    {
        RunWhenSceneReady( () =>
        {
            SingleTon<MapMgr>.inst.ShowMap( MapMgr.MAP_TYPE.HeroMap );
            SingleTon<CameraMgr>.inst.SetMainCamera( MapMgr.MAP_TYPE.HeroMap );
            UpdateCharacter();
            SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.LobbyHome );
            HideLoadingScreen();
        });
    }

    public override void OnLeave( GAME_STATE_TYPE next )
    {
        base.OnLeave( next );
        CloseCharacter();
    }

    /// <summary>
    /// The hero's prefab follows the user level, so a level or rarity change replaces it.
    /// </summary>
    public void UpdateCharacter()
    {
        CloseCharacter();
        m_info_character = SingleTon<InfoCharacterMgr>.inst.CreatePlayerOnLobby( SingleTon<GlobalApp>.inst.userLevel );
    }

    void CloseCharacter()
    {
        SingleTon<InfoCharacterMgr>.inst.Close();
        m_info_character = null;
    }
}
