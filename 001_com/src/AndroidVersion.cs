/*
 * Exposes the Android build version as a compile-time string constant.
 */
using UnityEngine;

public static class AndroidVersion
{
	public const string VERSION = "v1.3.3";
}
