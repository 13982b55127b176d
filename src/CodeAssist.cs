/*
 * Generic helper whose only action is calling GetType on its argument.
 */
using UnityEngine;

public static class CodeAssist {
	public static void unused<T>(T v) {
		v.GetType();
	}
}
