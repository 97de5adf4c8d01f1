/*
 * Three-argument side of the shared table. Adding and removing combine or split delegates stored
 * under the event name, and broadcasting calls them with three values. An event name stays tied to
 * the parameter types of its first listener.
 */
using System.Collections.Generic;

/// <summary>广播事件的通用实现 带三个参数实现</summary>
//T: 表示第一个参数类型/U: 表示第二个参数类型/V: 表示第三个参数类型
public static class Messenger<T, U, V> {
	/// <summary>消息G代理映射实例</summary>
	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
	/// <summary>添加监听函数</summary>
	public static void AddListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// The indexer needs the key present, and the cast fails on a delegate with other
		// parameters.
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
	}

	/// <summary>移除监听函数</summary>
	public static void RemoveListener(string eventType, Callback<T, U, V> handler){
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// The entry may become null once its last handler is removed.
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	/// <summary>利用三个参数广播事件</summary>
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3) {
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}

	/// <summary>用三个参数广播事件eventType</summary>
    //param‘s eventType: 广播事件的类型
    //param‘s arg1: 广播事件的第一个参数
    //param‘s arg2: 广播事件的第二个参数
    //param‘s arg3: 广播事件的第三个参数
    //param's mode: 广播模式：=REQUIRE_LISTENER: 如果没有听函数注册会抛出异常; = DONT_REQUIRE_LISTENER: 没有监听也不会抛出异常
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, Messenger.MsgMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		System.Delegate d;
		// Names never registered are skipped without a call.
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T, U, V> callback = d as Callback<T, U, V>;
			if (callback != null)
			{
				// Each listener is called in order with arg1, arg2 and arg3; an exception in one
				// skips the rest.
				callback(arg1, arg2, arg3);
			}else{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
