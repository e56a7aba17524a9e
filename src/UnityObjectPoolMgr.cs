using UnityEngine;
using System.Collections.Generic;

public class UnityObjectPoolMgr : MonoBehaviour
{
    Dictionary<string, Object> m_d_objects = new Dictionary<string, Object>();

    /// <summary>
    /// Loads through the loader once per path and keeps the result. A null result is not kept,
    /// so a later call tries again.
    /// </summary>
    public Object Get(string path, System.Func<string, Object> loader)
    {
        Object o = null;
        if (m_d_objects.TryGetValue(path, out o) && o != null)
            return o;

        o = loader(path);
        if (o != null)
            m_d_objects[path] = o;
        else
            m_d_objects.Remove(path);
        return o;
    }

    public void Del(string path, System.Action<Object> unloader)
    {
        Object o = null;
        if (!m_d_objects.TryGetValue(path, out o))
            return;

        m_d_objects.Remove(path);
        if (o != null)
            unloader(o);
    }

    public void ClearAll()
    {
        m_d_objects.Clear();
    }
}
