using UnityEngine;

/// <summary>
/// 消息处理基类, MessageMgr 在主线程里设置 message 后调用 action
/// </summary>
public class Handler
{
    public Message message;

    public Handler()
    {
    }

    public virtual void action()
    {
    }
}
