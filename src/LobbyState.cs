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
            CreateCharacter();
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
    /// Ends a level-up or rarity-up (a rarity-up is the level step onto a multiple of ten): the
    /// level goes up by one and the hero is made again, since the prefab follows the level.
    /// </summary>
    public void UpdateCharacter()
    {
        SingleTon<GlobalApp>.inst.AddUserLevel();
        SingleTon<GlobalApp>.inst.SaveLocalData();
        CreateCharacter();
    }

    void CreateCharacter()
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
