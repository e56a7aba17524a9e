/*
 * Builds the character state machine as a prefab. Each helper adds one configured task component
 * to the same GameObject and returns it, and Build passes those components to FSM.AddState and
 * FSM.AddTransition. As a result, every state and transition points at tasks that sit side by side
 * on one object. Blackboard-bound fields get a variable from Key that carries only a key name. The
 * values for clickPos, go_chase_target, f_ready_time and f_cc_time are therefore looked up under
 * those keys rather than set here.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using NodeCanvas.Conditions;
using NodeCanvas.StateMachines;
using NodeCanvas.Variables;

/// <summary>
/// The characters' graph "fsm_actor" (FsmMgr.CreateFsm makes one under each character; the
/// character is every task's agent). States: idle, chase, move, ready, attack, hit, cc, die.
/// evt_die, evt_hit and evt_cc lead from any state; otherwise FieldCharacterSystem decides:
/// IsAttackable -> ready (SkillReady, then f_ready_time) -> attack (Attack, then the skill clip) ->
/// idle; IsChasable -> chase (Chase, walking to go_chase_target) until it is false; a click while
/// IsMovable and auto battle is off -> move to clickPos. A hit plays its clip, then cc waits
/// f_cc_time.
/// </summary>
public static class FsmActorPrefab
{
    public static GameObject Build()
    {
        return Engine.MakePrefab("fsm_actor", go =>
        {
            FSM fsm = go.AddComponent<FSM>();

            // Only attack, hit and die pass true for waitUntilFinish, so only their clips must end
            // before the state's tasks count as finished; the other states start their clip and go
            // on.
            fsm.AddState("idle", Anim(go, ANIM_TYPE.idle, false));
            fsm.AddState("chase", Anim(go, ANIM_TYPE.run, false), Call(go, "Chase"), Chase(go));
            fsm.AddState("move", Anim(go, ANIM_TYPE.run, false), MoveToClick(go));
            fsm.AddState("ready", Call(go, "SkillReady"), Anim(go, ANIM_TYPE.ready, false));
            fsm.AddState("attack", Call(go, "Attack"), Anim(go, ANIM_TYPE.attack, true));
            fsm.AddState("hit", Anim(go, ANIM_TYPE.hit, true));
            fsm.AddState("cc", Anim(go, ANIM_TYPE.hit_idle, false));
            fsm.AddState("die", Anim(go, ANIM_TYPE.die, true));

            // A null source state makes each of these event transitions apply whatever the current
            // state is, so a death, hit or cc event interrupts even an attack in progress.
            fsm.AddTransition(null, "die", Event(go, "evt_die"));
            fsm.AddTransition(null, "hit", Event(go, "evt_hit"));
            fsm.AddTransition(null, "cc", Event(go, "evt_cc"));

            // This single CheckClickToMove instance is shared by the transitions out of idle,
            // chase, move and ready, all reading the same clickPos key.
            var click = go.AddComponent<CheckClickToMove>();
            click.clickPos = Key<BBVector>("clickPos");
            // attackable is shared by idle and chase as well, while each IsChasable check is a new
            // component because chase back to idle needs checkValue false.
            var attackable = Check(go, "IsAttackable", true);

            fsm.AddTransition("idle", "move", click);
            fsm.AddTransition("idle", "ready", attackable);
            fsm.AddTransition("idle", "chase", Check(go, "IsChasable", true));

            fsm.AddTransition("chase", "move", click);
            fsm.AddTransition("chase", "ready", attackable);
            fsm.AddTransition("chase", "idle", Check(go, "IsChasable", false));

            // CheckArrived reads the same clickPos key as MoveToClickPosAction, so arrival is
            // measured against the very point the move state walks to.
            var arrived = go.AddComponent<CheckArrived>();
            arrived.position = Key<BBVector>("clickPos");
            // A move-to-move transition lets a fresh click while already moving re-enter move
            // toward the new clickPos.
            fsm.AddTransition("move", "move", click);
            fsm.AddTransition("move", "idle", arrived);

            fsm.AddTransition("ready", "move", click);
            // Apart from the any-state events, ready has no way back to idle: it leaves only on a
            // click or once f_ready_time has passed, with no further IsAttackable check.
            fsm.AddTransition("ready", "attack", Wait(go, "f_ready_time"));

            // After the attack clip ends the state goes back to idle, where IsAttackable is tested
            // again for the next attack.
            fsm.AddTransition("attack", "idle", AnimEnd(go, ANIM_TYPE.attack));

            fsm.AddTransition("hit", "cc", AnimEnd(go, ANIM_TYPE.hit));
            fsm.AddTransition("cc", "idle", Wait(go, "f_cc_time"));
        });
    }

    /// <summary>
    /// Each call makes a new variable that has only its blackboard key set, so no two task fields
    /// share one variable object.
    /// </summary>
    static T Key<T>(string key) where T : BBVariable, new()
    {
        T v = new T();
        v.blackboardKey = key;
        return v;
    }

    /// <summary>
    /// Every helper below adds a new component to go, so calling one twice gives two separate tasks
    /// on the same object.
    /// </summary>
    static PlayAnimationAction Anim(GameObject go, ANIM_TYPE anim_type, bool b_wait)
    {
        var a = go.AddComponent<PlayAnimationAction>();
        a.animationClipType = anim_type;
        a.waitUntilFinish = b_wait;
        return a;
    }

    static ExecuteFunction Call(GameObject go, string method)
    {
        var a = go.AddComponent<ExecuteFunction>();
        a.scriptName = "FieldCharacterSystem";
        a.methodName = method;
        return a;
    }

    static ChaseTargetAction Chase(GameObject go)
    {
        var a = go.AddComponent<ChaseTargetAction>();
        a.target = Key<BBGameObject>("go_chase_target");
        return a;
    }

    static MoveToClickPosAction MoveToClick(GameObject go)
    {
        var a = go.AddComponent<MoveToClickPosAction>();
        a.position = Key<BBVector>("clickPos");
        return a;
    }

    static CheckFunction Check(GameObject go, string method, bool b_value)
    {
        var c = go.AddComponent<CheckFunction>();
        c.scriptName = "FieldCharacterSystem";
        c.methodName = method;
        c.checkValue = b_value;
        return c;
    }

    static CheckEvent Event(GameObject go, string evt)
    {
        var c = go.AddComponent<CheckEvent>();
        // The event name is stored as a literal value, not as a blackboard key like the other BB
        // fields set in this class.
        c.eventName = new BBString { value = evt };
        return c;
    }

    static Timeout Wait(GameObject go, string key)
    {
        var c = go.AddComponent<Timeout>();
        c.timeout = Key<BBFloat>(key);
        return c;
    }

    static CheckAnimationEnd AnimEnd(GameObject go, ANIM_TYPE anim_type)
    {
        var c = go.AddComponent<CheckAnimationEnd>();
        c.animationClipType = anim_type;
        return c;
    }
}
