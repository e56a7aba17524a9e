using UnityEngine;
using System.Collections;

/// <summary>
/// One stage battle. Each enter starts the stage after GlobalApp.m_n_cur_stage_number, so callers
/// set the number one below the stage to play (the stage list gives the previous boss stage, the
/// revive lowers it by one before entering again).
/// </summary>
public class StageState : GameStateBase
{
    public enum BATTLE_RESULT
    {
        DOING,
        WIN,
        LOSE,
    }

    public BATTLE_RESULT m_battle_result = BATTLE_RESULT.DOING;
    public bool m_b_result_showed = false;

    string m_map_name = string.Empty;

    public override void OnEnter( GAME_STATE_TYPE prev )
    {
        GlobalApp ga = SingleTon<GlobalApp>.inst;

        m_battle_result = BATTLE_RESULT.DOING;
        m_b_result_showed = false;

        // The reward runs over the stages played in a row and starts again from the lobby.
        if( prev != GAME_STATE_TYPE.StageState )
            ga.m_n_cur_reward_gold = 0;

        ga.m_n_cur_stage_number = ga.m_n_cur_stage_number + 1;

        SingleTon<StageMgr>.inst.isBossInspected = false;
        SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.StageBattle );

        // Two field maps take turns by chapter; each has its nav mesh level of the same name.
        m_map_name = "map_" + ( SingleTon<DbMgr>.inst.GetStageDataRow( ga.m_n_cur_stage_number ).n_id % 2 + 1 );
        if( Application.loadedLevelName != m_map_name )
            SingleTon<NavMeshMgr>.inst.CreateNavMesh( m_map_name );

