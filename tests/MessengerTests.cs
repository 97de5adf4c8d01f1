/*
 * Tests a string-keyed messenger whose listeners take zero to three typed arguments, all kept in
 * the static MessengerInternal.eventTable. Each test clears that table first. The first test
 * traces call order and removal. The second checks that a name already bound to one signature
 * rejects any other, and that unknown names throw only where a listener is required.
 */
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
	[Fact]
	public void ListenersRunInOrderUntilRemoved()
	{
		// The table is static and shared by every test, so leftover listeners would change the
		// order or the bound signature.
		MessengerInternal.eventTable.Clear();
		var calls = new List<string>();
		// These are stored in variables so that the same delegate instances reach RemoveListener.
		Callback first = () => calls.Add("first");
		Callback second = () => calls.Add("second");
		Messenger.AddListener("zero", first);
		Messenger.AddListener("zero", second);
		Messenger<int>.AddListener("one", a => calls.Add("one " + a));
		Messenger<int, string>.AddListener("two", (a, b) => calls.Add("two " + a + b));
		Messenger<int, string, bool>.AddListener("three", (a, b, c) => calls.Add("three " + a + b + c));

		Messenger.Broadcast("zero");
		Messenger<int>.Broadcast("one", 1);
		Messenger<int, string>.Broadcast("two", 2, "b");
		Messenger<int, string, bool>.Broadcast("three", 3, "b", true);
		Messenger.RemoveListener("zero", first);
		Messenger.Broadcast("zero");

		// Listeners of one name run in the order they were added; after first is removed, only
		// "second" runs; true formats as "True".
		Assert.Equal(new[] { "first", "second", "one 1", "two 2b", "three 3bTrue", "second" }, calls);
		Messenger.RemoveListener("zero", second);
		// Removing the last listener drops the key itself.
		Assert.False(MessengerInternal.eventTable.ContainsKey("zero"));
	}

	[Fact]
	public void OtherSignaturesAndMissingListenersThrow()
	{
		MessengerInternal.eventTable.Clear();
		Messenger<int>.AddListener("switchWeapon", a => { });

		Assert.Throws<ListenerException>(() => Messenger.AddListener("switchWeapon", () => { }));
		Assert.Throws<BroadcastException>(() => Messenger<string>.Broadcast("switchWeapon", "1"));
		Assert.Throws<ListenerException>(() => Messenger<string>.RemoveListener("switchWeapon", a => { }));
		Assert.Throws<ListenerException>(() => Messenger.RemoveListener("unknown", () => { }));
		// Without REQUIRE_LISTENER, the next line's broadcast to a name with no listeners passes
		// silently.
		Assert.Throws<BroadcastException>(() => Messenger.Broadcast("unknown", Messenger.MsgMode.REQUIRE_LISTENER));
		Messenger.Broadcast("unknown");
	}
}
