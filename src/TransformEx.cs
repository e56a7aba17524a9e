using UnityEngine;
using System.Collections.Generic;

public static class TransformEx
{
    /// <summary>
    /// Depth-first search of the descendants, inactive ones included. Null when none matches.
    /// </summary>
    public static Transform FindRecursively(this Transform tf, string name)
    {
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform child = tf.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = child.FindRecursively(name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Descendants whose names start with the prefix. A match is not searched further, so an
    /// effect's own parts are not returned apart from it.
    /// </summary>
    public static Transform[] FindChildren(this Transform tf, string name_prefix)
    {
        List<Transform> l = new List<Transform>();
        CollectChildren(tf, name_prefix, l);
        return l.ToArray();
    }

    static void CollectChildren(Transform tf, string name_prefix, List<Transform> l)
    {
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform child = tf.GetChild(i);
            if (child.name.StartsWith(name_prefix))
                l.Add(child);
            else
                CollectChildren(child, name_prefix, l);
        }
    }
}