        StartCoroutine( CoStartStage() );
    }

    public override void OnLeave( GAME_STATE_TYPE next )
    {
        if( next != GAME_STATE_TYPE.StageState )
            StopAllCoroutines();

        ClearField( next );
    }

    IEnumerator CoStartStage()
    {
        // The level load happens at the end of the frame and removes what is not kept, so the
        // field is built after it.
        yield return null;
        while( Application.loadedLevelName != m_map_name )
            yield return null;

        MapMgr mm = SingleTon<MapMgr>.inst;
        mm.CreateFieldMap( m_map_name );
        mm.ShowMap( MapMgr.MAP_TYPE.FieldMap );

        SpawnCharacters( mm.m_field_map.GetComponent<MapPrefabInfo>() );

        Transform tf_player = SingleTon<FieldCharacterMgr>.inst.m_player.transform;
        SingleTon<CameraMgr>.inst.SetMainCamera( MapMgr.MAP_TYPE.FieldMap, tf_player );
        SingleTon<CameraMgr>.inst.SetMainCameraFollowPreset( "field_far", tf_player );

        SingleTon<SoundMgr>.inst.PlayBgm( "snd_bgm_battle" );
        HideLoadingScreen();
    }

    /// <summary>
    /// The player at a player point with one clone ally per rarity above the first, an enemy of the
    /// stage at each enemy point but the last, and on a boss stage the boss at the last one.
    /// </summary>
    void SpawnCharacters( MapPrefabInfo mpi )
    {
        GlobalApp ga = SingleTon<GlobalApp>.inst;
        DbMgr db = SingleTon<DbMgr>.inst;
        FieldCharacterMgr fcm = SingleTon<FieldCharacterMgr>.inst;
        int n_stage = ga.m_n_cur_stage_number;

        Transform tf_player_pt = mpi.GetPlayerSpawnTransform();
        fcm.CreatePlayerCharacter( tf_player_pt.position, tf_player_pt.rotation );

        for( int i = 1; i < ga.userRarity; i++ )
        {
            fcm.CreateCharacterWithSide( ga.m_lsd.n_user_char_id, ga.userLevel,
                                         db.GetNearNavMeshPos( tf_player_pt.position, 2f ), tf_player_pt.rotation,
                                         CHAR_SIDE.Ally, db.GetClonePlayerPrefabName( ga.userLevel ) );
        }

        Vector3[] enemy_pts = mpi.GetEnemySpawnPt();
        for( int i = 0; i < enemy_pts.Length - 1; i++ )
        {
            fcm.CreateCharacterWithSide( db.GetRandomStageEnemy( n_stage ), n_stage, enemy_pts[ i ], Quaternion.identity, CHAR_SIDE.Enemy );
        }

        if( SingleTon<StageMgr>.inst.isBoss )
        {
            fcm.CreateCharacter( db.GetStageDataRow( n_stage ).n_boss_char_id, n_stage, mpi.GetBossSpawnPt(), Quaternion.identity, CHAR_ROLE.Boss );
        }
    }

    public void OnBattleStageResult( bool b_win )
    {
        if( m_battle_result != BATTLE_RESULT.DOING )
            return;

        GlobalApp ga = SingleTon<GlobalApp>.inst;
        m_battle_result = b_win ? BATTLE_RESULT.WIN : BATTLE_RESULT.LOSE;

        if( b_win )
        {
            ga.userBestStageNum = ga.m_n_cur_stage_number;
            ga.AddCurRewardGold( SingleTon<DbMgr>.inst.GetContinueReward( ga.m_n_cur_stage_number ) );
            SingleTon<GuiMgr>.inst.SetRewardGold( ga.m_n_cur_reward_gold );
        }

        StartCoroutine( CoShowResult( b_win ) );
    }

    /// <summary>
    /// Waits so the last death and the loot can be seen (and so a caller hiding the panels right
    /// after the result does not hide the next one).
    /// </summary>
    IEnumerator CoShowResult( bool b_win )
    {
        yield return new WaitForSeconds( 2f );

        if( !b_win )
        {
            SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.ReviveChoose );
        }
        else if( SingleTon<DbMgr>.inst.IsLastBossStage( SingleTon<GlobalApp>.inst.m_n_cur_stage_number ) )
        {
            FinishLastBossStage();
        }
        else
        {
            SingleTon<GameStateMgr>.inst.ForwardState( GAME_STATE_TYPE.StageState, true );
        }
    }

    /// <summary>
    /// The epilogue replaces the result screen, so the run's gold and best are settled here.
    /// GotoEpilogueState restarts the history without leaving this state, so the field is cleared
    /// first.
    /// </summary>
    void FinishLastBossStage()
    {
        GlobalApp ga = SingleTon<GlobalApp>.inst;

        ga.winLastBossStage = true;
        ga.userBestRewardGold = ga.m_n_cur_reward_gold;
        SingleTon<GuiMgr>.inst.UpdateItemCnt( ITEM_ID.Wealth_Gold, ga.AddOwnClassItemValue( ITEM_ID.Wealth_Gold, ga.m_n_cur_reward_gold ) );
        ga.m_n_cur_reward_gold = 0;

        ClearField( GAME_STATE_TYPE.StoryEndState );
        SingleTon<GameStateMgr>.inst.GotoEpilogueState();
    }

    void ClearField( GAME_STATE_TYPE next )
    {
        MapMgr mm = SingleTon<MapMgr>.inst;
        FieldCharacterMgr fcm = SingleTon<FieldCharacterMgr>.inst;

        // The characters go at the end of the frame; they stop acting now.
        foreach( GameObject go in fcm.m_l_active_aliies.ToArray() )
            go.GetComponent<FieldCharacterSystem>().enabled = false;
        foreach( GameObject go in fcm.m_l_active_enemies.ToArray() )
            go.GetComponent<FieldCharacterSystem>().enabled = false;

        fcm.Close();
        if( mm.m_field_map != null )
            mm.DestroyFieldMap( mm.m_field_map );

        if( next != GAME_STATE_TYPE.StageState )
        {
            SingleTon<SoundMgr>.inst.StopBgm();
            SingleTon<NavMeshMgr>.inst.DestroyNavMesh();
        }
    }
}
