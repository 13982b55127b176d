/*
 * Shared success/error state and callback delegate types for reporting completion or delivering a
 * typed value.
 */
using UnityEngine;

public class NetworkCommon {
	public enum STATE
	{
		ERROR	= 0,
		SUCCESS	= 1,
	}

	public delegate void EndCallback( STATE state );

	public delegate void SetCallback<T>( T val );
}
