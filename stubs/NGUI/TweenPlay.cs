// Stand-in for the game's NGUI add-on TweenPlay: plays every tween on its object together, in its style, and runs
// onFinished and OnEnd once they have all ended.
using System.Collections.Generic;
using UnityEngine;

public class TweenPlay : MonoBehaviour
{
    public List<UITweener> mTweens = new List<UITweener>();
    public UITweener.Style style;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();

    int running;

    void Awake() { Collect(); }

    void Collect()
    {
        mTweens.Clear();
        foreach (UITweener tween in GetComponentsInChildren<UITweener>(true)) if (tween.gameObject == gameObject) mTweens.Add(tween);
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        Collect();
        running = mTweens.Count;
        foreach (UITweener tween in mTweens)
        {
            tween.style = style;
            EventDelegate.Add(tween.onFinished, OneEnded, true);
            tween.Play(forward);
        }
    }

    void OneEnded()
    {
        if (--running != 0) return;
        EventDelegate.Execute(onFinished);
        EventDelegate.Execute(OnEnd);
    }

    public void Pause() { foreach (UITweener tween in mTweens) tween.enabled = false; }

    public void Resume() { foreach (UITweener tween in mTweens) tween.enabled = true; }

    public void ResetToBeginning() { foreach (UITweener tween in mTweens) tween.ResetToBeginning(); }
}
