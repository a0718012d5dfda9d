/*
 * Renders a forwarded moment embedded inside a feed row. QuoteItem binds a PZoneMomentForwardInfo
 * to a prefab node and fills in author, age, sex, text, time, head icon and pictures. Head and
 * name taps open the interaction popup, and picture taps open the enlarged view. SetData then lays
 * out text and pictures, sizes the background, adds part of its height to the caller's offset and
 * shows the node.
 */
using System;
using System.Linq;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// Read-only quote card. zoneMoment is the forwarded moment last bound, and the click handlers
    /// read it.
    /// </summary>
    public class QuoteItem
    {
        private UILabel labName;

        private UILabel labAge;

        private UILabel labSex;

        private UILabel labDesc;

        private UILabel labTime;

        private UISprite spSex;

        private UISprite descBg;

        private UISprite Bg;

        private UITexture[] items;

        private UIWidgetContainer[] wcItems;

        public GameObject gameObject;

        public GameObject objItem;

        public PCustomDataType.PZoneMomentForwardInfo zoneMoment;

        private HeadSpriteIcon headSprite;

        private bool isPass;

        private float bgHeight;

        private float curHeight;

        /// <summary>
        /// Widgets are looked up by paths that must match the quote prefab, and the node stays
        /// hidden until SetData runs.
        /// </summary>
        public QuoteItem(GameObject obj)
        {
            gameObject = obj;
            obj.SetActive(false);
            labName = NGUITools.FindInChild<UILabel>(obj, "base/name");
            labAge = NGUITools.FindInChild<UILabel>(obj, "base/age");
            labSex = NGUITools.FindInChild<UILabel>(obj, "base/age/sex");
            spSex = NGUITools.FindInChild<UISprite>(obj, "base/age/Sprite");
            labDesc = NGUITools.FindInChild<UILabel>(obj, "base/desc");
            descBg = NGUITools.FindInChild<UISprite>(obj, "base/desc/bg");
            Bg = NGUITools.FindInChild<UISprite>(obj, "bg");
            labTime = NGUITools.FindInChild<UILabel>(obj, "base/time");
            this.headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "base/head"));
            Button buton = NGUITools.FindInChild<Button>(obj, "base/head/bg");
            buton.onClick = OnShowInteractive;
            NGUITools.FindInChild<UIWidgetContainer>(obj, "base/name").onClick = OnShowInteractive;
            objItem = NGUITools.FindChild(obj, "item");
            // items and wcItems are parallel arrays over the children of the item node, so that
            // child count caps the pictures shown.
            items = new UITexture[objItem.transform.childCount];
            wcItems = new UIWidgetContainer[objItem.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
                wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
            }
        }

        /// <summary>
        /// 点击头像 弹出玩家
        /// </summary>
        /// <param name="go"></param>
        private void OnShowInteractive(GameObject go)
        {
            // Only the player's own role is filtered out here; roleId 0 still opens the popup.
            if (this.zoneMoment.roleId == MeVo.instance.Id)
            {
                return;
            }
            Singleton<CommunityInteractiveView>.Instance.SetData(this.zoneMoment.roleId, this.zoneMoment.name, this.zoneMoment.servId, zoneMoment.content, 0U, string.Empty, string.Empty, 0);
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
        }

        /// <summary>
        /// 图片大图
        /// </summary>
        /// <param name="fileName"></param>
        private void OnShowTexture(string fileName)
        {
            Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
        }

        /// <summary>
        /// 动态文章
        /// </summary>
        /// <param name="zone"></param>
        /// <param name="cur"></param>
        public void SetData(PCustomDataType.PZoneMomentForwardInfo zone, ref float cur)
        {
            this.curHeight = 54f;
            // Rebinding the same object, by reference, skips the header and picture refresh, while
            // layout and activation still run.
            bool flag = this.zoneMoment != null && this.zoneMoment == zone;
            this.zoneMoment = zone;
            if (!flag)
            {
                if (zone.roleId == 0UL)
                {
                    this.labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
                }
                else
                {
                    this.labName.text = "[5b3818]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zone.name, (uint)zone.servId);
                }
                NGUITools.SetActive(this.labAge, zone.roleId != 0UL);
                CommunityView.SetBirthday(this.labAge, zone.birthday);
                this.labSex.text = ((zone.sex != 1) ? "♀" : "♂");
                this.spSex.spriteName = ((zone.sex != 1) ? "shequ_girldi" : "shequ_boydi");
                this.labDesc.text = "[5b3818]" + zone.content;
                Singleton<ChatView>.Instance.ShowEmotion(this.labDesc, this.labDesc.processedText, false, 20);
                this.labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zone.time);
                this.headSprite.SetInfo(zone.roleId, zone.job, zone.customIcon,true, false);
                this.objItem.SetActive(zone.pictures.Count > 0);
                // All slots are visited, so unused ones lose old textures and click handlers.
                // Pictures that fail HeadIconCheck get the bundled resource and no handler.
                for (int i = 0; i < this.items.Length; i++)
                {
                    if (i < zone.pictures.Count)
                    {
                        this.isPass = (Singleton<RoleMode>.Instance.HeadIconCheck(zone.pictures[i]) != string.Empty);
                        if (this.isPass)
                        {
                            // Local copy, so each click lambda captures its own file name.
                            string fileName = zone.pictures[i];
                            AliyunDownImageHelper.LoadImage(fileName, items[i]);
                            this.wcItems[i].onClick = (GameObject o) =>
                            {
                                this.OnShowTexture(fileName);
                            };
                        }
                        else
                        {
                            string text = "sq/sq";
                            Texture2D texture2D = Resources.Load(text) as Texture2D;
                            this.items[i].mainTexture = texture2D;
                            this.wcItems[i].onClick = null;
                        }
                    }
                    else
                    {
                        this.items[i].mainTexture = null;
                        this.wcItems[i].onClick = null;
                    }
                }
            }
            // Layout runs only when the bg sprite was found. Example: a desc height of 30 gives
            // bgHeight 30 and curHeight 84, with no 15 gap here. Pictures then sit at y -134 and
            // add 64, giving 94 and 148.
            if (this.Bg != null)
            {
                this.bgHeight = 0f;
                this.bgHeight += this.labDesc.printedSize.y;
                this.curHeight += this.labDesc.printedSize.y;
                this.descBg.SetDimensions(470, (int)this.labDesc.printedSize.y + 15);
                if (zone.pictures.Count > 0)
                {
                    this.objItem.transform.localPosition = new Vector3(175f, (float)(-(float)this.curHeight - 50f), 0f);
                    this.curHeight += 64f;
                    this.bgHeight += 64f;
                }
                // The background is bgHeight + 100 tall, 194 in the example. cur, which
                // DynamicItem passes as its own curHeight, grows by 0.8 of bgHeight, 75.2 in the
                // example.
                this.Bg.SetDimensions(577, (int)this.bgHeight + 100);
                cur += this.bgHeight * 0.8f;
            }
            // The node is shown on every call, whether or not layout ran.
            this.gameObject.SetActive(true);
        }
    }
}
