/*
 * Holds the one name-to-delegate table shared by the Messenger classes, plus the checks they call
 * around it: before adding a listener, before and after removing one, and before a broadcast. Each
 * name maps to a single delegate, so every listener for a name must have the same delegate type. A
 * mismatch raises ListenerException, and a missing required listener raises BroadcastException.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>Messenger各个版本共用的事件表和检查</summary>
public static class MessengerInternal {
	/// <summary>所有消息共用的代理表；新场景开始时清空</summary>
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static readonly Messenger.MsgMode DEFAULT_MODE = Messenger.MsgMode.DONT_REQUIRE_LISTENER;

	/// <summary>新消息先放一个空项；已有其他参数类型的监听时抛出异常</summary>
	public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded) {
		if (!eventTable.ContainsKey(eventType)) {
			// A null entry is a placeholder for a new name. It passes the type check below, so the
			// first listener added sets the type.
			eventTable.Add(eventType, null);
		}
		Delegate d = eventTable[eventType];
		// For example, adding a Callback<string> to a name that holds a Callback<string, int>
		// throws.
		if (d != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
		}
	}

	/// <summary>消息不存在或参数类型不同时抛出异常</summary>
	public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) {
			throw new ListenerException(string.Format("Attempting to remove listener for type {0} but Messenger doesn't know about this event type.", eventType));
		}
		// A null entry means no listeners remain, so a removal throws in that case too.
		if (d == null || d.GetType() != listenerBeingRemoved.GetType()) {
			throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Listener being removed has type {1}", eventType, listenerBeingRemoved.GetType().Name));
		}
	}

	/// <summary>没有监听者的消息从表中去掉</summary>
	public static void OnListenerRemoved(string eventType) {
		// Indexing throws when the name is absent, so this expects a name that OnListenerRemoving
		// has already checked.
		if (eventTable[eventType] == null) {
			eventTable.Remove(eventType);
		}
	}

	/// <summary>REQUIRE_LISTENER模式下没有监听者时抛出异常</summary>
	public static void OnBroadcasting(string eventType, Messenger.MsgMode mode) {
		// Only REQUIRE_LISTENER checks for a listener; under DONT_REQUIRE_LISTENER, which
		// DEFAULT_MODE holds, an unknown name passes.
		if (mode == Messenger.MsgMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType)) {
			throw new BroadcastException(string.Format("Broadcasting message {0} but no listener found.", eventType));
		}
	}

	public static BroadcastException CreateBroadcastSignatureException(string eventType) {
		return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}
}

public class BroadcastException : Exception {
	public BroadcastException(string msg) : base(msg) { }
}

public class ListenerException : Exception {
	public ListenerException(string msg) : base(msg) { }
}
