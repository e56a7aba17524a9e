/*
 * Swaps scenes: the create call loads the named level, and the destroy call loads the lobby level
 * that DbMgr names.
 */
using UnityEngine;


public class NavMeshMgr : SingleTon<NavMeshMgr>
{
    public void CreateNavMesh(string str_name)
    {
        Application.LoadLevel(str_name);
    }

    public void DestroyNavMesh()
    {
        Application.LoadLevel(SingleTon<DbMgr>.inst.GetLobbyLevelName());
    }
}
