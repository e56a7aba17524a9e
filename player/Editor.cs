using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the Unity editor would have stored in scenes and prefabs: children found or made by path,
/// buttons wired to methods, and public reference fields filled by name.
/// </summary>
public static class Editor
{
    /// <summary>Finds or makes the child at a '/'-separated path.</summary>
    public static GameObject Node(GameObject parent, string path, params Type[] comps)
    {
        Transform tf = parent.transform;
        foreach (string part in path.Split('/'))
        {
            Transform next = tf.FindChild(part);
            if (next == null)
            {
                var go = new GameObject(part);
                go.transform.SetParent(tf, false);
                next = go.transform;
            }
            tf = next;
        }
        foreach (Type t in comps)
            if (tf.gameObject.GetComponent(t) == null) tf.gameObject.AddComponent(t);
        return tf.gameObject;
    }

    public static UILabel Label(GameObject parent, string path, string text = "")
    {
        UILabel lbl = Node(parent, path, typeof(UILabel)).GetComponent<UILabel>();
        lbl.text = text;
        return lbl;
    }

    /// <summary>A button whose click calls target.method; its label shows the button's name.</summary>
    public static GameObject Button(GameObject parent, string path, MonoBehaviour target, string method)
    {
        GameObject go = Node(parent, path, typeof(UIButton));
        if (target != null && method != null)
            EventDelegate.Add(go.GetComponent<UIButton>().onClick, new EventDelegate(target, method));
        if (go.GetComponentInChildren<UILabel>() == null)
            Label(go, "lbl_name", go.name);
        return go;
    }

    /// <summary>Buttons from "path:Method" specs, all calling methods of target.</summary>
    public static void Buttons(GameObject parent, MonoBehaviour target, params string[] specs)
    {
        foreach (string spec in specs)
        {
            string[] p = spec.Split(':');
            Button(parent, p[0], target, p.Length > 1 ? p[1] : null);
        }
    }

    public static UIToggle Toggle(GameObject parent, string path, MonoBehaviour target, string method)
    {
        GameObject go = Node(parent, path, typeof(UIToggle));
        UIToggle t = go.GetComponent<UIToggle>();
        if (target != null && method != null)
            EventDelegate.Add(t.onChange, new EventDelegate(target, method));
        if (go.GetComponentInChildren<UILabel>() == null)
            Label(go, "lbl_name", go.name);
        return t;
    }

    /// <summary>
    /// Fills every null public field of a GameObject, Transform or Component type with a
    /// descendant named after the field (without "m_"), made when missing and given that component;
    /// null lists become empty. Fields named in skip are left for the script.
    /// </summary>
    public static void Fill(Component c, params string[] skip)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Array.IndexOf(skip, f.Name) >= 0 || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            object v = f.GetValue(c);
            if (v is UnityEngine.Object o) { if (o) continue; }
            else if (v != null) continue;
            Type t = f.FieldType;
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            if (t == typeof(GameObject))
                f.SetValue(c, Find(c.gameObject, name) ?? Node(c.gameObject, name));
            else if (t == typeof(Transform))
                f.SetValue(c, (Find(c.gameObject, name) ?? Node(c.gameObject, name)).transform);
            else if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = Find(c.gameObject, name) ?? Node(c.gameObject, name);
                f.SetValue(c, go.GetComponent(t) ?? go.AddComponent(t));
            }
            else if (typeof(IList).IsAssignableFrom(t) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null)
                f.SetValue(c, Activator.CreateInstance(t));
        }
    }

    public static GameObject Find(GameObject root, string name)
    {
        Transform tf = root.transform.FindRecursively(name);
        return tf != null ? tf.gameObject : null;
    }

    /// <summary>Builds an asset (no messages) and registers it for Resources.Load.</summary>
    public static GameObject Prefab(string name, Action<GameObject> build)
    {
        GameObject prf = Engine.MakePrefab(name, build);
        Engine.RegisterResource("ExportedAssets/" + name, prf);
        return prf;
    }
}
