/*
 * Wraps a Comparison delegate as an IComparer, so it can be passed to methods that need a
 * comparer, such as List.BinarySearch.
 */
using System;
using System.Collections.Generic;

namespace ZenleVo
{
	/// <summary>
	/// 比較関数からList.BinarySearch用の比較器を作る
	/// </summary>
	public class BinarySearcher<T> : IComparer<T>
	{
		Comparison<T> m_comparison;

		public BinarySearcher(Comparison<T> comparison) {
			m_comparison = comparison;
		}

		public int Compare(T x, T y) {
			return m_comparison(x, y);
		}
	}
}
