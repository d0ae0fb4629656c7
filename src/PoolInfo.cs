/*
 * Holds the instances of one prefab for reuse. An instance counts as free while its transform has
 * no parent, so callers claim one by parenting it. They hand it back through RemoveObject, which
 * unparents it and parks it at x = 9999. GetOne returns the first free instance or instantiates a
 * new one, so the list only grows until ClearPool destroys everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolInfo
{
    public GameObject resObj;

    public int createNum;

    private bool _isPool = true;

    public string poolName = string.Empty;

    public List<GameObject> poolList = new List<GameObject>();
    
    public PoolInfo(string name, GameObject res, int num)
    {
        poolName = name;
        resObj = res;
        createNum = num;

        for (int i = 0; i < createNum; i++)
        {
            // StartCoroutine runs InitObject up to its first yield at once, so all createNum
            // instances are already in poolList when the constructor returns.
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(InitObject());
        }
    }
    /// <summary>
    /// 实例化对象
    /// </summary>
    IEnumerator InitObject()
    {
        // 产生一个物体
        GameObject createOne = (GameObject)GameObject.Instantiate(resObj);
        // 设置其坐标
        createOne.transform.position = Vector3.right * 9999;
        // 保存起来
        poolList.Add(createOne);

        yield return 1;
    }
    
    /// <summary>
    /// 添加物体对象
    /// </summary>
    public GameObject CreateObject()
    {
        // 产生一个物体
        GameObject createOne = (GameObject)GameObject.Instantiate(resObj);
        // 设置其坐标
        createOne.transform.position = Vector3.right * 9999;
        // 保存起来
        poolList.Add(createOne);

        return createOne;
        
    }

    public GameObject GetOne()
    {
        // 在列表中找到可行则立刻返回
        for (int i = 0; i < poolList.Count; i++)
        {
            // A fresh or returned instance has no parent, so GetOne hands out the same object
            // again until the caller parents it.
            if (poolList[i].transform.parent == null)
            {
                return poolList[i];
            }
        }

        // 不存在则添加
        return CreateObject();
    }
    /// <summary>
    /// 缓存池中添加物体
    /// </summary>
    public bool RemoveObject(GameObject obj)
    {
        if (poolList.Contains(obj))
        {
            if (_isPool)
            {
                obj.transform.SetParent(null);
                // 设置其坐标
                obj.transform.position = Vector3.right * 9999;
            }
            else
            {
                poolList.Remove(obj);
                GameObject.Destroy(obj);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 清空缓存池
    /// </summary>
    public void ClearPool()
    {
        while (poolList.Count>0)
        {
            // Entries already destroyed compare equal to null in Unity and are only dropped from
            // the list.
            if(poolList[0] != null)
            {
                GameObject.Destroy(poolList[0]);
            }
            poolList.RemoveAt(0);
        }
    }
}
