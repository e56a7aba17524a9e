/*
 * Unrelated static helpers: locale text for named labels, walking distance over the nav mesh, a
 * wait that ignores time scale, and UTF-8 bytes of a string.
 */
using UnityEngine;
using System.Collections;

public static class Utility
{
    /// <summary>
    /// Each named descendant's first label, inactive ones included, gets the locale string whose
    /// key is the child's name.
    /// </summary>
    public static void UpdateBtnLocale(Transform parent, string[] child_names)
    {
        foreach (string name in child_names)
        {
            Transform tf = parent.FindRecursively(name);
            if (tf == null)
            {
                Debug.LogWarning("Utility::UpdateBtnLocale, no child named " + name);
                continue;
            }

            // The named object's own label comes before its descendants' labels, so lbls[0] is
            // that label when it has one.
            UILabel[] lbls = tf.GetComponentsInChildren<UILabel>(true);
            if (lbls.Length == 0)
            {
                Debug.LogWarning("Utility::UpdateBtnLocale, no label under " + name);
                continue;
            }
            lbls[0].text = SingleTon<LocaleMgr>.inst.Get(name);
        }
    }

    public static float GetDistanceOnNavMesh(GameObject go_src, GameObject go_dst)
    {
        Vector3 v_src = go_src.transform.position;
        Vector3 v_dst = go_dst.transform.position;

        NavMeshPath path = new NavMeshPath();
        // Area mask -1 allows every area; without a path, or with fewer than two corners, the
        // straight-line distance is returned instead.
        if (!NavMesh.CalculatePath(v_src, v_dst, -1, path) || path.corners.Length < 2)
            return Vector3.Distance(v_src, v_dst);

        float f_dist = 0f;
        // Sums the corner-to-corner legs, so corners (0,0,0), (3,0,0), (3,0,4) give 3 + 4 = 7
        // where the straight line is 5.
        for (int i = 1; i < path.corners.Length; i++)
            f_dist += Vector3.Distance(path.corners[i - 1], path.corners[i]);
        return f_dist;
    }

    public static IEnumerator WaitForRealSeconds(float f_time)
    {
        // realtimeSinceStartup is unaffected by Time.timeScale, so this wait still ends while the
        // game is paused at time scale 0; it only waits when run through StartCoroutine.
        float f_end = Time.realtimeSinceStartup + f_time;
        while (Time.realtimeSinceStartup < f_end)
            yield return null;
    }

    public static byte[] GetBytes(string str)
    {
        // The inverse of the Encoding.UTF8.GetString that LocalSaveData.Save stores.
        return System.Text.Encoding.UTF8.GetBytes(str);
    }
}
