/*
 * Gives each component type T one shared instance. The getter finds or creates it on first use.
 * Awake stores the first component to wake and destroys the object of any later one while an
 * instance is already stored.
 */
using UnityEngine;

public class Persistent<T> : MonoBehaviour where T : Component
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    // A new empty GameObject is created only when the scene holds no T at all.
                    GameObject obj = new GameObject();
                    instance = obj.AddComponent<T>();
                }
            }

            return instance;
        }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
