/*
 * Base MonoBehaviour that adds ClearAllChild, which destroys each child GameObject of a given
 * transform.
 */
using UnityEngine;

public class CustomMonoBehaviour : MonoBehaviour
{

    /// <summary>
    /// 清除物体子对象
    /// </summary>
    /// <param name="trans"></param>
    public void ClearAllChild(Transform trans)
    {
        for (int i = 0; i < trans.childCount; ++i)
        {
            // Destroy takes effect only after the current update, so childCount stays constant and
            // every index is visited.
            Destroy(trans.GetChild(i).gameObject);
        }
    }
}
