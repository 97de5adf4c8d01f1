/*
 * Parameterless side of a string-keyed event hub. Every Messenger variant shares the dictionary
 * MessengerInternal.eventTable, and each key holds one combined delegate of all listeners. Each
 * operation first calls a MessengerInternal hook and then changes or invokes the stored delegate.
 */
using System.Collections.Generic;

/// <summary>用作广播事件的实现</summary>
public static class Messenger {
	/// <summary>广播事件的类型</summary>
	public enum MsgMode{
		/// <summary>没有监听者也不会抛出异常</summary>
		DONT_REQUIRE_LISTENER,
		/// <summary>没有监听者时抛出异常</summary>
		REQUIRE_LISTENER,
	}

	/// <summary>消息G代理映射实例</summary>
	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;

	/// <summary>添加监听函数</summary>
	public static void AddListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);//代理事件的映射操作
		// The Dictionary indexer throws if the key is missing, so the entry must exist by now.
		// Casting a null entry gives null, and null plus handler is just handler.
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
	}

	/// <summary>移除监听函数</summary>
	public static void RemoveListener(string eventType, Callback handler){
		MessengerInternal.OnListenerRemoving(eventType, handler);//代理事件移除映射操作
		// Delegate subtraction removes the last matching handler; removing the only one leaves
		// null in the entry.
		eventTable[eventType] = (Callback)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);//看有没有空代理事件
	}
	
	/// <summary>出发事件</summary>
	public static void Broadcast(string eventType) {
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	/// <summary>用无参数广播事件eventType</summary>
    //param‘s eventType: 广播事件的类型
    //param's mode: 广播模式：=REQUIRE_LISTENER: 如果没有听函数注册会抛出异常; = DONT_REQUIRE_LISTENER: 没有监听也不会抛出异常
	public static void Broadcast(string eventType, MsgMode mode){
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate d;
		// A missing key calls nothing. In this method, mode is used only by the OnBroadcasting
		// call.
		if (eventTable.TryGetValue(eventType, out d))
		{//获取事件对应的监听器
			// An entry stored by another variant, such as Messenger<int>, is not a Callback and
			// leads to the exception.
			Callback callback = d as Callback;
			if (callback != null)
			{//调用监听的每个函数
				callback();
			}else{//广播事件格式不匹配
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
