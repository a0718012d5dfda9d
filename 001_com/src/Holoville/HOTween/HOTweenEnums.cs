/*
 * HOTween option enums: an Axis bit-flag set, callback kinds, loop, path, tween and update types,
 * and warning levels. Axis flags are powers of two from X 2 to W 16, so axes combine with bitwise
 * OR while None is 0.
 */
using System;

namespace Holoville.HOTween
{
	[Flags]
	public enum Axis
	{
		None = 0,
		X = 2,
		Y = 4,
		Z = 8,
		W = 16
	}

	public enum CallbackType
	{
		OnStart,
		OnUpdate,
		OnStepComplete,
		OnComplete,
		OnPause,
		OnPlay,
		OnRewinded,
		OnPluginOverwritten
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		YoyoInverse,
		Incremental
	}

	public enum PathType
	{
		Linear,
		Curved
	}

	public enum TweenType
	{
		To,
		From
	}

	public enum UpdateType
	{
		Update,
		LateUpdate,
		FixedUpdate,
		TimeScaleIndependentUpdate
	}

	public enum WarningLevel
	{
		None,
		Important,
		Verbose
	}
}
