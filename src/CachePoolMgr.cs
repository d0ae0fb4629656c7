/*
 * Singleton registry of ObjectPool instances keyed by pool name, each holding prefabs keyed by
 * object name. CreateObjectPool loads a prefab from Resources and registers it, creating the
 * ObjectPool on first use of a pool name. GetObject and RmoeveObject route to that pool, and
 * ClearObjectPool destroys every pooled instance and forgets all pools.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 缓存池组件
/// </summary>
public class CachePoolMgr : BaseManager<CachePoolMgr>
{
	private Dictionary<string, ObjectPool> _poolMap = new Dictionary<string, ObjectPool>();
	
	/// <summary>
    /// 初始化缓存池
    /// </summary>
    public void CreateObjectPool(string poolName, string objName, string path, int createNum)
    {
        // 生成资源
        GameObject res = Resources.Load(path) as GameObject;
        // A missing resource, or one that is not a GameObject, is logged and nothing is
        // registered.
        if (res == null)
        {
            GlobalUtil.Log("缓存池添加-没有对应资源");
            return;
        }

		if (_poolMap.ContainsKey (poolName)) {
            // ObjectPool.AddPool uses Dictionary.Add, so an objName already in this pool throws
            // ArgumentException.
            _poolMap[poolName].AddPool(objName, res, createNum);
		} else {
			ObjectPool newPool = new ObjectPool();
            newPool.AddPool(objName, res, createNum);
			_poolMap.Add(poolName, newPool);
		}
    }
	
	/// <summary>
    /// 通过缓存池名字，对象名字获取物品
    /// </summary>
	public GameObject GetObject(string poolName, string objName)
    {
        if (!_poolMap.ContainsKey(poolName))
        {
            return null;
        }

        return _poolMap[poolName].GetOne(objName);
    }
	
	/// <summary>
    /// 移除缓存池的对象
    /// </summary>
	public bool RmoeveObject(string poolName, GameObject obj) {
		
		if (!_poolMap.ContainsKey(poolName)) {
			return false;
		}
		
		_poolMap[poolName].RemoveObject(obj);
        
        // True whenever the pool exists, even if no entry owned obj and ObjectPool destroyed it
        // instead.
        return true;
	}
	
	/// <summary>
    /// 清除缓存池(移除所有的物体对象，及所有的物体资源)
    /// </summary>
	public void ClearObjectPool() {
        foreach (ObjectPool pool in _poolMap.Values)
        {
            pool.ClearPool();
        }
        _poolMap.Clear();
	}
}
