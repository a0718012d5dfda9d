/*
 * Fills a scrolling grid of wedding-invite candidates, one row for each MarryInviteData entry.
 * Existing grid children named by zero-padded index are reused, missing ones are cloned, and rows
 * beyond the list are hidden before the grid is repositioned. Each row shows a name, a level, a
 * head icon tinted grey when offline, and an action button set by the entry's state. gameObject
 * must be assigned before any call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.main;
using com.game.module.test;
using com.game.module.RoleReborn;

namespace com.game.module.marry
{
    public class MarryInvitePanel
    {
        public GameObject gameObject;

        /// <summary>
        /// An empty or null path returns the component on the root object itself.
        /// </summary>
        public T FindInChild<T>(string path = null) where T : UnityEngine.Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return gameObject.GetComponent<T>();
            }

            return gameObject.FindInChild<T>(path);
        }

        /// <summary>
        /// Returns null when no child exists at the path.
        /// </summary>
        public GameObject FindChild(string path)
        {
            if (gameObject.transform.Find(path))
            {
                return gameObject.transform.Find(path).gameObject;
            }

            return null;
        }

        public void SetData(List<MarryInviteData> list)
        {
            UIGrid grid = FindInChild<UIGrid>("scroll/grid");

            GameObject go = null;
            // Runs to the larger of the child count and the list length, so rows left over from a
            // longer list get hidden.
            for (int i = 0; i < grid.transform.childCount || i < list.Count; i++)
            {
                // Rows are looked up by a four-digit index name, for example 7 becomes "0007".
                GameObject instance = FindChild("scroll/grid/" + string.Format("{0:d4}", i)) as GameObject;
  
				if (i < list.Count)
				{
					MarryInviteData data = list[i] as MarryInviteData;
					if (instance == null)
					{
						// A missing row is cloned from the most recently found existing row held
						// in go.
						instance = NGUITools.AddChild(grid.gameObject, go);
					}
					else
					{
						go = instance;
					}

					instance.SetActive(true);
					// The name is reset so the next SetData finds this row at the same path.
					instance.name = string.Format("{0:d4}", i);

					instance.FindInChild<UILabel>("name").text = data.txt;

					RoleRebornControl.Instance.setLvView(data.lvl, instance, "[FFFFFF]");

					UISprite spr = instance.FindInChild<UISprite>("head");
					UITexture txture = instance.FindInChild<UITexture>("head");                    

					HeadSpriteIcon headSpr = NGUITools.AddMissingComponent<HeadSpriteIcon>(instance.FindChild("head"));
					headSpr.SetInfo(data.id, data.job, data.customIcon, false, false);
					spr.IsGray = !data.isOnline;
					if (!data.isOnline)
					{
						txture.shader = Shader.Find("Unlit/Sprite-CircleGray");
					}else
					{
						txture.shader = Shader.Find("Unlit/Sprite-Circle");
					}

					Button btn = instance.FindInChild<Button>("btn_ok");

					// State 0 shows an enabled invite button, state 1 hides it, and state 2 shows
					// it disabled with a different label. Any other state leaves it visible,
					// disabled and with its old label.
					btn.isEnabled = data.state == 0;
					btn.SetActive(data.state != 1);


					// The id is copied to a local so each row's click handler keeps its own player
					// id.
					ulong id = data.id;
					if (data.state == 0)
					{
						btn.onClick = (obj) =>
						{
							MarryControl.Instance.InvitePlayer(id);
						};
						btn.label.text = LanguageManager.GetWord("MarryInvitePanel_100");
					} else if(data.state == 2){
						btn.label.text = LanguageManager.GetWord("MarryInvitePanel_200");
					}
                }
				else
				{
					if(instance != null)
						instance.SetActive (false);
				}
            }

            grid.Reposition();
        }
    }

    /// <summary>
    /// One candidate row; state selects the button behavior and isOnline the grey tint.
    /// </summary>
    public class MarryInviteData
    {
        public byte job;
        public string txt;
        public byte state;
        public UInt64 id;
        public int lvl;
        public bool isOnline;
        public string customIcon;
    }
}
