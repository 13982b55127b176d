/*
 * Holds one static string, empty at first, that any caller can read or replace.
 */
using UnityEngine;

public class HomeSceneData_V3 {

	public static string			text = string.Empty;
}
