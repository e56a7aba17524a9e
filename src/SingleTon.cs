using UnityEngine;

public class SingleTon<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_inst;

    public static T inst
    {
        get
        {
            // A destroyed instance compares equal to null, so it is looked up again.
            if (s_inst == null)
            {
                s_inst = Object.FindObjectOfType<T>();
                if (s_inst == null)
                {
                    s_inst = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_inst;
        }
    }
}
