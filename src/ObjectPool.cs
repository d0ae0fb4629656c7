/*
 * Groups PoolInfo entries by object name inside one named cache pool. GetOne forwards to the
 * matching entry or returns null for an unknown name.
 */
using UnityEngine;

using System.Collections.Generic;

public class ObjectPool
{
    private Dictionary<string, PoolInfo> _objectPool = new Dictionary<string, PoolInfo>();

    public void AddPool(string poolName, GameObject obj, int createNum)
    {
        PoolInfo pool = new PoolInfo(poolName, obj, createNum);

        // Dictionary.Add throws ArgumentException if this name is already registered.
        _objectPool.Add(poolName, pool);
    }

    public GameObject GetOne(string objName)
    {
        if (_objectPool.ContainsKey(objName))
        {
            return _objectPool[objName].GetOne();
        }
        return null;
    }
    
    public void RemoveObject(GameObject obj)
    {
        foreach (PoolInfo info in _objectPool.Values)
        {
            if (info.RemoveObject(obj))
            {
                return;
            }
        }
        // An object that no PoolInfo owns is destroyed instead of being kept.
        GameObject.Destroy(obj);
    }

    public void ClearPool()
    {
        foreach(PoolInfo pool in _objectPool.Values)
        {
            pool.ClearPool();
        }
        _objectPool.Clear();
    }
    

}
