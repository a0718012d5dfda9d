/*
 * Static helpers over a legacy Animation, indexing clips by enumeration order. SetAnimation
 * replaces the clip at tarIndex by removing it and every later clip, adding srcClip, then
 * re-adding the later clips so their order stays.
 */
using UnityEngine;

public class NgAnimation
{
	//设置gtAnimation为index
	public static AnimationClip SetAnimation(Animation tarAnimation, int tarIndex, AnimationClip srcClip)
	{
		int i=0;
		// Sized for the clips after tarIndex; with 5 clips and tarIndex 1, it holds 3.
		AnimationClip[] animationClipList = new AnimationClip[tarAnimation.GetClipCount()-tarIndex-1];
		foreach (AnimationState anim in tarAnimation )
		{ 
			if (tarIndex == i)
			{
				tarAnimation.RemoveClip(anim.clip);
			}
			if (tarIndex < i )
			{
				animationClipList[i-tarIndex-1] = anim.clip;
				tarAnimation.RemoveClip(anim.clip);
			}
			i++;
		}
		tarAnimation.AddClip(srcClip,srcClip.name);
		for (int j=0;j<animationClipList.Length;j++)
		{
			tarAnimation.AddClip(animationClipList[j],animationClipList[j].name);
		}
		return srcClip;
	}
	
	//获取动画
	public static AnimationState GetAnimationByIndex(Animation anim, int nIndex )
	{
		int i=0;
		foreach (AnimationState item in anim )
		{
			if (i == nIndex )
			{
				return item;
			}
			i++;
		}
		// Reached when nIndex is negative or not below the clip count.
		return null;
	}
}
