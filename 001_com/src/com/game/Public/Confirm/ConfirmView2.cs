using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module;

namespace com.game.Public.Confirm 
{
	public class ConfirmView2 : ConfirmView 
            {
                /// <summary>
                /// Commands the player asked not to confirm again. The list is static, so every
                /// ConfirmView2 shares it and it outlives any single dialog.
                /// </summary>
                public static List<String> NotTipsList = new List<String>();
                public static bool defultCkbValue = false;
                protected static GameObject viewPrefab2;
                protected static string url2 { get { return "UI/Confirm/ConfirmView2.assetbundle"; } }

                UIToggle checkBox;
                UILabel notTips;

                protected override void Init()
            {
                this.checkBox = NGUITools.FindInChild<UIToggle>(this.gameObject, "tanchuang1/notTips/ckb_danxuan_gou");
                this.notTips = NGUITools.FindInChild<UILabel>(this.gameObject, "tanchuang1/notTips/label");
                base.Init();
            }

                protected override void UpdateInfo()
            {
                base.UpdateInfo();
                this.notTips.text = LanguageManager.GetWord("ConfirmView2_100");
                // Each showing starts from defultCkbValue, not from the player's last choice.
                this.checkBox.value = defultCkbValue;
                base.UpdateInfo();
            }

                protected override void OkOnClick(GameObject go)
            {
				// 若选中不再提示，则加入不再提示的列表中
				if(this.checkBox.value)
				{
					NotTipsList.Add(this.cmd);
				}

				base.OkOnClick(go);
			}

				protected override void OpenView()
            {
				// 若当前对里在列表中直接执行OKClicked
				if (NotTipsList.IndexOf(this.cmd) != -1)
				{
					// A remembered command never shows the dialog: only the OK callback runs, and
					// nothing runs if none is set.
					if (okClickedCallback != null)
						okClickedCallback.Invoke();
				}
				else
				{
					base.OpenView();
				}
			}


                protected override void LoadViewCallBack(GameObject prefab)
            {
                // The first load caches the prefab and builds the view, and LoadView reuses that
                // cache afterwards.
                if(null == viewPrefab2)
                {
                    viewPrefab2 = prefab;
                    CreateView();
                }
                this.SetToLayerTopUI ();
            }

                protected override void CreateView()
            {
                // Each dialog gets its own copy of the shared prefab under ViewTree.go.
                this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab2);
                this.gameObject.SetActive(true);
                Init();
                UpdateInfo();
                AdjustButtons();
            }

                protected override void LoadView()
            {
                if(null == viewPrefab2)
                {
                    AssetManager.Instance.LoadAsset<GameObject>(url2, LoadViewCallBack, null, true, true, true);
                }
                else
                {
                    CreateView();
                }
            }

			public override void CloseView()
            {
				base.CloseView();
			}
	}
}
