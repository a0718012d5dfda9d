/*
 * Two function modes with implicit values: NORMAL 0, TW_CHECK 1.
 */
using UnityEngine;

public enum FUNCTION_MODE
{
	NORMAL,
	TW_CHECK
}
