/*
 * Two-argument side of the same shared table; GameController's "PopMsg" broadcast with a string
 * and an int goes through here. A key used with other parameter types fails when cast or
 * broadcast.
 */
using System.Collections.Generic;

/// <summary>用作广播事件的通用实现 两个两个参数 </summary>
//T: 表示第一个参数类型/// U: 表示第二个参数类型
public static class Messenger<T, U> {
	/// <summary>消息G代理映射实例</summary>
	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	/// <summary>添加监听函数</summary>
	public static void AddListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// The key must already exist, and an entry of another delegate type makes this cast throw.
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
	}

	/// <summary>移除监听函数</summary>
	public static void RemoveListener(string eventType, Callback<T, U> handler){
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// Removing the last handler leaves null stored under the key.
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	/// <summary>广播 带2个参数的事件</summary>
	public static void Broadcast(string eventType, T arg1, U arg2) {
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}

	/// <summary>用两个参数广播事件eventType </summary>
    //param‘s eventType: 广播事件的类型
    //param‘s arg1: 广播事件的第一个参数
    //param‘s arg2: 广播事件的第二个参数
    //param's mode: 广播模式：=REQUIRE_LISTENER: 如果没有听函数注册会抛出异常; = DONT_REQUIRE_LISTENER: 没有监听也不会抛出异常
	public static void Broadcast(string eventType, T arg1, U arg2, Messenger.MsgMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate d;
		// No entry for the name means no call and no exception here.
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T, U> callback = d as Callback<T, U>;
			if (callback != null)
			{
				// Every listener receives the same two arguments, in the order they were added.
				callback(arg1, arg2);
			}else{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
