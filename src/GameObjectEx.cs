/*
 * Extension methods on GameObject: component add and remove helpers, a child search by name,
 * character checks and set-up through FieldCharacterSystem, and a layer change down a whole
 * hierarchy. The character checks return false for a null object or one without
 * FieldCharacterSystem.
 */
using UnityEngine;

public static class GameObjectEx
{
    /// <summary>
    /// Returns the existing component when there is one, so repeated calls never add a second.
    /// </summary>
    public static T SafeAddComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        return comp;
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        // Destroy is deferred to the end of the frame, so GetComponent still finds it until then.
        T comp = go.GetComponent<T>();
        if (comp != null)
            Object.Destroy(comp);
    }

    public static GameObject FindRecursively(this GameObject go, string name)
    {
        Transform tf = go.transform.FindRecursively(name);
        // Null when the transform search finds no match.
        return (tf != null) ? tf.gameObject : null;
    }

    public static bool IsCharacter(this GameObject go)
    {
        // Unity's == also counts a destroyed object as null.
        return go != null && go.GetComponent<FieldCharacterSystem>() != null;
    }

    public static bool IsCharacterAlive(this GameObject go)
    {
        if (go == null)
            return false;
        FieldCharacterSystem fcs = go.GetComponent<FieldCharacterSystem>();
        return fcs != null && fcs.IsAlive();
    }

    public static bool IsNavMeshAgentEnabled(this GameObject go)
    {
        if (go == null)
            return false;
        FieldCharacterSystem fcs = go.GetComponent<FieldCharacterSystem>();
        return fcs != null && fcs.IsNavMeshAgentEnabled();
    }

    public static void InitCharacter(this GameObject go, int n_char_id, int n_level, CHAR_ROLE char_role)
    {
        // Despawned characters lose their FieldCharacterSystem, so it is added back when missing.
        go.SafeAddComponent<FieldCharacterSystem>().Init(n_char_id, n_level, char_role);
    }

    public static void FinalizeCharacter(this GameObject go)
    {
        // Objects without FieldCharacterSystem are left alone.
        FieldCharacterSystem fcs = go.GetComponent<FieldCharacterSystem>();
        if (fcs != null)
            fcs.FinalizeCharacter();
    }

    public static void ChangeLayerRecursivley(this GameObject go, string layer_name)
    {
        SetLayer(go.transform, LayerMask.NameToLayer(layer_name));
    }

    static void SetLayer(Transform tf, int n_layer)
    {
        tf.gameObject.layer = n_layer;
        for (int i = 0; i < tf.childCount; i++)
            SetLayer(tf.GetChild(i), n_layer);
    }
}
