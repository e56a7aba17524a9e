/*
 * Wraps a child pool of loaded assets, handing it a loader that reads from Resources under
 * ExportedAssets and an unloader for removal, and keeps itself alive across scene loads.
 */
using UnityEngine;

public class ResourcesAssetMgr : SingleTon<ResourcesAssetMgr>
{
    UnityObjectPoolMgr m_uopm;

    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
        
        m_uopm = transform.FindChild("Pool").GetComponent<UnityObjectPoolMgr>();
    }

    public Object Get(string asset_path)
    {
        Object o = null;
        // Errors are logged and null is returned instead of being thrown; a null reference is
        // reported as the asset not being loaded.
        try
        {
            o = m_uopm.Get(asset_path, (x) => { 
                return Resources.Load("ExportedAssets/" + x); 
            });
        }
        catch (System.NullReferenceException e)
        {
            Debug.LogError("Asset not loaded : " + asset_path + " : " + e.ToString());
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        
        return o;
    }

    public void Del(string asset_path)
    {
      m_uopm.Del(asset_path, (x)=>{ Resources.UnloadAsset(x); });
    }

    public void ClearAll()
    {
        m_uopm.ClearAll();
    }
}
