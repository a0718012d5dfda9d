/*
 * Spreads start-up over frames: from Start it waits one frame, initializes ModelEffectManager,
 * waits, initializes HOTween, waits, then adds an FPS component to this GameObject.
 */
using System.Collections;
using com.game.manager;
using Holoville.HOTween;
using UnityEngine;
using com.game.utils;
using XLua;

namespace com.game.Public.InitManager
{
    [Hotfix]
	public class InitManager : MonoBehaviour
	{
		// Use this for initialization
		private void Start()
		{
			StartCoroutine(Init());
		}

		// Update is called once per frame
		private void Update()
		{
		}

		private IEnumerator Init()
		{
            yield return 0;//等一帧在当前线程进行初始化，消除初始化导致的回调异常
			ModelEffectManager.Init();
			yield return 0;

			HOTween.Init(true, true, true);
			yield return 0;
			gameObject.AddComponent<FPS>();
		}
    }
}
