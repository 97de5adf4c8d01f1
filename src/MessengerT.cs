/*
 * One-argument side of the hub. It shares its table with the other Messenger variants, so
 * "switchWeapon" registered here with int must also be broadcast through Messenger<int>.
 */
using System.Collections.Generic;

/// <summary>用作广播事件的通用实现 T代表消息类型</summary>
public static class Messenger<T> {
	/// <summary>消息G代理映射实例</summary>
	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	/// <summary>添加监听函数</summary>
	public static void AddListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// An explicit cast of a non-null delegate of another type throws InvalidCastException, so
		// one event name cannot mix arities.
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}

	/// <summary>移除监听函数</summary>
	public static void RemoveListener(string eventType, Callback<T> handler){
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	/// <summary>广播事件 有一个参数情况</summary>
	public static void Broadcast(string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	/// <summary>广播事件 有一个参数情况 带广播类型</summary>
    //param‘s eventType: 广播事件的类型
    //param‘s arg1: 广播事件的参数
    //param's mode: 广播模式：=REQUIRE_LISTENER: 如果没有听函数注册会抛出异常; = DONT_REQUIRE_LISTENER: 没有监听也不会抛出异常
	public static void Broadcast(string eventType, T arg1, Messenger.MsgMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate d;
		// An unknown event name returns quietly; only a stored delegate of another type throws.
		if (eventTable.TryGetValue(eventType, out d))
		{//获取事件对应的监听器
			Callback<T> callback = d as Callback<T>;
			if (callback != null)
			{//调用监听的每个函数
				// A combined delegate calls its handlers in the order they were added; an
				// exception stops the rest.
				callback(arg1);
			}else{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
