/*
 * Creates a MonoControl GameObject when the singleton is built and relays its frame updates and
 * coroutines. Classes that are not MonoBehaviours, such as EventCenter and FtpMgr, use it to run
 * per frame. StopCoroutine ignores a null handle.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 给不是 MonoBehaviour 的管理器提供帧回调和协程, 由场景里的 MonoControl 驱动
/// </summary>
public class GlobalMonoMgr : BaseManager<GlobalMonoMgr>
{
    private MonoControl _control;

    public GlobalMonoMgr()
    {
        GameObject obj = new GameObject("MonoControl");
        _control = obj.AddComponent<MonoControl>();
    }

    /// <summary>
    /// 添加帧更新监听
    /// </summary>
    public void AddUpdateListener(CallBack fun)
    {
        _control.eventUpdate += fun;
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return _control.StartCoroutine(routine);
    }

    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null)
        {
            _control.StopCoroutine(routine);
        }
    }
}
