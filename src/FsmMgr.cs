using UnityEngine;
using NodeCanvas.StateMachines;

/// <summary>
/// Makes a character's FSM: an instance of the graph prefab under the owner.
/// </summary>
public class FsmMgr : SingleTon<FsmMgr>
{
    public FSM CreateFsm(Transform tf_owner, string fsm_prf_name)
    {
        // Created, not pooled: FieldCharacterSystem.CloseFsm destroys the object.
        GameObject go_fsm = GameObjectPoolMgr.inst.Create(fsm_prf_name, Vector3.zero, Quaternion.identity, tf_owner);
        return go_fsm.GetComponent<FSM>();
    }
}
