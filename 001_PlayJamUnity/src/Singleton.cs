/*
 * Provides one lazily created instance of T per closed generic type, built with new T() on the
 * first read of Instance.
 */
using UnityEngine;

public class Singleton<T> where T: class, new()
{
    private static T instance;
    static Singleton()
    {
    }
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public void Idle()
    {    }
}
