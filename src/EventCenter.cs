/*
 * Routes string-keyed events to registered callbacks on the main thread. AddEventListener stores
 * one (listener, function) pair per listener object per event type. DispatchEvent may be called
 * from any thread but only queues the event. Update, hooked into GlobalMonoMgr's frame callback,
 * drains the queue in order and calls each listener. An event whose type has no registration at
 * dispatch time is discarded, and a type stays registered after its last listener is removed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event管理类
/// </summary>
public class EventCenter : BaseManager<EventCenter> 
{
	/// <summary>
	/// This is a queued dispatch: the type and payload are held until Update delivers them.
	/// </summary>
	class DispatchEventInfo
	{
		public string type;
		public object data;

		public DispatchEventInfo( string type, object data)
		{
			this.type = type;
			this.data = data;
		}

	}

    /// <summary>
    /// Keyed by event type; each list keeps registration order, which is also call order.
    /// </summary>
    private Dictionary<string, List<EventListener>> _eventListeners = new Dictionary<string, List<EventListener>>();
	/// <summary>
	/// Pending dispatches are appended by DispatchEvent and drained by Update, both locking on this
	/// list.
	/// </summary>
	private List<DispatchEventInfo> _eventDisInfo = new List<DispatchEventInfo>();

	public EventCenter() 
    {
		// Constructing the singleton subscribes Update to the frame loop, so nothing is delivered
		// before GlobalMonoMgr's MonoControl runs.
		BaseManager<GlobalMonoMgr>.GetInstance().AddUpdateListener (Update);
	}

	private void Update()
	{
		// The loop runs until the queue is empty, so events dispatched by callbacks during the
		// drain are delivered in the same frame.
		while (_eventDisInfo.Count > 0) {
			// The lock is held while callbacks run; Monitor is reentrant, so a callback on this
			// thread can still dispatch, while other threads wait.
			lock(_eventDisInfo){
				DispatchEventInfo dis = _eventDisInfo[0];
				_eventDisInfo.RemoveAt(0);
				List<EventListener> listeners;
				// A type cleared between dispatch and delivery causes the event to be dropped.
				if (!_eventListeners.TryGetValue(dis.type, out listeners)) {
					continue;
				}
				// Iterating a copy lets callbacks add or remove listeners for this type without
				// disturbing the loop.
				listeners = new List<EventListener>(listeners);
				for (int i = 0; i < listeners.Count; ++i){
					EventListener temp = listeners[i];
					if (temp.listener != null) {
						// Each listener gets its own EventInfo, so changes one callback makes to
						// it do not reach the next.
						EventInfo info = new EventInfo(dis.type, dis.data);
						temp.function(info);
					}
				}
			}
		}
	}

	/// <summary>
	/// 清除Event列表
	/// </summary>
	public void clearEventCenter()
	{
		// This drops every type and listener, including those registered in constructors such as
		// MessageMgr's, which nothing re-adds.
		_eventListeners.Clear();
	}


    /// <summary>
    /// 添加一个监听回调
    /// </summary>
    /// <returns><c>true</c>, if event listener was added, <c>false</c> otherwise.</returns>
    public bool AddEventListener(string eventType, object listener, EventCenterFunction function)
    {
        if (listener == null || eventType == null) 
        {
            return false;
        }
        
        // The type's list is created first so RecordListener can index it; a listener object
        // already registered for this type gets false and keeps its first function.
        RecordEvent(eventType);
        return RecordListener(eventType, listener, function);
    }

    /// <summary>
    /// 移除一个监听回调
    /// </summary>
    /// <returns><c>true</c>, if event listener was removed, <c>false</c> otherwise.</returns>
    public bool RemoveEventListener(string eventType, object listener)
    {
        // Only the first entry whose listener matches by reference is removed.
        if (!CheckIsHaveEvent(eventType)) 
        {
            return false;
        }
        List<EventListener> listeners = _eventListeners[eventType];
        lock(listeners) {
            EventListener listenerTmp = null;
            for (int i = 0; i < listeners.Count; ++i)
            {
                listenerTmp = listeners[i];
                if (listenerTmp.listener == listener)
                {
                    listeners.Remove(listenerTmp);
                    return true;
                }
            }
        }
		
		return false;
    }

    /// <summary>
    /// 移除用户已经注册的listener所有事件
    /// </summary>
    public void RemoveAllEventListeners(object listener)
    {
        // Matching entries are removed from every type, but the types stay registered.
        foreach (string eventType in _eventListeners.Keys)
        {
            List<EventListener> listeners = _eventListeners[eventType];
            lock(listeners) {
                EventListener listenerTmp = null;
                for (int i = 0; i < listeners.Count; ++i)
                {
                    listenerTmp = listeners[i];
                    if (listenerTmp.listener == listener)
                    {
                        listeners.Remove(listenerTmp);
                    }
                }
            }
        }
    }

    public void DispatchEvent(string eventType, object data = null)
    {
        if (!CheckIsHaveEvent(eventType)) 
        {
            return;
        }

		// 问题:  TCP同时来两个相同的消息会上来就调两个Update, 那么列表会有（MesageId）同样的两个，先加入列表
		DispatchEventInfo info = new DispatchEventInfo (eventType, data);
		// Delivery happens in a later pass of Update, never inside this call.
		lock (_eventDisInfo) {
			_eventDisInfo.Add(info);
		}
    }
    
    /// <summary>
    /// 检查是否有eventType对应的事件
    /// </summary>
    /// <returns><c>true</c>, if is have event was checked, <c>false</c> otherwise.</returns>
    bool CheckIsHaveEvent(string eventType)
    {
        if (_eventListeners.ContainsKey(eventType))
        {
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// 记录eventType事件
    /// </summary>
    bool RecordEvent(string eventType)
    {
        if (!CheckIsHaveEvent(eventType))
        {
			// From now on DispatchEvent queues events of this type, even if no listener remains.
			_eventListeners.Add(eventType, new List<EventListener>());
        }
        
        return true;
    }
    
    /// <summary>
    /// 移除eventType事件
    /// </summary>
    bool RemoveEvent(string eventType)
    {
        if (!CheckIsHaveEvent(eventType))
        {
            return false;
        }
        
        _eventListeners.Remove(eventType);
        return true;
    }

    /// <summary>
    /// A missing type is registered here as a side effect; matching is by listener reference, not
    /// by function.
    /// </summary>
    bool CheckForListener(string eventType, object listener)
    {
        if (!CheckIsHaveEvent(eventType))
        {
            RecordEvent(eventType);
        }
        
        List<EventListener> listeners = _eventListeners[eventType];
        EventListener listenerTmp = null;
        for (int i = 0; i < listeners.Count; ++i)
        {
            listenerTmp = listeners[i];
            if (listenerTmp.listener == listener)
            {
                return true;
            }
        }
        
        return false;
    }
    
    bool RecordListener(string eventType, object listener, EventCenterFunction function)
    {
        if (!CheckForListener(eventType, listener))
        {
            List<EventListener> listeners = _eventListeners[eventType];
            EventListener listenerTmp = new EventListener();
            listenerTmp.listener = listener;
            listenerTmp.function = function;
            listeners.Add(listenerTmp);
            
            return true;
        }
        
        return false;
    }
}

/// <summary>
/// Pairs the listener object, used only as the identity for duplicates and removal, with the
/// callback that is invoked.
/// </summary>
internal class EventListener
{
	private string _name;	// 名字
	private object _listener;	// 监听的实例
    private EventCenterFunction _function;	// 方法

	public EventListener()
	{

	}

    public object listener
    {
        set
        {
            _listener = value;
        }
        get
        {
            return _listener;
        }
    }


    public EventCenterFunction function
	{
        set
        {
            _function = value;
        }
        get
        {
            return _function;
        }
	}
}

public class EventInfo
{
	private string _eventType;
	private object _data;

	public EventInfo( string type, object data)
	{
		_eventType = type;
		_data = data;
	}

	public string eventType
	{
		set
		{
			_eventType = value;
		}
		get
		{
			return _eventType;
		}
	}

	public object data
	{
		set
		{
			_data = value;
		}
		get
		{
			return _data;
		}
	}

}

/// <summary>
/// MessageMgr dispatches SUCCESS with the connected socket as data and FAIL with the exception
/// message.
/// </summary>
public class GameEventType
{
    public const string SERVER_CONNECT_SUCCESS = "SERVER_SUCCESS";
    public const string SERVER_CONNECT_FAIL = "SERVER_FAIL";
    public const string SERVER_CONNECT_OVER = "SERVER_OVER";
}
