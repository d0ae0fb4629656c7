/*
 * Singleton store of configuration tables keyed by name, read from zlib-compressed TextAssets
 * under Resources/GameData and parsed through getData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameDataMgr : BaseManager<GameDataMgr>
{
	private Dictionary<string, object> dataList = new Dictionary<string, object>();

	public GameDataMgr()
	{
		initData ();
	}

	public void initData()
	{
        removeInfo();
    }

    public void removeInfo()
    {
        dataList.Clear();
    }
    
    /// <summary>
    /// 添加配置
    /// </summary>
    /// <param name="key"></param>
	public void addConfigData(string key)
	{
		try
		{
            // Any failure here is caught below and logged with the key. This includes a missing
            // asset: ta is then null, so ta.bytes throws.
            TextAsset ta = Resources.Load("GameData/" + key) as TextAsset;
            byte[] buffer = CompressUtil.unCompressBytesZlib(ta.bytes);
            if (!dataList.ContainsKey(key))
            {
                // The first table stored under a key is kept; a repeat load only logs.
                dataList.Add(key, getData(key, buffer));
            }
            else
            {
                GlobalUtil.Log("==同名表！！！==：");
            }
            
		}
		catch (Exception ex)
        {
            GlobalUtil.Log("======配置表《" + key + "》解析错误=======：" + ex.Message);
		}
    }


    /// <summary>
    /// 移除配置
    /// </summary>
    /// <param name="key"></param>
    public void removeConfigData(string key)
    {
        if (dataList.ContainsKey(key))
        {
            dataList.Remove(key);
        }
    }

	public object getData(string key, byte[] bytes)
	{
		if (bytes == null) {
            return null;
		}

        return null;
	}

	
}
