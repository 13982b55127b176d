/*
 * General-purpose static helpers, mostly extension methods on List<T>, arrays, dictionaries and
 * IComparable values. They cover sorted insertion and merging, reflection-based field comparison,
 * clamping, min/max selection, lock-step iteration over parallel lists, list and array
 * construction, counting, dictionary building and filtered appending. Several helpers build on one
 * another: the two- and three-argument Min overloads bound the parallel ForEach loops and
 * TryGetRange, and the selector-based Max/Min fold with the two-argument overloads. Methods that
 * remove items collect survivors into a temporary list, then clear and refill the original, so the
 * caller's list reference stays the same.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Object = UnityEngine.Object;

namespace ZenleVo
{

	public static class PsUtility
	{
		/// <summary>
		/// 度をラジアンにする
		/// </summary>
		public static float ToRadian(float deg) {
			return IRes.Math.Common.GET_RADIAN(deg);
		}

		[Obsolete]
		public static IEnumerable<int> FromTo (int from, int to)
		{
			// Both ends are inclusive and direction follows the arguments: FromTo(3,1) yields
			// 3,2,1, and FromTo(2,2) falls to the descending branch and yields just 2.
			if (from < to) {
				for (int i=from; i<=to; ++i) {
					yield return i;
				}
			} else {
				for (int i=from; i>=to; --i) {
					yield return i;
				}
			}
		}

		[Obsolete]
		public static IEnumerable<T> FromTo<T>(this IEnumerable<T> src, int from, int to)
		{
			// Takes to - from items starting at index from, so the item at to is excluded: for
			// [a,b,c,d], from 1 to 3 yields b,c. A negative span yields nothing.
			return src.Skip(from).Take(to - from);
		}

		[Obsolete]
		public static IEnumerable<T> Repeat<T>(Func<T> func, int count)
		{
			for (int i=0; i<count; ++i) {
				yield return func();
			}
		}

		public static void PrintStackTrace(this Exception e)
		{
		}

		public static bool IsSame<T>(T obj1, T obj2) where T : class
		{
			// Covers same reference and both null; only one null can reach the next check.
			if (obj1 == obj2) {
				return true;
			}

			if (obj1 == null || obj2 == null) {
				return false;
			}

			// Reads the public fields of the type argument T, not of the runtime type, so fields
			// added by a subclass are skipped and properties are never compared. Field values are
			// compared with Equals, so reference-type fields need value equality to match.
			foreach (var fld in typeof(T).GetFields()) {
				var val1 = fld.GetValue(obj1);
				var val2 = fld.GetValue(obj2);

				if (val1 != null) {
					if (!val1.Equals(val2)) {
						return false;
					}
				} else {
					if (val2 != null) {
						return false;
					}
				}
			}

			return true;
		}
			
		/// <summary>
		/// The list must already be sorted by comp. Binary search over the half-open range [b,e)
		/// finds where item belongs, and the list is changed in place and returned.
		/// </summary>
		public static List<T> InsertSort<T>(this List<T> src, T item, Comparison<T> comp)
		{
			if (src.Count == 0) {
				src.Add(item);
				return src;
			}

			int mid = 0;
			int b = 0;
			int e = src.Count;

			while (e > b) {
				mid = b + (e - b) / 2;
				var delta = comp(src[mid], item);
				// An equal element ends the search early; mid then points at it. Otherwise mid
				// ends where b and e meet.
				if (delta == 0) {
					break;
				} else if (delta > 0) {
					e = mid;
				} else {
					b = mid = mid + 1;
				}
			}

			// Steps past the run of equal elements so the new item goes after them. Example:
			// inserting 3 into [1,3,3,5] probes index 2 (equal), skips to index 3 (5), and gives
			// [1,3,3,3,5].
			for (; mid < src.Count; ++mid) {
				if (comp(src[mid], item) != 0) {
					break;
				}
			}

			src.Insert(mid, item);

			return src;
		}

		[Obsolete]
		public static IEnumerable<T> Merge<T>(this IEnumerable<T> src1, IEnumerable<T> src, Func<T, T, int> comp)
		{
			var itr1 = src1.GetEnumerator();
			var itr2 = src.GetEnumerator();

			bool b1 = itr1.MoveNext();
			bool b2 = itr2.MoveNext();

			// When either input is empty, the other is streamed unchanged.
			if (b1 == false || b2 == false) {
				if (b1 == true) {
					do {
						yield return itr1.Current;
					} while (itr1.MoveNext());
				} else if (b2 == true) {
					do {
						yield return itr2.Current;
					} while (itr2.MoveNext());
				}

				yield break;
			}

			T v1 = itr1.Current;
			T v2 = itr2.Current;

			while (true) {
				// Yields the element that compares greater first, so inputs sorted descending
				// under comp merge into descending output. On a tie the element from src is
				// yielded first.
				if (comp(v1, v2) > 0) {
					yield return v1;
					// When one side runs out, the pending value from the other side is yielded
					// before the rest of that side is drained.
					if (itr1.MoveNext() == false) {
						yield return v2;
						while (itr2.MoveNext()) {
							yield return itr2.Current;
						}
						yield break;
					} else {
						v1 = itr1.Current;
					}
				} else {
					yield return v2;
					if (itr2.MoveNext() == false) {
						yield return v1;
						while (itr1.MoveNext()) {
							yield return itr1.Current;
						}
						yield break;
					} else {
						v2 = itr2.Current;
					}
				}
			}
		}

		public static string Format(this string format, params object[] obj)
		{
			return string.Format(format, obj);
		}

		public static T Clamp<T>(this T org, T min, T max) where T : IComparable
		{
			if (org.CompareTo(min) < 0) {
				return min;
			}

			if (org.CompareTo(max) > 0) {
				return max;
			}

			return org;
		}

		/// <summary>
		/// With [Optional], an omitted def becomes default(T), for example 0 or null.
		/// </summary>
		public static T GetValueOrDefault<TKey,T>(this Dictionary<TKey,T> src, TKey key,[Optional]T def)
		{
			T value;
			if (src.TryGetValue(key, out value)) {
				return value;
			}

			return def;
		}

		public static void RemoveAll<T>(this List<T> list, Predicate<T> predicate, Action<T> removeAct)
		{
			var tmp = new List<T>();

			int count = list.Count;
			// removeAct runs for each matching item in list order while the list is still intact.
			// The list is rebuilt only after the loop, keeping the survivors' relative order.
			for (int i=0; i<count; ++i) {
				var item = list[i];
				if (predicate(item)) {
					removeAct(item);
				} else {
					tmp.Add(item);
				}
			}

			list.Clear();
			list.AddRange(tmp);
		}

		public static T Max<T>(T a, T b) where T : IComparable
		{
			// On ties the first argument wins, here and in every fixed-arity Min/Max overload.
			return a.CompareTo(b) >= 0 ? a:b;
		}
		public static T Max<T>(T a, T b, T c) where T : IComparable
		{
			var ab = a.CompareTo(b) >= 0 ? a:b;
			return ab.CompareTo(c) >= 0 ? ab:c;
		}

		public static T Max<T>(T a, T b, T c, T d) where T : IComparable
		{
			var ab = a.CompareTo(b) >= 0 ? a:b;
			var cd = c.CompareTo(d) >= 0 ? c:d;
			return ab.CompareTo(cd) >= 0 ? ab:cd;
		}

		public static T Min<T>(T a, T b) where T : IComparable
		{
			return a.CompareTo(b) <= 0 ? a:b;
		}
		public static T Min<T>(T a, T b, T c) where T : IComparable
		{
			var ab = a.CompareTo(b) <= 0 ? a:b;
			return ab.CompareTo(c) <= 0 ? ab:c;
		}

		public static T Min<T>(T a, T b, T c, T d) where T : IComparable
		{
			var ab = a.CompareTo(b) <= 0 ? a:b;
			var cd = c.CompareTo(d) <= 0 ? c:d;
			return ab.CompareTo(cd) <= 0 ? ab:cd;
		}

		public static T Max<T>(params T[] num) where T : IComparable
		{
			// An empty array makes num[0] throw. The strict comparison keeps the earliest of equal
			// maxima.
			T max = num[0];
			int len = num.Length;

			for (int i=1; i<len; ++i) {
				var val = num[i];
				if (max.CompareTo(val) < 0) {
					max = val;
				}
			}
			return max;
		}

		public static T Min<T>(params T[] num) where T : IComparable
		{
			T min = num[0];
			int len = num.Length;

			for (int i=1; i<len; ++i) {
				var val = num[i];
				if (min.CompareTo(val) > 0) {
					min = val;
				}
			}
			return min;
		}

		//同じ長さのリスト同士の処理を簡略化
		public static void ForEach<T1,T2>(List<T1> src1, List<T2> src2, Action<T1,T2,int> act)
		{
			// Iterates only up to the shortest list's length; extra items in longer lists are
			// ignored.
			int count = Min(src1.Count, src2.Count);
			for (int i=0; i<count; ++i) {
				act(src1[i], src2[i],i);
			}
		}

		public static void ForEach<T1,T2>(List<T1> src1, List<T2> src2, Action<T1,T2> act)
		{
			int count = Min(src1.Count, src2.Count);
			for (int i=0; i<count; ++i) {
				act(src1[i], src2[i]);
			}
		}

		public static void ForEach<T1,T2,T3>(List<T1> src1, List<T2> src2, List<T3> src3, Action<T1,T2,T3> act)
		{
			int count = Min(src1.Count, src2.Count, src3.Count);
			for (int i=0; i<count; ++i) {
				act(src1[i], src2[i],src3[i]);
			}
		}

		public static void ForEach<T1>(this List<T1> src, Action<T1,int> act)
		{
			int count = src.Count;
			for (int i=0; i<count; ++i) {
				act(src[i], i);
			}
		}

		public static void ForEach<T1>(this T1[] src, Action<T1,int> act)
		{
			var count = src.Length;
			for (int i=0; i<count; ++i) {
				act(src[i], i);
			}
		}

		public static List<T> MakeList<T>(int count) where T : new()
		{
			var ret = new List<T>();
			for (int i=0; i<count; ++i) {
				// Each slot gets its own new instance.
				ret.Add(new T());
			}

			return ret;
		}


		public static List<T> MakeList<T>(int count, Func<int,T> maker)
		{
			var ret = new List<T>();
			for (int i=0; i<count; ++i) {
				ret.Add( maker(i) );
			}

			return ret;
		}

		public static T[] MakeArray<T>(int count) where T : new()
		{
			var ret = new T[count];

			for (int i=0; i<count; ++i) {
				ret[i] = new T();
			}

			return ret;
		}

		public static T[] MakeArray<T>(int count, Func<int,T> maker)
		{
			var ret = new T[count];

			for (int i=0; i<count; ++i) {
				ret[i] = maker(i);
			}

			return ret;
		}

		public static List<T> MakeEmptyList<T>(T sample)
		{
			var type = sample.GetType();

			return new List<T>();
		}

		public static int Count<T>(this List<T> src, Predicate<T> predicate, int first=0, int max = int.MaxValue)
		{
			int count = 0;
			// first is an inclusive start index and max an inclusive end index. Example: first=1,
			// max=3 counts matches at indices 1, 2 and 3. Items past max are still visited but
			// never counted, and a negative first throws.
			for (int i=first; i<src.Count; ++i) {
				var item = src[i];
				if (i <= max && predicate(item)) {
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// predicateを満たす要素の添字を順に返す.
		/// </summary>
		public static List<int> MatchIndices<T>(this List<T> src, Predicate<T> predicate)
		{
			List<int> indices = new List<int>();
			for (int i=0; i<src.Count; ++i) {
				if (predicate(src[i])) {
					indices.Add(i);
				}
			}
			return indices;
		}

		public static int Count<T>(this T[] src, Predicate<T> predicate, int first=0, int max = int.MaxValue)
		{
			int count = 0;
			for (int i=first; i<src.Length; ++i) {
				var item = src[i];
				if (i <= max && predicate(item)) {
					count++;
				}
			}
			return count;
		}

		public static Dictionary<TKey,TValue> ToDictionary<TKey,TSrc,TValue>(this List<TSrc> src, Func<TSrc,TKey> keySelector, Func<TSrc,TValue> valueSelector)
		{
			var ret = new Dictionary<TKey, TValue>();

			foreach (var itm in src) {
				// Dictionary.Add throws ArgumentException when two items map to the same key.
				ret.Add( keySelector(itm), valueSelector(itm));
			}

			return ret;
		}

		public static Dictionary<TKey,TValue> ToDictionary<TKey,TSrc,TValue>(this List<TSrc> src, Func<TSrc,int,TKey> keySelector, Func<TSrc,int,TValue> valueSelector)
		{
			var ret = new Dictionary<TKey, TValue>();

			int count = src.Count;
			for (int i=0; i<count; ++i) {
				var itm = src[i];
				// Same as above, but both selectors also receive the item's list index.
				ret.Add( keySelector(itm, i), valueSelector(itm, i));
			}

			return ret;
		}

		public static Dictionary<TKey,TValue> ToDictionary<TKey,TSrc,TValue>(this TSrc[] src, Func<TSrc,TKey> keySelector, Func<TSrc,TValue> valueSelector)
		{
			var ret = new Dictionary<TKey, TValue>();

			foreach (var itm in src) {
				ret.Add( keySelector(itm), valueSelector(itm));
			}

			return ret;
		}


		public static List<T> TryGetRange<T>(this List<T> src, int index, int count)
		{
			var ret = new List<T>();
			// The end is clipped to the list length, so asking beyond it returns fewer items
			// instead of throwing. Example: a list of 5 items with index 3 and count 10 returns
			// items 3 and 4. An index at or past Count returns an empty list.
			var end = Min(src.Count, index + count);
			for (int i=index; i<end; ++i) {
				var item = src[i];
				ret.Add(item);
			}

			return ret;
		}

		public static void AddWhere<T>(this List<T> dest, List<T> src, Predicate<T> predicate)
		{
			int count = src.Count;
			for (int i=0; i<count; ++i) {
				var item = src[i];
				if (predicate(item)) {
					dest.Add(item);
				}
			}
		}

		public static void AddWhere<T>(this List<T> dest, T[] src, Predicate<T> predicate)
		{
			int count = src.Length;
			for (int i=0; i<count; ++i) {
				var item = src[i];
				if (predicate(item)) {
					dest.Add(item);
				}
			}
		}

		public static void AddWhere<T,T2>(this List<T> dest, List<T2> src, Predicate<T2> predicate, Func<T2,T> filter)
		{
			int count = src.Count;
			for (int i=0; i<count; ++i) {
				var item = src[i];
				if (predicate(item)) {
					// Only items passing predicate are projected through filter and appended.
					dest.Add(filter(item));
				}
			}
		}

		public static void AddWhere<T,T2>(this List<T> dest, T2[] src, Predicate<T2> predicate, Func<T2,T> filter)
		{
			int count = src.Length;
			for (int i=0; i<count; ++i) {
				var item = src[i];
				if (predicate(item)) {
					dest.Add(filter(item));
				}
			}
		}

		public static void AddRange<T, TIn>(this List<T> dest, List<TIn> src, Func<TIn,T> filter)
		{
			int count = src.Count;
			for (int i=0; i<count; ++i) {
				// Every item is projected; no filtering happens in the AddRange overloads.
				dest.Add(filter(src[i]));
			}
		}

		public static void AddRange<T, TIn>(this List<T> dest, TIn[] src, Func<TIn,T> filter)
		{
			int count = src.Length;
			for (int i=0; i<count; ++i) {
				dest.Add(filter(src[i]));
			}
		}

		[Obsolete]
		public static bool Any<T>(T value, params T[] others)
		{
			foreach (var item in others) {
				// A null entry in others makes this Equals call throw.
				if (item.Equals(value)) {
					return true;
				}
			}

			return false;
		}

		public static void Distinct<T>(this List<T> list)
		{
			var tmp = new List<T>();

			int count = list.Count;
			for (int i=0; i<count; ++i) {
				var item = list[i];
				// Keeps the first occurrence of each value in original order, using a linear
				// search per item. If a null has already been kept, the next Exists call throws
				// when it calls Equals on it.
				if ( false == tmp.Exists(v => v.Equals(item)) ) {
					tmp.Add(item);
				}
			}

			list.Clear();
			list.AddRange(tmp);
		}

		public static T2 Max<T,T2>(this List<T> src, Func<T, T2> selector) where T2 : IComparable
		{
			if (src.Count == 0) {
				// An empty source returns default(T2), for example 0 for int, which a caller
				// cannot tell apart from a real result of 0.
				return default(T2);
			}

			var ret = selector(src[0]);

			for (int i=1; i<src.Count; ++i) {
				// Folds with the two-argument Max, so among equal results the earliest element's
				// value is kept.
				ret = Max(ret, selector(src[i]));
			}

			return ret;
		}

		public static T2 Max<T,T2>(this T[] src, Func<T, T2> selector) where T2 : IComparable
		{
			if (src.Length == 0) {
				return default(T2);
			}

			var ret = selector(src[0]);

			for (int i=1; i<src.Length; ++i) {
				ret = Max(ret, selector(src[i]));
			}

			return ret;
		}

		public static T2 Min<T,T2>(this List<T> src, Func<T, T2> selector) where T2 : IComparable
		{
			if (src.Count == 0) {
				// As with Max, an empty source gives default(T2), not an exception.
				return default(T2);
			}

			var ret = selector(src[0]);

			for (int i=1; i<src.Count; ++i) {
				ret = Min(ret, selector(src[i]));
			}

			return ret;
		}

		public static T2 Min<T,T2>(this T[] src, Func<T, T2> selector) where T2 : IComparable
		{
			if (src.Length == 0) {
				return default(T2);
			}

			var ret = selector(src[0]);

			for (int i=1; i<src.Length; ++i) {
				ret = Min(ret, selector(src[i]));
			}

			return ret;
		}

	}
}
