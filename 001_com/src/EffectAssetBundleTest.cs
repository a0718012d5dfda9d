/*
 * Test harness that, at each press of the on-screen button, shows the next effect in FileList at
 * Position. It destroys the previous instance first. It also keeps each loaded object by path in
 * resDictionary, so it loads a path through AssetManager only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game;

public class EffectAssetBundleTest : MonoBehaviour {
	public string[] FileList;
	private GameObject curObj;

	private IDictionary<string, Object> resDictionary;

	private int curFileIndex;

	public Vector3 Position;
	// Use this for initialization
	void Start () {
		AssetManager.Instance.isInited = true;
		resDictionary = new Dictionary<string, Object>();
		for (int i=0; i<FileList.Length; ++i) {
			// Backslashes become forward slashes so both spellings of a path share one cache key.
			FileList[i] = FileList[i].Replace("\\", "/");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if (GUI.Button(new Rect(0, 0, 100, 20),"特效打包测试")) {
			if (FileList.Length <= 0) {
				return;
			}

			if (null != curObj) {
				GameObject.Destroy(curObj);
			}

			if (!resDictionary.ContainsKey(FileList[curFileIndex])) {
				AssetManager.Instance.LoadAsset<GameObject>(FileList[curFileIndex], effectLoaded);
			} else {
				effectLoaded(resDictionary[FileList[curFileIndex]] as GameObject);
			}
		}
	}

	private void effectLoaded(GameObject effectObj) {
		if (!resDictionary.ContainsKey(FileList[curFileIndex])) {
			resDictionary.Add(FileList[curFileIndex], effectObj);
		}
		GameObject curObj = GameObject.Instantiate(effectObj, Position, Quaternion.identity) as GameObject;
		this.curObj = curObj;

		// The index moves on only after an object is placed, and wraps to zero; with 3 files,
		// presses show 0, 1, 2, 0.
		++curFileIndex;
		curFileIndex %= FileList.Length;
	}
}
