/*
 * Lazy singleton: GetInstance creates one T with new on the first call and returns that same
 * object afterwards.
 */
using UnityEngine;

public class BaseManager<T> where T : class , new ()
{
    private static T _instance;

    public static T GetInstance()
    {
        if(_instance == null)
        {
            _instance = new T();
        }
        return _instance;
    }
}
