using UnityEngine;

/// <summary>
/// 网络消息基类, 每个消息有自己的协议ID
/// </summary>
public class Message : Bean
{
    public Message()
    {
    }

    /// <summary>
    /// 消息的协议ID
    /// </summary>
    public virtual int getID()
    {
        return 0;
    }
}
