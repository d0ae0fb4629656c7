/*
 * Per-type component singleton: Awake records this component as T and GetInstance returns it. It
 * is null before any Awake runs and holds the most recent one after several.
 */
using UnityEngine;

public class CustomMonoBehaviour<T> : CustomMonoBehaviour where T : UnityEngine.Component
{
    private static T _instance;

    public static T GetInstance()
    {
        return _instance;
    }

    public virtual void Awake()
    {
        _instance = this as T;

        
    }
}
