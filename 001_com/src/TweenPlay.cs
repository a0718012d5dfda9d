/*
 * Play hooks OneFinished onto every tweener it finds and sets running to their number. Each finish
 * lowers the count by one, and onFinished fires when it reaches zero. Pause and Resume use the
 * list from the last Play, while ResetToBeginning searches the children anew.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays every tweener on its object and the objects under it together, forward or back;
/// onFinished (also read as OnEnd) runs once the last of them is done.
/// </summary>
public class TweenPlay : MonoBehaviour, com.game.module.test.IPlay
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public UITweener.Style style;
    public List<UITweener> mTweens = new List<UITweener>();
    private int running;

    public List<EventDelegate> OnEnd
    {
        get { return this.onFinished; }
    }

    public void PlayForward()
    {
        this.Play(true);
    }

    public void PlayReverse()
    {
        this.Play(false);
    }

    private void Play(bool forward)
    {
        this.mTweens = new List<UITweener>(this.GetComponentsInChildren<UITweener>(true));
        this.running = this.mTweens.Count;
        if (this.running == 0)
        {
            // With no tweeners, nothing would ever call OneFinished, so the end callbacks run at
            // once.
            EventDelegate.Execute(this.onFinished);
            return;
        }
        foreach (UITweener tween in this.mTweens)
        {
            // NGUI's UITweener raises onFinished only for Style.Once, so with any other style
            // running never reaches zero.
            tween.style = this.style;
            // The true adds the hook as one-shot, so replays don't stack it. For example, three
            // tweeners count running down 3, 2, 1, 0.
            EventDelegate.Add(tween.onFinished, this.OneFinished, true);
            tween.Play(forward);
        }
    }

    private void OneFinished()
    {
        if (--this.running == 0)
        {
            EventDelegate.Execute(this.onFinished);
        }
    }

    public void ResetToBeginning()
    {
        foreach (UITweener tween in this.GetComponentsInChildren<UITweener>(true))
        {
            tween.ResetToBeginning();
        }
    }

    public void Pause()
    {
        foreach (UITweener tween in this.mTweens)
        {
            tween.enabled = false;
        }
    }

    public void Resume()
    {
        foreach (UITweener tween in this.mTweens)
        {
            tween.enabled = true;
        }
    }
}
