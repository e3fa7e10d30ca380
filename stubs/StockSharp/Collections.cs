// Stand-in for the Ecng.Collections members that the project calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Ecng.Collections
{
	public class SynchronizedDictionary<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
	{
	}

	public static class CollectionHelper
	{
		public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			dictionary.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// This stub returns nothing, while Ecng's SafeAdd returns the value found or added.
		/// </summary>
		public static void SafeAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> handler)
		{
			if (!dictionary.ContainsKey(key))
				dictionary.Add(key, handler(key));
		}
	}
}
