/*
 * Keeps one combined delegate per event name: each AddListener chains its handler onto the one
 * already stored, and Broadcast casts that delegate to the Callback type of its own arguments and
 * invokes it, so handlers run in the order they were added. Broadcasting a name that has no
 * listeners does nothing.
 */
using System;
using System.Collections.Generic;

//消息中心: every listener of a name hears each broadcast of that name
static public class Messenger {
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	static void addListener(string eventType, Delegate handler) {
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// Combining with a null d (the first listener) gives the handler alone; combining handlers
		// of different Callback types throws ArgumentException, and a Broadcast of the wrong shape
		// throws InvalidCastException.
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	static public void AddListener(string eventType, Callback handler) {
		addListener(eventType, handler);
	}

	static public void AddListener<T>(string eventType, Callback<T> handler) {
		addListener(eventType, handler);
	}

	static public void AddListener<T, U>(string eventType, Callback<T, U> handler) {
		addListener(eventType, handler);
	}

	static public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) {
		addListener(eventType, handler);
	}

	static public void Broadcast(string eventType) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			((Callback)d)();
		}
	}

	static public void Broadcast<T>(string eventType, T arg1) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			((Callback<T>)d)(arg1);
		}
	}

	static public void Broadcast<T, U>(string eventType, T arg1, U arg2) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			((Callback<T, U>)d)(arg1, arg2);
		}
	}

	static public void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			((Callback<T, U, V>)d)(arg1, arg2, arg3);
		}
	}
}
