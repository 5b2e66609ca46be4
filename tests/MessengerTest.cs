/*
 * Two listeners added to one name both run, in the order they were added, with the broadcast's
 * arguments; the listener on another name does not run.
 */
using Xunit;

public class MessengerTest {
	[Fact]
	public void everyListenerOfANameHearsItsBroadcastWithTheArguments() {
		string heard = "";
		Messenger.AddListener<float, bool>("messengerTest", (f, b) => heard += "a" + f + b);
		Messenger.AddListener<float, bool>("messengerTest", (f, b) => heard += "b" + f + b);
		Messenger.AddListener<float, bool>("messengerTestOther", (f, b) => heard += "other");
		Messenger.Broadcast("messengerTest", 2.5f, true);
		Assert.Equal("a2.5Trueb2.5True", heard);
	}
}
