/*
 * Builds and refreshes the rows of the community moments feed and the image slots of the post
 * composer. SendImgItem manages one composer image slot. Its add button asks CommunityDynamicsView
 * to pick an image, the callback reads the chosen file from disk into the slot and shows a close
 * button, and close empties the slot again. DynamicItem binds one moment to a prefab row and wires
 * like, comment, forward, share, report and delete taps to CommunityControl and other views. Its
 * SetData fills the labels and pictures, then stacks the sections top to bottom with a running
 * offset, embeds a QuoteItem for a forwarded moment, and lowers the caller's offset by the row's
 * height.
 */
using System;
using System.IO;
using System.Linq;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// One image slot in the post composer. textureUrl holds the local path of the loaded image and
    /// is null while the slot is empty.
    /// </summary>
    class SendImgItem
    {
        private GameObject gameObject;       
        private UIWidgetContainer wcAdd;
        private UIWidgetContainer wcClose;
        private UITexture uiTexture;
        public string textureUrl;
        public string fileName;
        /// <summary>
        /// Looks up the add, close and img children by name. The close button starts hidden and
        /// appears only after an image has loaded, and index is captured by the add handler's
        /// lambda.
        /// </summary>
        public SendImgItem(GameObject obj, int index)
        {
            gameObject = obj;
            wcAdd = NGUITools.FindInChild<UIWidgetContainer>(obj, "add");
            wcClose = NGUITools.FindInChild<UIWidgetContainer>(obj, "close");
            wcClose.onClick = OnClose;
            wcClose.SetActive(false);
            uiTexture = NGUITools.FindInChild<UITexture>(obj, "img");
            wcAdd.onClick = (go => OnAdd(index));
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="index"></param>
        private void OnAdd(int index)
        {
            // Empties the slot first, so it stays empty unless the callback later loads a new
            // image.
            OnClose(null);
            // fileName is passed by reference so OnAddImg can assign it, and SelectImgCallBack
            // receives the chosen path.
            Singleton<CommunityDynamicsView>.Instance.OnAddImg(SelectImgCallBack, ref fileName);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="go"></param>
        public void OnClose(GameObject go)
        {
            // This is both the close button handler and a step of OnAdd, which passes null; the
            // argument is ignored. It resets the texture and path and hides the close button
            // again.
            uiTexture.mainTexture = null;
            textureUrl = null;
            wcClose.SetActive(false);
        }

        /// <summary>
        /// 选择图片回调
        /// </summary>
        /// <param name="url"></param>
        private void SelectImgCallBack(string url)
        {
            // Records the path and then displays that file's contents in this slot.
            textureUrl = url;
            LoadTexture(url);
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="url"></param>
        private void LoadTexture(string url)
        {
            // Reads the whole file into a byte array sized by the stream length, and closes the
            // stream before the texture is built.
            FileStream fileStream = new FileStream(url, FileMode.Open, FileAccess.Read);
            fileStream.Seek(0L, SeekOrigin.Begin);
            byte[] array = new byte[fileStream.Length];
            fileStream.Read(array, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;
            int width = 74;
            int height = 74;
            // The 74x74 size is only a starting value: Texture2D.LoadImage replaces the texture's
            // size and pixels with those of the decoded image data.
            Texture2D texture2D = new Texture2D(width, height);
            texture2D.LoadImage(array);
            uiTexture.mainTexture = texture2D;
            // A visible close button marks the slot as filled.
            wcClose.SetActive(true);
        }
    }

    /// <summary>
    /// One row of the moments feed, bound to a prefab. zoneMoment is the moment currently shown and
    /// is read by every click handler.
    /// </summary>
    internal class DynamicItem
    {
        private UILabel labName;

        private UILabel labAge;

        private UILabel labSex;

        private UILabel labDesc;

        private UILabel labTime;

        private UILabel labComment;

        private UILabel labNames;

        private UILabel labXinCount;

        private UILabel labLiuyanCount;

        private UILabel labZhuanCount;

        private UISprite spSex;

        private UISprite commentBg;

        private UISprite nameBg;

        private UISprite descBg;

        private UISprite Bg;

        /// <summary>
        /// items and wcItems are parallel: index i in both refers to the i-th child of the item
        /// node. Their length caps how many pictures a row can show.
        /// </summary>
        private UITexture[] items;

        private UIWidgetContainer[] wcItems;

        public GameObject gameObject;

        public GameObject objItem;

        public GameObject bodys;

        private UIWidgetContainer btnXin;

        private UIWidgetContainer btnLiuyan;

        private UIWidgetContainer btnZhuan;

        public PCustomDataType.PZoneMoment zoneMoment;

        private UIWidgetContainer btnReport;

        private UIWidgetContainer btnDel;

        private HeadSpriteIcon headSprite;

        private QuoteItem quoteItem;

        private Button btn_share;

        /// <summary>
        /// Result of the latest picture check, meaningful only inside SetData's picture loop.
        /// </summary>
        private bool isPass;

        /// <summary>
        /// Layout accumulators reset by each SetData: curHeight is the downward offset of the next
        /// section, and bgHeight is the content height used to size the background.
        /// </summary>
        private float bgHeight;

        private float curHeight;

        /// <summary>
        /// Resolves every child widget by a fixed path under obj, so these paths must match the
        /// prefab hierarchy. The row starts inactive, and the head and name share one click
        /// handler.
        /// </summary>
        public DynamicItem(GameObject obj, UIVerticalLayout.OnReposition onReposition)
        {
            gameObject = obj;
            obj.SetActive(false);
            Bg = NGUITools.FindInChild<UISprite>(obj, "bg");
            this.labName = NGUITools.FindInChild<UILabel>(obj, "base/name");
            labAge = NGUITools.FindInChild<UILabel>(obj, "base/age");
            labSex = NGUITools.FindInChild<UILabel>(obj, "base/age/sex");
            spSex = NGUITools.FindInChild<UISprite>(obj, "base/age/Sprite");
            this.labDesc = NGUITools.FindInChild<UILabel>(obj, "base/desc");
            descBg = NGUITools.FindInChild<UISprite>(obj, "base/desc/bg");
            this.labTime = NGUITools.FindInChild<UILabel>(obj, "base/time");
            btn_share = NGUITools.FindInChild<Button>(obj, "base/btn_share");
            btn_share.onClick = OnShare;
            // AddMissingComponent reuses a HeadSpriteIcon already on the head node or adds a new
            // one.
            this.headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "base/head"));
            Button buton = NGUITools.FindInChild<Button>(obj, "base/head/bg");
            buton.onClick = OnShowInteractive;
            NGUITools.FindInChild<UIWidgetContainer>(obj, "base/name").onClick = OnShowInteractive;
            labComment = NGUITools.FindInChild<UILabel>(obj, "comment");
            commentBg = NGUITools.FindInChild<UISprite>(obj, "comment/bg");
            labComment.text = (string)null;
            labNames = NGUITools.FindInChild<UILabel>(obj, "names");
            nameBg = NGUITools.FindInChild<UISprite>(obj, "names/Sprite");
            labXinCount = NGUITools.FindInChild<UILabel>(obj, "bodys/xin/count");
            labLiuyanCount = NGUITools.FindInChild<UILabel>(obj, "bodys/liuyan/count");
            labZhuanCount = NGUITools.FindInChild<UILabel>(obj, "bodys/zhuan/count");
            btnXin = NGUITools.FindInChild<UIWidgetContainer>(obj, "bodys/xin");
            btnXin.onClick = OnXin;
            btnLiuyan = NGUITools.FindInChild<UIWidgetContainer>(obj, "bodys/liuyan");
            btnLiuyan.onClick = OnEvdevanYan;
            btnZhuan = NGUITools.FindInChild<UIWidgetContainer>(obj, "bodys/zhuan");
            btnZhuan.onClick = OnZhuan;
            bodys = NGUITools.FindChild(obj, "bodys");
            // Tapping the like names or the comment block opens the reply view, the same as the
            // comment button.
            NGUITools.FindInChild<UIWidgetContainer>(obj, "names/Sprite").onClick = OnEvdevanYan;
            NGUITools.FindInChild<UIWidgetContainer>(obj, "comment/bg").onClick = OnEvdevanYan;

            btnReport = NGUITools.FindInChild<UIWidgetContainer>(obj, "bodys/report");
            btnReport.onClick = OnReport;
            btnDel = NGUITools.FindInChild<UIWidgetContainer>(obj, "bodys/del");
            btnDel.onClick = OnDel;
            // The quote node gets its own QuoteItem, which hides it until its SetData runs.
            quoteItem = new QuoteItem(NGUITools.FindChild(obj, "quote"));
            objItem = NGUITools.FindChild(obj, "item");
            items = new UITexture[objItem.transform.childCount];
            wcItems = new UIWidgetContainer[objItem.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
                wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
            }
        }

        private void OnShare(GameObject go)
        {
            // Two-choice alert: the first callback shares the moment to global chat and the second
            // to team chat. The word keys supply the message and button texts.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CommunityDynamicsView_800"), "SELECT_ONE", new ClickCallback(() =>
            {
                Singleton<CommunityControl>.Instance.Share(ChatType.CHAT_TYPE_GLOBAL, zoneMoment.id);
            }), LanguageManager.GetWord("CommunityDynamicsView_900"),
            new ClickCallback( () =>
            {
                Singleton<CommunityControl>.Instance.Share(ChatType.CHAT_TYPE_TEAM, zoneMoment.id);
            }), LanguageManager.GetWord("CommunityDynamicsView_1000"));

        }

        /// <summary>
        /// 转发
        /// </summary>
        /// <param name="go"></param>
        private void OnZhuan(GameObject go)
        {
            // When CheckCd returns true, the forward view is not opened.
            if (CommunityDynamicsView.CheckCd())
            {
                return;
            }
            Singleton<CommunityForwardView>.Instance.OpenView(zoneMoment);
        }

        /// <summary>
        /// 点击头像 弹出玩家
        /// </summary>
        /// <param name="go"></param>
        private void OnShowInteractive(GameObject go)
        {
            // No popup opens for moments with roleId 0, which SetData labels with a fixed name, or
            // for the player's own moments.
            if (this.zoneMoment.roleId == 0UL || this.zoneMoment.roleId == MeVo.instance.Id)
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
            // RoleMode turns the picture name into a local file path before the enlarged view
            // opens.
            Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
        }

        /// <summary>
        /// 点击举报
        /// </summary>
        /// <param name="go"></param>
        private void OnReport(GameObject go)
        {
            Singleton<CommunityReportView>.Instance.OpenView(this.zoneMoment);
        }

        /// <summary>
        /// 点击删除
        /// </summary>
        /// <param name="go"></param>
        private void OnDel(GameObject go)
        {
            // The delete request is sent only from the confirm callback; the second button gets no
            // text and no callback.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CommunityDynamicsView_1100"), "OK_CANCEL", delegate ()
            {
                Singleton<CommunityControl>.Instance.DelMoments(this.zoneMoment.id);
            }, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// 回复
        /// </summary>
        /// <param name="go"></param>
        private void OnEvdevanYan(GameObject go)
        {   
            // Hides the feed and hands its instance to the reply view along with the moment.
            Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
            Singleton<CommunityReplyView>.Instance.SetPZoneMoment(this.zoneMoment, Singleton<CommunityDynamicsView>.Instance);
        }

        /// <summary>
        /// 喜欢
        /// </summary>
        /// <param name="go"></param>
        private void OnXin(GameObject go)
        {
            // Sends only the like request. labXinCount changes only when SetData runs again.
            Singleton<CommunityControl>.Instance.Like(this.zoneMoment.id);
        }
        //动态列表item点赞等信息
        public void SetData(PCustomDataType.PZoneMoment zone, ref float cur)
        {
            // cur is the caller's running vertical offset, and this row's sections are laid out
            // from a 54 offset below its top.
            this.bgHeight = 0f;
            this.curHeight = 54f;
            // Rebinding the same moment object, by reference, skips the header, pictures, buttons
            // and forward text. Counts, likes, comments and layout are still rebuilt, and any
            // other moment rebuilds everything.
            bool flag = this.zoneMoment != null && this.zoneMoment == zone;
            this.zoneMoment = zone;
            if (!flag)
            {
                // Report is hidden for roleId 0 and for the player's own moments. Delete and share
                // appear only when roleId equals the player's id.
                btnReport.SetActive(this.zoneMoment.roleId != 0UL && this.zoneMoment.roleId != MeVo.instance.Id);
                btnDel.SetActive(this.zoneMoment.roleId == MeVo.instance.Id);
                btn_share.SetActive(this.zoneMoment.roleId == MeVo.instance.Id);

                if (zone.roleId == 0UL)
                {
                    this.labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
                }
                else
                {
                    // The display name comes from CommunityMode, built from name and server id,
                    // and is prefixed with an NGUI color tag.
                    this.labName.text = "[5b3818]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zone.name, (uint)zone.servId);
                }
                NGUITools.SetActive(this.labAge, zone.roleId != 0UL);
                CommunityView.SetBirthday(this.labAge, zone.birthday);
                this.labSex.text = ((zone.sex != 1) ? "♀" : "♂");
                this.spSex.spriteName = ((zone.sex != 1) ? "shequ_girldi" : "shequ_boydi");
                this.labDesc.text = "[5b3818]" + zone.content;
                // ShowEmotion gets the label's processed text at this point, before any forward
                // chain is appended at the end of this block.
                Singleton<ChatView>.Instance.ShowEmotion(this.labDesc, this.labDesc.processedText, false, 20);
                this.labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zone.time);
                this.headSprite.SetInfo(zone.roleId, zone.job, zone.customIcon, true, false);
                this.objItem.SetActive(zone.pictures.Count > 0);
                // Every slot is visited, so slots beyond the picture count lose textures and
                // handlers left from a previous moment.
                for (int i = 0; i < this.items.Length; i++)
                {
                    if (i < zone.pictures.Count)
                    {
                        // Pictures that fail HeadIconCheck get the bundled placeholder and no
                        // enlarge handler.
                        this.isPass = (Singleton<RoleMode>.Instance.HeadIconCheck(zone.pictures[i]) != string.Empty);
                        if (this.isPass)
                        {
                            // Copied to a local so each slot's click lambda captures its own file
                            // name.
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
                // Each forward hop is appended as // followed by the forwarder's colored name and
                // that forwarder's text. For example, two forwards append //A text1//B text2 after
                // the content.
                if (zone.forwards.Count > 0)
                {
                    string text2 = string.Empty;
                    for (int k = 0; k < zone.forwards.Count; k++)
                    {
                        PCustomDataType.PZoneMomentForward pZoneMomentForward = zone.forwards[k];
                        // The PZoneMomentRole is built from the forward's id, name and server id
                        // so the role overload of GetPZoneMomentRoleName can be used.
                        PCustomDataType.PZoneMomentRole pZoneMomentRole = new PCustomDataType.PZoneMomentRole();
                        pZoneMomentRole.id = pZoneMomentForward.id;
                        pZoneMomentRole.name = pZoneMomentForward.name;
                        pZoneMomentRole.servId = pZoneMomentForward.servId;
                        text2 = text2 + "//" + string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(pZoneMomentRole)) + pZoneMomentForward.content;
                    }
                    this.labDesc.text += text2;
                }
                // Only the first forwarded moment is shown, at the point where the layout below
                // positions it.
                this.quoteItem.gameObject.SetActive(zone.forwardMoment.Count > 0);
            }
            // Counts, like names and comments are rebuilt on every call, even for the same moment.
            this.labXinCount.text = zone.likeNum.ToString();
            this.labLiuyanCount.text = zone.commentNum.ToString();
            this.labZhuanCount.text = zone.forwardNum.ToString();
            this.labNames.text = "[5b3818]";
            foreach (PCustomDataType.PZoneMomentRole pzoneMomentRole2 in zone.like)
            {
                // Each liker is appended as a bracketed, colored name after the color prefix.
                this.labNames.text += string.Format("[{0}]", string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(pzoneMomentRole2)));
            }
            NGUITools.SetActive(this.labNames, zone.like.Count > 0);
            // Cleared so the first comment gets the color prefix and each later comment starts on
            // a new line.
            this.labComment.text = (string)null;

            foreach (PCustomDataType.PZoneMomentComment commentInfo in zone.comments)
            {
                if (string.IsNullOrEmpty(this.labComment.text))
                {
                    this.labComment.text = "[5b3818]";
                }
                else
                {
                    this.labComment.text += "\n";
                }
                // Comments with two role names use the CommunityDynamicsView_400 format with both
                // names and the text. Otherwise only the first name, bracketed, precedes the text.
                if (commentInfo.roleName.Count > 1)
                {
                    this.labComment.text += string.Format(LanguageManager.GetWord("CommunityDynamicsView_400"), string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(commentInfo.roleName[0])), string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(commentInfo.roleName[1])), commentInfo.content);
                }
                else
                {
                    this.labComment.text += string.Format("[{0}]{1}", string.Format("[09C600]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(commentInfo.roleName[0])), commentInfo.content);
                }
            }
            // Example: a desc printed height of 40 gives bgHeight 40, curHeight 54+40+15=109 and a
            // 470x55 desc background. With pictures, the strip sits at y -149 and both heights
            // grow by 94, to 203 and 134.
            this.bgHeight += this.labDesc.printedSize.y;
            this.curHeight += this.labDesc.printedSize.y + 15f;
            this.descBg.SetDimensions(470, (int)this.labDesc.printedSize.y + 15);
            if (zone.pictures.Count > 0)
            {
                this.objItem.transform.localPosition = new Vector3(323, -curHeight - 40, 0);
                this.curHeight += 94f;
                this.bgHeight += 94f;
            }
            // With a forward, QuoteItem sits at -curHeight and adds 0.8 of its own height to
            // curHeight through the ref. bgHeight is then set to curHeight + 10 rather than added
            // to, and bodys sits a further 85 down.
            if (zone.forwardMoment.Count > 0)
            {
                this.quoteItem.gameObject.transform.localPosition = new Vector3(210f, (float)(-(float)this.curHeight), 0f);
                this.quoteItem.SetData(zone.forwardMoment[0], ref this.curHeight);
                this.bgHeight = this.curHeight + 10f;
                this.curHeight += 85f;
                this.bodys.transform.localPosition = new Vector3(147f, (float)(-(float)this.curHeight), 0f);
            }
            else
            {
                this.bodys.transform.localPosition = new Vector3(147f, (float)(-(float)this.curHeight), 0f);
            }
            // Continuing the example without a forward: bodys is at y -203 and curHeight becomes
            // 228. A like list 20 high then sits at -228 and adds 30, giving bgHeight 164 and
            // curHeight 258.
            this.curHeight += 25f;
            if (zone.like.Count > 0)
            {
                this.bgHeight += (float)this.labNames.printedSize.y + 10f;
                this.nameBg.SetDimensions(460, (int)this.labNames.printedSize.y + 5);
                this.labNames.transform.localPosition = new Vector3(113f, (float)(-(float)this.curHeight), 0f);
                this.curHeight += (float)this.labNames.printedSize.y + 10f;
            }
            // A comment block 30 high then sits at -258 and adds 40, giving bgHeight 204.
            if (zone.comments.Count > 0)
            {
                this.bgHeight += this.labComment.printedSize.y + 10f;
                this.commentBg.SetDimensions(460, (int)this.labComment.printedSize.y + 5);
                this.labComment.transform.localPosition = new Vector3(113f, (float)(-(float)this.curHeight), 0f);
                this.curHeight += this.labComment.printedSize.y + 10f;
            }
            // The background is bgHeight + 102 tall, 306 in the example. The caller's offset drops
            // by bgHeight + 107, 311 in the example, so the next row starts below this one.
            this.Bg.SetDimensions(560, (int)this.bgHeight + 102);
            cur -= this.bgHeight + 107f;
            // Comment emotions are rendered after layout, using the full comment text.
            NGUITools.SetActive(this.labComment, zone.comments.Count > 0);
            Singleton<ChatView>.Instance.ShowEmotion(this.labComment, this.labComment.processedText, false, 20);
        }
    }
}
