/*
 * Routes log calls to Unity's Debug only while the static isDebug flag is true (it starts false),
 * and finds a component on a named descendant of a GameObject.
 */
using UnityEngine;

public class GlobalUtil
{
    //DEBUG 定义
    static bool isDebug = false;

    //自定义Log
    public static void Log(object info)
    {
        if (isDebug)
        {
            Debug.Log(info);
        }
    }

    public static void LogWarning(object info)
    {
        if (isDebug)
        {
            Debug.LogWarning(info);
        }
    }

    public static void LogError(object info)
    {
        if (isDebug)
        {
            Debug.LogError(info);
        }
    }

    /// <summary>
    /// 递归查询 UI【深度优先】
    /// </summary>
    /// <param name="obj">要在其中找的GameObject</param>
    /// <param name="childName">找谁</param>
    public static T GetChildGameObjectComponent<T>(GameObject obj, string childName) where T : class
    {
        T resultObject = null;
        Transform tChild;
        // Depth-first in child order, and obj itself is never compared. The first name match
        // returns its GetComponent result even when that is null, which ends the search there.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            tChild = obj.transform.GetChild(i);
            if (tChild.name.Equals(childName))
            {
                return tChild.GetComponent<T>();
            }
            resultObject = GetChildGameObjectComponent<T>(tChild.gameObject, childName);
            if (resultObject != null)
            {
                return resultObject;
            }
        }
        return null;
    }
}
