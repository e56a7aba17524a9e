/*
 * Runs a stack-based machine of game states, where each state is a component on its own child
 * GameObject found by its enum name. Awake builds one such object for every enum value except
 * None. ForwardState leaves the current state, enters the next one and pushes it onto the history.
 * BackwardState and GotoBackState step back down that history. Input on the global app is switched
 * off while each transition runs. Init resets the current state to None and leaves None as the
 * only history entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStateMgr : SingleTon< GameStateMgr >
{
    public GAME_STATE_TYPE		m_cur_state;
    /// <summary>
    /// After a forward move the top entry equals m_cur_state, and BackwardState relies on that.
    /// </summary>
    public Stack< GAME_STATE_TYPE >	m_state_history = new Stack< GAME_STATE_TYPE >();

    public List< GameStateBase > m_l_states = new List< GameStateBase >();


    void Awake()
    {
        Init();

        // None gets no object, so GetStateBase returns null for it.
        foreach( GAME_STATE_TYPE gst in System.Enum.GetValues( typeof( GAME_STATE_TYPE ) ) )
        {
            if( gst == GAME_STATE_TYPE.None )
                continue;

            m_l_states.Add( CreateGameState( gst ) );
        }
    }

    GameStateBase CreateGameState( GAME_STATE_TYPE gst )
    {
        GameObject gsb_go = new GameObject();
        gsb_go.name = gst.ToString();

        // The component is added by type name, so each enum value needs a GameStateBase subclass
        // with exactly that name, or the GetComponent below returns null.
        gsb_go.AddComponent( gst.ToString() );

        // to make the children operate in DDOL
        gsb_go.transform.parent = this.transform;    

        DontDestroyOnLoad( gsb_go );

        return gsb_go.GetComponent<GameStateBase>();
    }

    void Start()
    {

    }


    public GAME_STATE_TYPE CurState { get { return m_cur_state; } }


    public GameStateBase GetCurStateBase()
    {
        return GetStateBase( m_cur_state );
    }

    // 다른 상태로 진행
    public void ForwardState( GAME_STATE_TYPE gst_next_state, bool b_pop_state = false )
    {
        SingleTon< GlobalApp >.inst.inputEnabled = false;

        GAME_STATE_TYPE gst = m_cur_state;
        // On the first transition after Init the current state is None, which has no object to
        // leave.
        if( gst != GAME_STATE_TYPE.None )
        {
            GameStateBase gsb = GetStateBase( gst ); 
            gsb.OnLeave( gst_next_state );

            Debug.Log( "GameStateMgr::CoForwardState, OnLeave done, " + GetStateName( gst ) );

            // Popping replaces the current entry instead of stacking on it: history [None, A] with
            // a forward move to B gives [None, B].
            if( b_pop_state )
            {
                m_state_history.Pop();
            }
        }

        m_cur_state = gst_next_state;
    
        GameStateBase gsb_next = GetStateBase( gst_next_state );
        // m_state is set before OnEnter, so the state already knows its type while it enters.
        gsb_next.m_state = gst_next_state;
        gsb_next.OnEnter( gst );

        m_state_history.Push( gst_next_state );

        Debug.Log( "GameStateMgr::CoForwardState, OnEnter done, " + GetStateName( gst_next_state ) );

        SingleTon< GlobalApp >.inst.inputEnabled = true;
    }

    // 이전 상태로 이동 (stack 하나 pop)
    public void BackwardState( bool b_with_onenter = true )
    {
        SingleTon< GlobalApp >.inst.inputEnabled = false;

        // This pops the entry for the state being left, so Peek then shows the state below it:
        // with [None, A, B] and B current, the pop leaves A on top.
        if( m_cur_state == m_state_history.Peek() )
        {
            m_state_history.Pop();
        }

        GAME_STATE_TYPE gst_next_to_leave, gst_next_to_enter;
    
        gst_next_to_leave = m_cur_state;    
        // Peek keeps the target on the stack, so it stays the top entry once it becomes current.
        gst_next_to_enter = m_state_history.Peek();    
    
        // to go
        GameStateBase gsb_next_to_enter     = GetStateBase( gst_next_to_enter );
        GameStateBase gsb_next_to_leave     = GetStateBase( gst_next_to_leave );
    
        {
            // out
            gsb_next_to_leave.OnLeave( gst_next_to_enter );

            Debug.Log( "GameStateMgr::CoBackwardState, OnLeave done, " + GetStateName( m_cur_state ) );
        }


        m_cur_state = gst_next_to_enter;

        // None has no state object to enter.
        if( b_with_onenter && gsb_next_to_enter != null )
        {
            // in
            gsb_next_to_enter.OnEnter( gst_next_to_leave );
        }

        Debug.Log( "GameStateMgr::CoBackwardState, OnEnter done, " + GetStateName( gst_next_to_enter ) );


        SingleTon< GlobalApp >.inst.inputEnabled = true;
    }

    public void GotoBackState( GAME_STATE_TYPE gst_home )
    {
        if( gst_home == m_cur_state )
        {
            Debug.LogError( "current state is same with the state to go..." );
            return;
        }

        // Steps back until gst_home is current (or only None is left). Only the step that enters
        // gst_home runs OnEnter; the others switch with no enter.
        while( m_cur_state != gst_home && m_state_history.Count > 1 )
        {
            // ToArray lists the stack from the top down, so index 1 is the entry just below the
            // current one. With [None, A, B, C], C current and A as home, B is skipped with no
            // enter, then A is entered.
            GAME_STATE_TYPE gst_next = m_state_history.ToArray()[ 1 ];
            if( gst_next == gst_home )
                BackwardState();
            else
                BackwardState( false );
        }

    }

    string GetStateName( GAME_STATE_TYPE gst )
    {
        return gst.ToString();
    }

    GameStateBase GetStateBase( GAME_STATE_TYPE gst )
    {
        string state_name = GetStateName( gst );
        // Linear search by GameObject name.
        GameStateBase gsb = m_l_states.Find( ( GameStateBase gsb_in_list ) =>
        {
            return gsb_in_list.gameObject.name == state_name;
        });

        return gsb;
    }

    public void GotoPrologueState()
    {
        Init();

        // Putting IntroState under StoryBeginState makes a later BackwardState return to
        // IntroState. History ends as [None, IntroState, StoryBeginState].
        m_state_history.Push( GAME_STATE_TYPE.IntroState );

        ForwardState( GAME_STATE_TYPE.StoryBeginState , false );
    }


    public void GotoEpilogueState()
    {
        Init();

        m_state_history.Push( GAME_STATE_TYPE.IntroState );

        ForwardState( GAME_STATE_TYPE.StoryEndState , false );
    }

    public void Init()
    {
        m_cur_state = GAME_STATE_TYPE.None;

        m_state_history.Clear();

        m_state_history.Push( GAME_STATE_TYPE.None );
    }
}
