// Stand-in for the Messenger plug-in (the Unity wiki's C# messenger): global named events with up to three typed arguments.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

internal class MessengerTable<D> where D : Delegate
{
	readonly Dictionary<string, List<D>> _table = new Dictionary<string, List<D>>();

	public MessengerTable()
	{
		EngineHost.OnReset += _table.Clear;
	}

	public void Add(string name, D handler)
	{
		if (name == null || handler == null) return;
		List<D> list;
		if (!_table.TryGetValue(name, out list)) _table[name] = list = new List<D>();
		list.Add(handler);
	}

	public void Remove(string name, D handler)
	{
		List<D> list;
		if (name != null && handler != null && _table.TryGetValue(name, out list)) list.Remove(handler);
	}

	// Calls a snapshot, so listeners may add or remove listeners meanwhile; a throwing listener is logged and the rest still run.
	public void Invoke(string name, Action<D> call)
	{
		List<D> list;
		if (name == null || !_table.TryGetValue(name, out list) || list.Count == 0) return;
		foreach (D handler in list.ToArray())
		{
			// The wiki messenger has no such catch: there a throwing listener stops the rest and
			// the exception reaches the caller.
			try { call(handler); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}

public static class Messenger
{
	/// <summary>
	/// Each argument signature has its own table, so listeners added with one signature never hear
	/// a post with another; the wiki messenger keeps one shared table and throws on such a
	/// mismatch.
	/// </summary>
	static readonly MessengerTable<Callback> _table;
	static Messenger() { _table = new MessengerTable<Callback>(); }
	public static void AddListener(string eventType, Callback handler) { _table.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback handler) { _table.Remove(eventType, handler); }
	public static void Invoke(string eventType) { _table.Invoke(eventType, h => h()); }
}

public static class Messenger<T>
{
	static readonly MessengerTable<Callback<T>> _table;
	static Messenger() { _table = new MessengerTable<Callback<T>>(); }
	public static void AddListener(string eventType, Callback<T> handler) { _table.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback<T> handler) { _table.Remove(eventType, handler); }
	public static void Invoke(string eventType, T arg1) { _table.Invoke(eventType, h => h(arg1)); }
}

public static class Messenger<T, U>
{
	static readonly MessengerTable<Callback<T, U>> _table;
	static Messenger() { _table = new MessengerTable<Callback<T, U>>(); }
	public static void AddListener(string eventType, Callback<T, U> handler) { _table.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback<T, U> handler) { _table.Remove(eventType, handler); }
	public static void Invoke(string eventType, T arg1, U arg2) { _table.Invoke(eventType, h => h(arg1, arg2)); }
}

public static class Messenger<T, U, V>
{
	static readonly MessengerTable<Callback<T, U, V>> _table;
	static Messenger() { _table = new MessengerTable<Callback<T, U, V>>(); }
	public static void AddListener(string eventType, Callback<T, U, V> handler) { _table.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback<T, U, V> handler) { _table.Remove(eventType, handler); }
	public static void Invoke(string eventType, T arg1, U arg2, V arg3) { _table.Invoke(eventType, h => h(arg1, arg2, arg3)); }
}
