/*
 * Shows a role's message board: the heart, flower and gift counters, a list of messages, and a top
 * bar that switches between a default button row and a reply input. Init finds the widgets and
 * turns the children already under the grid into a pool of EvdevanYanItem rows. Updates arrive as
 * events from CommunityMode and FlowerMode, which RegisterUpdateHandler subscribes and
 * CancelUpdateHandler unsubscribes. Clicking a row calls back into the singleton view's
 * OnReplyZone, which stores the target message in reZone for OnReply to send against. SetIsMy
 * stores isMy, which the next list update passes to every row, and it depends on the buttons that
 * Init resolves.
 */
using Assets.Scripts.com.game.module.Flower;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Community
{
    class CommunityEvdevanYanView : BaseView<CommunityEvdevanYanView>
    {
        # region override method
        /// <summary>
        /// The list is created here so that Init can fill it with the rows that already exist under
        /// the grid.
        /// </summary>
        public CommunityEvdevanYanView () { items = new List<EvdevanYanItem> (); }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Row pool, reused by index: after a list update, row i shows message i and rows past the
        /// message count are hidden.
        /// </summary>
        List<EvdevanYanItem> items;

        UIGrid grid;
        UILabel labXin;
        UILabel labHua;
        UILabel labLiuyan;

        Button btn_liuyan;

        GameObject top_def;
        GameObject top_reply;
        GameObject top_send;
        UIInput inputReply;


        Button btn_frend;
        Button btn_fenxiang;
        Button btn_guanli;
        Button btn_songhua;
        Button btn_dianzan;
        Button btnGiftAdd;

        /// <summary>
        /// Resolves every widget by path under this view's root, and starts with the default bar
        /// shown and the reply bar hidden.
        /// </summary>
        protected override void Init ()
        {
            labXin = FindInChild<UILabel> ("top/xin");
            labHua = FindInChild<UILabel> ("top/hua");
            labLiuyan = FindInChild<UILabel> ("top/liwu");
            btnGiftAdd = FindInChild<Button>("top/liwu/btnGiftAdd");
            btnGiftAdd.onClick = onGiftAddClick;

            top_def = FindChild ("top_def");
            top_def.SetActive (true);
            top_reply = FindChild ("top_reply");
            top_reply.SetActive (false);

            btn_frend = FindInChild<Button> ("top_def/btn_frend");
            btn_frend.onClick = OnFrend;

            btn_fenxiang = FindInChild<Button> ("top_def/btn_fenxiang");
            btn_fenxiang.onClick = OnFX;

            btn_guanli = FindInChild<Button> ("top_def/btn_guanli");
            btn_guanli.onClick = OnGl;

            btn_songhua = FindInChild<Button> ("top_def/btn_songhua");
            btn_songhua.onClick = OnSh;

            btn_dianzan = FindInChild<Button> ("top_def/btn_dianzan");
            btn_dianzan.onClick = OnDz;

            btn_liuyan = FindInChild<Button> ("top_def/btn_liuyan");
            // Only swaps the two bars; the input text and reZone are left as they were.
            btn_liuyan.onClick = delegate (GameObject o)
            {
                top_def.SetActive (false);
                top_reply.SetActive (true);
            };

            inputReply = FindInChild<UIInput> ("top_reply/desc");
            inputReply.defaultText = LanguageManager.GetWord ("CommunityEvdevanYanView_100");
            NGUITools.FindInChild<Button> (top_reply, "btn_back").onClick = delegate (GameObject o)
            {
                top_reply.SetActive (false);
                top_def.SetActive (true);
            };
            NGUITools.FindInChild<Button> (top_reply, "btn_reply").onClick = OnReply;
            // Hands inputReply to CommunityView.OpenEmotions as the input it works with.
            NGUITools.FindInChild<Button> (top_reply, "btn_biaoqing").onClick = delegate (GameObject o)
            {
                Singleton<CommunityView>.Instance.OpenEmotions (inputReply, null);
            };

            grid = FindInChild<UIGrid> ("list/gride");
            // Every child already under the grid becomes a pooled row; the EvdevanYanItem constructor
            // hides each one until data binds it.
            foreach (Transform it in grid.transform)
            {
                var item = new EvdevanYanItem (it.gameObject);
                items.Add (item);
            }

        }


        /// <summary>
        /// Static, so every instance shares one delegate. When invoked with a QuickBuyVo, it casts
        /// o.num to uint and passes it to CommunityControl.AddGift.
        /// </summary>
        static System.Action<com.game.module.SkillViewNew.QuickBuyVo> addGiftCallback = delegate (com.game.module.SkillViewNew.QuickBuyVo o)
        {
            Singleton<CommunityControl>.Instance.AddGift ((uint) o.num);
        };
        /// <summary>
        /// Players below level 40 get a message and return before the quick-buy window opens.
        /// </summary>
        private void onGiftAddClick(GameObject go)
        {
            if (vo.MeVo.instance.Level < 40)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_2700"));
                return;
            }
            // The gift price from CommunityMode.GetGiftPrice is cast to int for the QuickBuyVo.
            var buyVo = new com.game.module.SkillViewNew.QuickBuyVo(
                LanguageManager.GetWord("PersonalZoneView_500"),
                (int) Singleton<CommunityMode>.Instance.GetGiftPrice(),
                5, 5, 100,
                consts.StoreShopConst.MoneyType.Diam_Bind_First,
                LanguageManager.GetWord("PersonalZoneView_600")
            );
            Singleton<com.game.module.SkillViewNew.QuickBuyWindow>.Instance.OpenView(buyVo, addGiftCallback);
        }

        /// <summary>
        /// Sends a like for the role id held by CommunityMode, not for the local player.
        /// </summary>
        void OnDz (GameObject go)
        {
            Singleton<CommunityControl>.Instance.ZoneLike (Singleton<CommunityMode>.Instance.RoleId);
        }

        void OnSh (GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView (Singleton<CommunityMode>.Instance.RoleId);
        }

        /// <summary>
        /// Flips showRm and applies it only to rows that are present and active. Example: going
        /// from false to true, every visible row shows rm and hides btn. Hidden rows keep their
        /// earlier state.
        /// </summary>
        void OnGl (GameObject go)
        {
            showRm = !showRm;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].gameObject && items[i].gameObject.activeSelf)
                {
                    items[i].SetRm (showRm);
                }
            }
        }

        /// <summary>
        /// Starts false, so the first click through OnGl turns rm on.
        /// </summary>
        bool showRm;

        /// <summary>
        /// A player with guildId &gt; 0 gets a two-choice alert whose two callbacks share to the
        /// world or the guild channel. Without a guild, sharing goes straight to the world channel.
        /// </summary>
        void OnFX (GameObject go)
        {
            if (vo.MeVo.instance.guildId > 0)
            {
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert (LanguageManager.GetWord ("PersonalZoneView_100"), LanguageManager.GetWord ("TrumpInfoView_1800"), delegate ()
                {
                    Singleton<CommunityControl>.Instance.Share (Com.Game.Module.Chat.ChatType.CHANNEL_WORLD);
                }, LanguageManager.GetWord ("TrumpInfoView_1900"), delegate ()
                {
                    Singleton<CommunityControl>.Instance.Share (Com.Game.Module.Chat.ChatType.CHANNEL_GUILD);
                }, LanguageManager.GetWord ("TrumpInfoView_1800"));
            }
            else
            {
                Singleton<CommunityControl>.Instance.Share (Com.Game.Module.Chat.ChatType.CHANNEL_WORLD);
            }
        }


        void OnFrend (GameObject go)
        {
            Singleton<Com.Game.Module.Friend.FriendControl>.Instance.SendFriendAskInfo (Singleton<CommunityMode>.Instance.RoleId);
        }

        /// <summary>
        /// The message being replied to. While it is null, OnReply sends reply id 0.
        /// </summary>
        PCustomDataType.PZoneMessage reZone;
        /// <summary>
        /// Newlines are stripped before sending, so "hi\nthere" goes out as "hithere". The input is
        /// cleared right after the call, whatever the result.
        /// </summary>
        void OnReply (GameObject go)
        {
            uint reply = 0;
            if (reZone != null)
                reply = reZone.id;
            Singleton<CommunityControl>.Instance.AddZoneMessage (Singleton<CommunityMode>.Instance.RoleId, reply, inputReply.value.Replace ("\n", string.Empty));
            inputReply.value = null;
        }

        #endregion
        #region 刷新数据

        /// <summary>
        /// Must stay paired with CancelUpdateHandler, with the same two handlers added and removed.
        /// </summary>
        public override void RegisterUpdateHandler ()
        {
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdatedHander;
        }

        public override void CancelUpdateHandler ()
        {
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdatedHander;
        }

        /// <summary>
        /// Both FlowerMode codes write to labHua, which CommunityMode codes 1, 10 and 11 also
        /// write, so whichever event comes last sets the shown count. Any other code is ignored.
        /// </summary>
        void DataUpdatedHander (System.Object sender, int code)
        {
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
            {
                labHua.text = Singleton<FlowerMode>.Instance.MyFlowerCount.ToString ();
            }
            else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_4)
            {
                labHua.text = Singleton<FlowerMode>.Instance.TargetFlowerInfo.flower.ToString ();
            }
        }

        /// <summary>
        /// Codes 1, 10 and 11 refresh all three counters from CommunityMode.Info. Code 6 carries
        /// the message list in param.
        /// </summary>
        void DataUpdatedWithParam (System.Object sender, int code, System.Object param)
        {
            if (code == 1 || code == 10 || code == 11)
            {
                labXin.text = Singleton<CommunityMode>.Instance.Info.hot.ToString ();
                labHua.text = Singleton<CommunityMode>.Instance.Info.flower.ToString ();
                labLiuyan.text = Singleton<CommunityMode>.Instance.Info.giftNum.ToString ();
            }
            else if (code == 6)
            {
                var data = (List<PCustomDataType.PZoneMessage>) param;
                // The loop runs to the larger of the two counts. Example: with 3 rows and 5
                // messages, rows 0-2 are reused and 2 rows are cloned. With 5 rows and 2 messages,
                // rows 2-4 are hidden.
                for (int i = 0; i < data.Count || i < items.Count; i++)
                {
                    if (i < data.Count)
                    {
                        EvdevanYanItem item = null;
                        if (i < items.Count)
                        {
                            item = items[i];
                        }
                        else
                        {
                            // Clones the first pooled row as a template. The EvdevanYanItem
                            // constructor hides the clone, so the SetActive(true) below is what
                            // shows it.
                            var it = NGUITools.AddChild (grid.gameObject, items[0].gameObject);
                            item = new EvdevanYanItem (it);
                            items.Add (item);
                        }
                        item.gameObject.SetActive (true);
                        item.SetData (data[i], isMy);
                    }
                    else
                    {
                        items[i].gameObject.SetActive (false);
                    }
                }
                // Re-lays out the grid after rows were shown or hidden so that the active rows
                // close up.
                grid.Reposition ();
            }
        }

        /// <summary>
        /// Reached from row clicks through the singleton instance. The Unity object check returns
        /// early once the view's GameObject is destroyed.
        /// </summary>
        public void OnReplyZone (PCustomDataType.PZoneMessage zone)
        {
            if (!this.gameObject)
            {
                return;
            }
            // Messages from the local player can't be replied to; a notice is shown instead.
            if (zone.roleId == vo.MeVo.instance.Id)
            {
                com.game.Public.Message.MessageManager.Show (LanguageManager.GetWord ("CommunityEvdevanYanView_200"));
                return;
            }
            // The placeholder becomes a localized prefix followed by the author's name, and the
            // reply bar opens.
            inputReply.defaultText = LanguageManager.GetWord ("CommunityEvdevanYanView_300") + zone.name;
            reZone = zone;
            top_def.SetActive (false);
            top_reply.SetActive (true);
        }

        /// <summary>
        /// isMy picks owner or visitor buttons. btn_frend also needs findFriend to return null for
        /// uroleId. isMySev alone decides whether top_def is shown, overriding Init's default.
        /// </summary>
        internal void SetIsMy (bool isMy, bool isMySev, ulong uroleId)
        {
            this.isMy = isMy;
            this.isMySev = isMySev;
            btn_frend.SetActive (!isMy && Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend (uroleId) == null);
            btn_songhua.SetActive (!isMy);
            btn_dianzan.SetActive (!isMy);
            btn_fenxiang.SetActive (isMy);
            btn_guanli.SetActive (isMy);
            btnGiftAdd.SetActive(isMy);

            top_def.SetActive (isMySev);
        }

        /// <summary>
        /// Read only when a code 6 update rebinds the rows, so a change takes effect on the next
        /// list update.
        /// </summary>
        bool isMy = false;
        bool isMySev = false;


        #endregion

    }

    /// <summary>
    /// Wraps one pooled message row: it holds its widgets and the message it last showed, which its
    /// click handlers use.
    /// </summary>
    class EvdevanYanItem
    {

        UILabel labName;
        UILabel labAge;
        UILabel labSex;
        UILabel labDesc;
        UILabel labTime;

        UISprite spSex;
        GameObject image;

        public GameObject gameObject;

        PCustomDataType.PZoneMessage zone;


        Button btn_del;
        Button btn_rm;

        HeadSpriteIcon headSprite;

        UIWidgetContainer btn;


        /// <summary>
        /// Hides the row and wires its clicks. rm starts hidden, and the head icon component is
        /// added to "it" if missing.
        /// </summary>
        public EvdevanYanItem (GameObject obj)
        {
            gameObject = obj;
            obj.SetActive (false);
            labName = NGUITools.FindInChild<UILabel> (obj, "name");
            labAge = NGUITools.FindInChild<UILabel> (obj, "age");
            labSex = NGUITools.FindInChild<UILabel> (obj, "sex");
            spSex = NGUITools.FindInChild<UISprite> (obj, "sex/Sprite");
            labDesc = NGUITools.FindInChild<UILabel> (obj, "desc");
            labTime = NGUITools.FindInChild<UILabel> (obj, "time");
            btn_del = NGUITools.FindInChild<Button> (obj, "btn_del");
            btn_del.onClick = OnDelClick;
            btn = NGUITools.FindInChild<UIWidgetContainer> (obj, "btn");

            btn.onClick = OnBtnClick;

            btn_rm = NGUITools.FindInChild<Button> (obj, "rm");
            btn_rm.onClick = OnRmClick;
            btn_rm.SetActive (false);
            NGUITools.FindInChild<UIWidgetContainer> (obj, "btn_del/bg").onClick = OnDelBgClick;
            // A click on the row itself asks the view to reply to this message.
            obj.GetComponent<UIWidgetContainer> ().onClick = OnItemClick;

            headSprite = NGUITools.FindChild (obj, "it").AddMissingComponent<HeadSpriteIcon> ();
        }

        /// <summary>
        /// Second step of the two-step delete: btn reveals btn_del, and btn_del hides itself and
        /// deletes by zone.id.
        /// </summary>
        void OnDelClick (GameObject o)
        {
            btn_del.SetActive (false);
            Singleton<CommunityControl>.Instance.DelMessage (zone.id);
        }

        void OnBtnClick (GameObject o)
        {
            btn_del.SetActive (true);
        }

        /// <summary>
        /// Unlike btn_del, rm deletes in one click with no reveal step.
        /// </summary>
        void OnRmClick (GameObject o)
        {
            Singleton<CommunityControl>.Instance.DelMessage (zone.id);
        }

        /// <summary>
        /// Clicking the background under btn_del hides it again without deleting.
        /// </summary>
        void OnDelBgClick (GameObject o)
        {
            btn_del.SetActive (false);
        }

        void OnItemClick (GameObject o)
        {
            Singleton<CommunityEvdevanYanView>.Instance.OnReplyZone (zone);
        }

        /// <summary>
        /// rm and btn are never shown together.
        /// </summary>
        public void SetRm (bool show)
        {
            btn_rm.SetActive (show);
            btn.SetActive (!show);
        }


        /// <summary>
        /// Stores the message for the click handlers, then fills the labels.
        /// </summary>
        public void SetData (PCustomDataType.PZoneMessage zone, bool isMy)
        {
            this.zone = zone;
            labName.text = zone.name;
            // The age label is shown only when roleId is nonzero.
            NGUITools.SetActive (labAge, zone.roleId != 0);
            CommunityView.SetBirthday (labAge, zone.birthday);

            // Sex 1 gets the male symbol and sprite; every other value gets the female ones.
            labSex.text = zone.sex == 1 ? "♂" : "♀";
            spSex.spriteName = zone.sex == 1 ? "shequ_boydi" : "shequ_girldi";

            // With no replyName the text is the bare message. Otherwise a localized format
            // combines replyName and message.
            if (string.IsNullOrEmpty (zone.replyName))
            {
                labDesc.text = zone.message;
            }
            else
            {
                labDesc.text = string.Format (LanguageManager.GetWord ("CommunityEvdevanYanView_400"), zone.replyName, zone.message);
            }
            // Runs after labDesc.text is set, because it reads labDesc.processedText.
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion (labDesc, labDesc.processedText, false, 20);
            labTime.text = TimeUtil.GetTimeYyyymmddHhmm (zone.time);
            headSprite.SetInfo (zone.roleId, zone.job, zone.customIcon, true, false);
            // btn follows isMy here, so rebinding a row overrides the btn state that SetRm set.
            btn.SetActive (isMy);
        }
    }
}
