/*
 * Loads game assets through AssetManager and calls back once a group of loads has finished. Load
 * waits for a list of prefabs. LoadUnit fetches a model and an optional texture in parallel: each
 * completion handler sets its own flag and checks the other's, so the callback fires once both
 * sides are done. ConnectModelAndMap then copies the model unless it came from the cache, reloads
 * its shaders and passes it to setModelTexture, which loadModelTexture also uses on an existing
 * model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
	public class BatchLoader
	{
		public static void Load(List<string> urls, BatchLoadCallback callback)
		{
			// Every completion delegate shares this count, and the callback fires when it reaches
			// urls.Count, so an empty list never triggers it.
			var loadedCount = 0;
			for (var i = 0; i < urls.Count; i++)
			{
				AssetManager.Instance.LoadAsset<GameObject>(urls[i], delegate (GameObject obj)
				{
					loadedCount++;
					if (loadedCount == urls.Count)
					{
						callback();
					}
				});
			}
		}

		public static void LoadUnit(string modelUrl, string mapUrl, LoadAssetFinish<GameObject> callback)
		{
			// A map URL of "0" is handled the same as no map.
			if (mapUrl == "0")
			{
				mapUrl = null;
			}
			// A null URL counts as already loaded, so only the other side is awaited; if both are
			// null, no callback is made.
			var modelUrlLoaded = modelUrl == null;
			var mapUrlLoaded = mapUrl == null;
			var needInstantiate = true;
			GameObject model = null;
			Texture map = null;
			if (modelUrl != null)
			{
				var gb = AssetManager.Instance.TryGetCache(modelUrl);
				if (gb != null)
				{
					// A cached model is passed on without a new Instantiate, and the map delegate
					// below reads this flag if the map finishes later.
					needInstantiate = false;
					modelUrlLoaded = true;
					model = gb;
					if (mapUrlLoaded)
					{
						callback(ConnectModelAndMap(model, map, needInstantiate));
					}
				}
				else
				{
					AssetManager.Instance.LoadAsset<GameObject>(modelUrl, delegate (GameObject obj)
					{
						modelUrlLoaded = true;
						model = obj;
						if (mapUrlLoaded)
						{
							callback(ConnectModelAndMap(model, map, needInstantiate));
						}
					});
				}
			}
			if (mapUrl != null)
			{
				AssetManager.Instance.LoadAsset<UnityEngine.Object>(mapUrl, delegate (UnityEngine.Object obj)
				{
					mapUrlLoaded = true;
					map = obj as Texture;
					if (modelUrlLoaded)
					{
						callback(ConnectModelAndMap(model, map, needInstantiate));
					}
				}
				, null, true, true, false);
			}
		}

		private static GameObject ConnectModelAndMap(GameObject model, Texture map, bool needInstantiate = true)
		{
			if (model == null)
			{
				return null;
			}
			if (needInstantiate)
			{
				model = UnityEngine.Object.Instantiate<GameObject>(model);
			}
			ModelEffectManager.ReloadShader(model);
			return setModelTexture(model, map);
		}

		private static GameObject setModelTexture(GameObject modelInstance, Texture map)
		{
			// Texturing needs at least two children. The SkinnedMeshRenderer is looked for on the
			// second child, then on the first, and the map goes onto _MainTex of its first
			// material.
			if (map != null && modelInstance.transform.childCount >= 2)
			{
				GameObject go = modelInstance.transform.GetChild(1).gameObject;
				var renderer = go.GetComponent<SkinnedMeshRenderer>();
				if (renderer == null)
				{
					renderer = modelInstance.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
				}

				if (renderer != null)
				{
					renderer.materials[0].SetTexture("_MainTex", map);
				}
			}

			return modelInstance;
		}

		public static void loadModelTexture(GameObject model, string texUrl, LoadAssetFinish<UnityEngine.Object> callback = null)
		{
			AssetManager.Instance.LoadAsset<UnityEngine.Object>(texUrl, delegate (UnityEngine.Object obj)
			{
                Texture map;
				map = obj as Texture;
				// The callback receives the map even when the loaded object was not a Texture; in
				// that case the map is null and the model is left unchanged.
				setModelTexture(model, map);		

				if(callback != null)
                {
					callback(map);
                }		
			}	
			);
		}

	}
}
