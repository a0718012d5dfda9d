/*
 * Attaches an NGUI opening animation to a view's GameObject: AddTween picks a scale or alpha tween
 * by type and ignores other types. Each helper first looks for an existing tweener through
 * NGUITools.FindInChild and adds and configures a new one only if none is found, so repeated calls
 * do not stack tweens.
 */
using UnityEngine;


namespace com.game.core
{
    public class TweenOpenView
    {
        public static void AddTween(GameObject gameObject,ShowTweenType type)
        {
            switch (type)
            {
                case ShowTweenType.SCALE:
                    ScaleTween(gameObject);
                    break;
                case ShowTweenType.ALPHA:
                    AlphaTween(gameObject);
                    break;
                default:
                    break;
            }
        }

        static void ScaleTween(GameObject gameObject)
        {
            TweenScale scale =NGUITools.FindInChild<TweenScale>(gameObject,null);
            if (scale==null)
            {
                scale = gameObject.AddComponent<TweenScale>();
                scale.duration = 0.5f;
                scale.from = new Vector3(0.01f, 0.01f, 0.01f);
                // The end value is the object's local scale at the moment of the call, so the view
                // bounces from 1% up to that size over half a second.
                scale.to = gameObject.transform.localScale;
                scale.method = UITweener.Method.BounceIn;
            }
        }

        static void AlphaTween(GameObject gameObject)
        {
            TweenAlpha alpha = NGUITools.FindInChild<TweenAlpha>(gameObject,null);
            if (alpha == null)
            {
                alpha = gameObject.AddComponent<TweenAlpha>();
                alpha.duration = 0.8f;
                // Fades from fully transparent to fully opaque over 0.8 seconds.
                alpha.from = 0;
                alpha.to = 1;
                alpha.method = UITweener.Method.BounceIn;
            }
        }
    }

}
