/*
 * Shows one player's community profile page and hosts its sub-panels: moments, message board,
 * tips, reply and the interactive popup. The OpenView overloads store the target roleId and any
 * one-shot jump request, then open the view. After opening, the view asks CommunityControl for
 * moments and profile data. The profile comes back through CommunityMode's dataUpdatedWithParam
 * with code 1, which fills the labels, decides own-page versus other-player mode and loads the
 * first moment and message pages. Later codes refresh single fields after edits. The roleId and
 * zoneInfoMsg fields are shared by every handler, and most handlers expect zoneInfoMsg to have
 * arrived first.
 */
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.RoleReborn;
using com.game.module.Role;
using com.game.module.test;
using com.game.module.takePhoto;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Proto;
using UnityEngine;

using MessageManager = com.game.Public.Message.MessageManager;
using Aliyun.OSS;
using com.game.vo;
using com.game.data;
using Com.Game.Module.Chat;

namespace com.game.module.Community
{
    /// <summary>
    /// 玩家动态
    /// </summary>
    class CommunityView : BaseView<CommunityView>
    {                
        private UILabel labName;
        private UILabel labLvl;
        private UILabel labGuild;
        private UILabel labAge;
        private UILabel labSex;
        private UILabel labAddress;
        private UILabel labConstellation;
        private UILabel labLover;
        private UISprite spSex;
        private UILabel labDesc;
        private UIWidgetContainer wcDesc;
        private UIWidgetContainer addImage;
        private GameObject objDescTip;

        /// <summary>
        /// Setting is shown only on the player's own page and follow only on another player's page;
        /// DataUpdatedWithParam switches them.
        /// </summary>
        private Button btn_setting;        
        private Button btn_follow;
        private UILabel labTitle;

        /// <summary>
        /// Head image component, shown in place of noneHead whenever a custom or under-review icon
        /// should be drawn.
        /// </summary>
        private HeadSpriteIcon roleAvatarImg;
        private GameObject noneHead;

        /***左边**/
        private UIToggle ckb_dongtai;
        private UIToggle ckb_redian;
        private UIToggle ckb_liuyan;
        private GameObject hhhd_liuyan;
        /// <summary>
        /// Emotion panel currently in use: the default panel from Init, or one passed to
        /// OpenEmotions by another view; EmotionOnClick hides this one.
        /// </summary>
        private GameObject emotionPkgView;//表情包view
        /// <summary>
        /// Default emotion panel, restored by OpenEmotions when no panel is passed.
        /// </summary>
        private GameObject defEmotionPkg;//表情包view
        /// <summary>
        /// Input that receives emotion codes; set only by OpenEmotions, so EmotionOnClick needs
        /// OpenEmotions to have run first.
        /// </summary>
        private UIInput msgInput;//留言input
        /***右边**/

        private ZoneInfoMsg_76_1 zoneInfoMsg;
        /// <summary>
        /// True when the viewed player is on the same server as the local player; gates the message
        /// board toggle and the clickable lover name.
        /// </summary>
        private bool isMySev;

        /// <summary>
        /// Player whose page is shown; set by the OpenView overloads before base.OpenView and
        /// compared against MeVo.instance.Id to pick own-page mode.
        /// </summary>
        private ulong roleId;
        /// <summary>
        /// One-shot request to switch to the message board once the profile arrives; cleared in
        /// DataUpdatedWithParam.
        /// </summary>
        private bool initOpenLiuyan;
        /// <summary>
        /// One-shot moment to open in detail after the view opens; HandleAfterOpenView requests it
        /// and resets it to 0 so a later open does not jump again.
        /// </summary>
        private uint initOpenMomentId;

        public CommunityView()
        {

        }
        public override string url
        {
            get { return "UI/Community/CommunityView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {                
                return true;
            }
        }

        public override int panelID
        {
            get { return 332; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        protected override void Init()
        {
            // 关闭按钮的事件
            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };

            ckb_dongtai = FindInChild<UIToggle>("left/ckb_dongtai");
            ckb_dongtai.onStateChange = OnDynamics;
            ckb_liuyan = FindInChild<UIToggle>("left/ckb_liuyan");
            ckb_liuyan.onStateChange = OnEvdevanYan;
            ckb_redian = FindInChild<UIToggle>("left/ckb_redian");
            ckb_redian.onStateChange = OnReDian;
            // The hot toggle is visible only on the player's own page; this reads roleId, which
            // the OpenView overloads assign before calling base.OpenView.
            ckb_redian.SetActive(roleId==MeVo.instance.Id);
            
            // Red-dot child of the message toggle, driven every frame by Update.
            hhhd_liuyan = NGUITools.FindChild(ckb_liuyan.gameObject, "hhhd");
                       

            // Each sub-view singleton is bound to its child object here and opened along with this
            // view; HandleBeforeCloseView closes the same five.
            Singleton<CommunityDynamicsView>.Instance.gameObject = FindChild("dongtai");
            Singleton<CommunityDynamicsView>.Instance.OpenView();

            Singleton<CommunityEvdevanYanView>.Instance.gameObject = FindChild("liuyan");
            Singleton<CommunityEvdevanYanView>.Instance.OpenView();

            Singleton<CommunityTipsView>.Instance.gameObject = FindChild("tips");
            Singleton<CommunityTipsView>.Instance.OpenView();

            Singleton<CommunityReplyView>.Instance.gameObject = FindChild("reply");
            Singleton<CommunityReplyView>.Instance.OpenView();

            Singleton<CommunityInteractiveView>.Instance.gameObject = FindChild("interactive");
            Singleton<CommunityInteractiveView>.Instance.OpenView();
            // The interactive popup starts hidden and is shown only from the lover-name click.
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(false);

            labName = FindInChild<UILabel>("name");
            labLvl = FindInChild<UILabel>("lvl");
            labGuild = FindInChild<UILabel>("guild");
            labConstellation = FindInChild<UILabel>("constellation");
            labLover = FindInChild<UILabel>("lover");
            labLover.GetComponent<UIWidgetContainer>().onClick = go =>
            {                
                // The lover name opens the interactive popup only for a partner on the same
                // server. Only id, name and server are known here, so the remaining arguments are
                // passed as empty strings and zeros.
                if (zoneInfoMsg.loveId > 0 && isMySev)
                {
                    Singleton<CommunityInteractiveView>.Instance.SetData(zoneInfoMsg.loveId,
                        zoneInfoMsg.name, (ushort)zoneInfoMsg.servId, string.Empty, 0, string.Empty, string.Empty, 0);
                    Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
                }
            };
            labAge = FindInChild<UILabel>("age");
            labSex = FindInChild<UILabel>("sex");
            spSex = FindInChild<UISprite>("sex/Sprite");
            labAddress = FindInChild<UILabel>("address");

            labDesc = FindInChild<UILabel>("desc");
            wcDesc = FindInChild<UIWidgetContainer>("desc");
            wcDesc.onClick = OnSetDesc;

            btn_setting = FindInChild<Button>("btn_setting");
            btn_setting.onClick = OnSetting;

            btn_follow = FindInChild<Button>("btn_follow");
            btn_follow.onClick = OnFollow;

            // Address and sex reuse OnSetting, so they open the settings view only on the player's
            // own page.
            FindInChild<UIWidgetContainer>("address").onClick = OnSetting;
            FindInChild<UIWidgetContainer>("sex").onClick = OnSetting;

            objDescTip = FindChild("desc/tip");

            //留言版
            labTitle = FindInChild<UILabel>("diban/title");

            //添加图片
            addImage = FindInChild<UIWidgetContainer>("addImage");
            addImage.onClick = OnAvatarOptionClick;

            // 头像处理
            roleAvatarImg = FindChild("head/RoleAvatarImg").AddMissingComponent<HeadSpriteIcon>();
            roleAvatarImg.gameObject.SetActive(false);

            noneHead = FindChild("head/none");
            noneHead.SetActive(true);

            emotionPkgView = FindInChild<Transform>("bq").gameObject;
            // Keeps the default emotion panel so OpenEmotions can fall back to it after another
            // view has substituted its own panel.
            defEmotionPkg = emotionPkgView;
            emotionPkgView.SetActive(false);
            // Only the default panel's buttons are wired here; initEmotions is public so other
            // panels can be wired the same way.
            initEmotions(emotionPkgView);
        }

        private void OnFollow(GameObject go)
        {
            Singleton<CommunityControl>.Instance.SetFollow(roleId);
        }
        /// <summary>
        /// Lets another view borrow the emotion picker: emotions are appended to the given input,
        /// shown in the given panel or in the default one when none is passed.
        /// </summary>
        public void OpenEmotions(UIInput input, GameObject emotionPkg = null)
        {
            msgInput = input;
            if (emotionPkg == null) emotionPkgView = this.defEmotionPkg;
            else emotionPkgView = emotionPkg;
            emotionPkgView.SetActive(true);
        }

        /// <summary>
        /// The mask handler closes the panel passed in as the parameter, not the field of the same
        /// name, so it hides the panel it was wired for even after OpenEmotions switches the field.
        /// Each child of bq_packge becomes a button using the ChatAtlas atlas at size 36.
        /// </summary>
        public void initEmotions(GameObject emotionPkgView)
        {
            //空白点击有效区域
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = (go) =>
            {
                emotionPkgView.SetActive(false);
            };
            var bq = NGUITools.FindInChild<Transform>(emotionPkgView, "bq_packge");
            UISprite spr = null;
            foreach (Transform child in bq)
            {
                spr = child.GetComponent<UISprite>();
                spr.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
                this.ResetSpriteSize(spr, 36);
                child.GetComponent<Button>().onClick = EmotionOnClick;

                // Records every emotion child name in ChatMode's emoDic table.
                Singleton<ChatMode>.Instance.emoDic[child.name] = true;
            }
        }
        private void EmotionOnClick(GameObject go)
        {
            // Closes whichever panel OpenEmotions last selected, then appends "/" plus the
            // button's object name to msgInput.
            emotionPkgView.SetActive(false);

            var text = "/" + go.name;

            // A characterLimit of 0 means no limit. Otherwise text that would overflow is dropped
            // whole: with limit 30 and 28 characters typed, a 3-character code would make 31 and
            // is not added.
            if (msgInput.characterLimit == 0 || (msgInput.value + text).Length <= msgInput.characterLimit)
                msgInput.value = msgInput.value + text;

        }
        /// <summary>
        /// Fixes the sprite's longer side to size and lets aspect ratio 1 drive the other side. A
        /// wide sprite is sized by height, a tall or square one by width. Nothing changes when the
        /// atlas has no sprite of that name.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            var file = sprite.atlas.GetSprite(sprite.spriteName);

            if (file != null)
            {
                if (file.width > file.height)
                {
                    sprite.aspectRatio = 1;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1;
                    sprite.width = size;
                }
            }
        }
        public override void Update()
        {
            // Polled every frame so the message-board red dot follows CommunityMode; OnEvdevanYan
            // clears the flag when the board is opened.
            hhhd_liuyan.SetActive(Singleton<CommunityMode>.Instance.IsShowZoneMessageTip);
        }
        /// <summary>
        /// Chooses between the head image and the placeholder. On the player's own page a server
        /// customIcon of "1" sets isShowSq, and the icon is then replaced with the local
        /// custom_icon. While the own head is not yet passed and isShowSq is set, the under-review
        /// form ("1" with the last flag true) is shown and the rest is skipped. Otherwise any
        /// non-empty customIcon is drawn and an empty one shows the placeholder.
        /// </summary>
        private void UpdateAvatar()
        {
            if (zoneInfoMsg == null)
                return;

            if (zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                //1.判断是否是第一次查看形象框                                
                if (zoneInfoMsg.customIcon == "1")
                {
                    MeVo.instance.isShowSq = true;
                }
                zoneInfoMsg.customIcon = MeVo.instance.custom_icon;
            }         

            bool hasSq = !string.IsNullOrEmpty(zoneInfoMsg.customIcon);

            if (zoneInfoMsg.roleId == MeVo.instance.Id && !MeVo.instance.MyHeadIconPass && MeVo.instance.isShowSq)//头像审核中
            {
                noneHead.SetActive(false);
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, "1", true, true);
                return;
            }
            noneHead.SetActive(!hasSq);
            roleAvatarImg.gameObject.SetActive(hasSq);
            if (hasSq)
            {
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, zoneInfoMsg.customIcon, true, false);
            }
        }

        private void OnSetDesc(GameObject go)
        {
            // Passes the current description text so the editor starts from it; the result comes
            // back as code 8.
            Singleton<CommunitySetDescView>.Instance.OpenView(labDesc.text);
        }

        private void OnSetting(GameObject go)
        {
            // Only the owner may edit profile settings; clicks on another player's page do
            // nothing.
            if (roleId != MeVo.instance.Id)
                return;
            Singleton<CommunitySettingView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Both requests answer asynchronously; the profile reply reaches DataUpdatedWithParam
            // as code 1.
            Singleton<CommunityControl>.Instance.GetZoneMomentsInfo();
            Singleton<CommunityControl>.Instance.GetInfo(roleId);
            
            //跳转动态
            if (initOpenMomentId > 0)
            {
                Singleton<CommunityControl>.Instance.GetZoneMomentsDetail(initOpenMomentId);
                initOpenMomentId = 0;
            }
        }
        
        /// <summary>
        /// Must stay paired with CancelUpdateHandler; a handler added here and not removed there
        /// would keep firing on a closed view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated += IconDataUpdate;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += RoleModeDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated -= IconDataUpdate;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= RoleModeDataUpdatedWithParam;
        }

        private void RoleModeDataUpdatedWithParam(object sender, int code, object param)
        {
            // Re-runs UpdateAvatar after an avatar upload so the own head switches to its new
            // state.
            if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }
        }

        private void IconDataUpdate(object sender, int code)
        {
            // Reacts only to CommunityMode: code 14 shows the under-review own head and code 15
            // shows the placeholder.
            if(sender == (object)Singleton<CommunityMode>.Instance)
            {
                if(code == 14)
                {
                    this.UpdateSqIcon();
                }else if(code == 15)
                {   
                    this.UpdateNone();
                }
            }
        }

        /// <summary>
        /// Acts only on the player's own page: shows the placeholder and hides the head image,
        /// while still passing the current icon to it.
        /// </summary>
        private void UpdateNone()
        {
            if(zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                noneHead.SetActive(true);
                roleAvatarImg.gameObject.SetActive(false);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, zoneInfoMsg.customIcon, true,false);
            }
        }

        /// <summary>
        /// Acts only on the player's own page: forces the under-review form of the head, the same
        /// call UpdateAvatar makes in that state.
        /// </summary>
        private void UpdateSqIcon()
        {
            if (zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                noneHead.SetActive(false);
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, "1", true, true);
            }
        }

        /// <summary>
        /// Dispatches on code. 1 carries the full ZoneInfoMsg_76_1; 12 refreshes the follow label;
        /// 8, 2, 3 and 4 carry a new note, sex, birthday and city after an edit. Any other code is
        /// ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                zoneInfoMsg = (ZoneInfoMsg_76_1)param;
                isMySev = zoneInfoMsg.servId == com.game.vo.MeVo.instance.servId;
                if (initOpenLiuyan)
                {
                    initOpenLiuyan = false;
                    // The message board switch is consumed once and happens only for a same-server
                    // player. It goes through a zero-delay timer rather than being set inside this
                    // handler.
                    if (isMySev) vp_Timer.In(0f, () =>
                    {
                        ckb_liuyan.value = true;
                    });
                }
                ckb_liuyan.SetActive(isMySev);


                labName.text = zoneInfoMsg.name;
                labGuild.text = zoneInfoMsg.guildName;
                // The level text is the reborn-and-level string from RoleRebornMode followed by a
                // localized suffix.
                labLvl.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)zoneInfoMsg.lvl) + LanguageManager.GetWord("CommunityView_1600");

                SetBirthday(labAge, zoneInfoMsg.birthday);
                SetSex(zoneInfoMsg.sex);
                SetCity(zoneInfoMsg.city);
                SetNote(zoneInfoMsg.note);

                // With no birthday (0) the constellation label is left unchanged.
                if (zoneInfoMsg.birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(zoneInfoMsg.birthday));
                }               
                
                 if(zoneInfoMsg.loveId > 0 && isMySev)
                {
                    // The [u] and [-] tags underline the name as a clickable link, matching the
                    // click condition in Init.
                    labLover.text = "[u]" + zoneInfoMsg.loveName + "[-]";
                }
                else if(zoneInfoMsg.loveId > 0)
                {
                    labLover.text = zoneInfoMsg.loveName;
                }
                else
                {
                    labLover.text = LanguageManager.GetWord("CommunityView_1500");
                }
               
                if (roleId == MeVo.instance.Id)
                {
                    labTitle.text = LanguageManager.GetWord("CommunityView_100");
                    btn_setting.SetActive(true);
                    btn_follow.SetActive(false);
                    addImage.SetActive(true);
                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(true);                    
                    Singleton<CommunityEvdevanYanView>.Instance.SetIsMy(true,isMySev,roleId);
                    // Own page: also turns on the owner-only controls and tells both sub-views
                    // they belong to the owner.
                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(1);
                }
                else
                {
                    labTitle.text = zoneInfoMsg.name + LanguageManager.GetWord("CommunityView_200");
                    btn_setting.SetActive(false);
                    btn_follow.SetActive(true);
                    objDescTip.SetActive(false);
                    addImage.SetActive(false);
                    // Removes the description's click component on another player's page so it can
                    // no longer open the editor; this view instance keeps that state until it is
                    // destroyed.
                    UnityEngine.Object.Destroy(wcDesc);
                                                                               
                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(false);                    
                    Singleton<CommunityEvdevanYanView>.Instance.SetIsMy(false, isMySev, roleId);
                    // Other player's page: hides the editing controls, marks both sub-views as not
                    // owned, loads that player's moments and refreshes the follow label.
                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(roleId);
                    UpdateBtnFollow();
                }
                UpdateAvatar();
                // Message pages load after the mode switch so the board gets the ownership set
                // just above.
                GetNextMessagePage();
            }
            else if (code == 12)
            {
                UpdateBtnFollow();
            }
            else if (code == 8)
            {
                string note = (string)param;
                SetNote(note);
            }
            else if (code == 2)
            {
                byte sex = (byte)param;
                SetSex(sex);
            }
            else if (code == 3)
            {
                uint birthday = (uint)param;
                SetBirthday(labAge, birthday);
                if (birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(birthday));
                }
            }
            else if (code == 4)
            {
                uint city = (uint)param;
                SetCity(city);
            }

        }

        private void UpdateBtnFollow()
        {
            if (zoneInfoMsg == null)
                return;
            // Picks the label from isFollow: 1 gives CommunityView_1700 and any other value
            // CommunityView_1800.
            btn_follow.label.text = zoneInfoMsg.isFollow == 1 ? LanguageManager.GetWord("CommunityView_1700") : LanguageManager.GetWord("CommunityView_1800");

        }

        public void GetNextMessagePage()
        {
            Singleton<CommunityMode>.Instance.GetNextMessagePage(roleId);
        }

        private void SetNote(string note)
        {
            labDesc.text = note;
            // The "add description" tip shows only while the note is null or empty.
            objDescTip.SetActive(string.IsNullOrEmpty(note));
        }

        /// <summary>
        /// City is packed as parent id * 10000 + child id, each looked up in SysCityVo. 110105
        /// gives parent 11 and child 105, shown as "parent-child". A value of 0 clears the label.
        /// Ids with no entry are skipped, and the "-" is added only when text is already present.
        /// </summary>
        private void SetCity(uint city)
        {
            if (city == 0)
            {
                labAddress.text = null;
                return;
            }

            uint pCityId = city / 10000;
            if (pCityId > 0)
            {
                var pCity = BaseDataMgr.instance.GetDataById<SysCityVo>(pCityId);
                if (pCity != null)
                {
                    labAddress.text = pCity.name;
                }
            }

            uint cCityId = city % 10000;
            if (cCityId > 0)
            {
                var cCity = BaseDataMgr.instance.GetDataById<SysCityVo>(cCityId);
                if (cCity != null)
                {
                    if (!string.IsNullOrEmpty(labAddress.text))
                        labAddress.text += "-";
                    labAddress.text += cCity.name;
                }
            }
        }

        public static void SetBirthday(UILabel labAge, uint birthday)
        {
            // A birthday of 0 means unset and clears the label; otherwise it is converted with
            // TimeUtil.GetTime and the age is taken against local now.
            labAge.text = birthday > 0 ? CalculateAgeCorrect(TimeUtil.GetTime(birthday), System.DateTime.Now).ToString() : null;
        }

        private void SetSex(byte sex)
        {
            // Only 1 gives the male symbol and sprite; every other value, 0 included, gives the
            // female ones.
            labSex.text = sex == 1 ? "♂" : "♀";
            spSex.spriteName = sex == 1 ? "shequ_boydi" : "shequ_girldi";
        }
        /// <summary>
        /// Counts whole years, dropping one when this year's birthday has not come yet. A year
        /// difference of 24, same month, today the 14th and birthday the 15th, gives 23. A birth
        /// date in the future is clamped to 0.
        /// </summary>
        private static int CalculateAgeCorrect(System.DateTime birthDate, System.DateTime now)
        {
            int age = now.Year - birthDate.Year;
            if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day)) age--;

            if (age < 0) age = 0;
            return age;

        }

        public string GetAtomFromBirthday(System.DateTime dtBirthDay)
        {
            // Encodes the date as month.day, so the fifth day of month 3 becomes 3.05 and day 25
            // of month 12 becomes 12.25. figure holds the start of each band, with 13.2 closing
            // the last one.
            float intTxt = System.Convert.ToSingle(dtBirthDay.ToString("M.dd"));
            float[] figure = { 1.2f, 2.2f, 3.21f, 4.21f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.23f, 11.21f, 12.22f, 13.2f };//划分星座之间的临界日期星座文本描述数组
            string[] text = new string[] { LanguageManager.GetWord("CommunityView_300"),LanguageManager.GetWord("CommunityView_400"),LanguageManager.GetWord("CommunityView_500"),LanguageManager.GetWord("CommunityView_600"),LanguageManager.GetWord("CommunityView_700"),LanguageManager.GetWord("CommunityView_800"),LanguageManager.GetWord("CommunityView_900")
            ,LanguageManager.GetWord("CommunityView_1000"),LanguageManager.GetWord("CommunityView_1100"),LanguageManager.GetWord("CommunityView_1200"),LanguageManager.GetWord("CommunityView_1300"),LanguageManager.GetWord("CommunityView_1400")};


            string strValue = string.Empty;
            // Returns the text of the band with figure[i] <= value < figure[i+1]. 3.05 stops at i
            // = 1 (2.2 to 3.21). A value below 1.2, such as 1.10, matches no band, so the loop
            // ends on i = 11 and returns the same text as 12.25.
            for (int i = 0; i < figure.Length - 1; i++)
            {
                strValue = text[i];
                if (figure[i] <= intTxt && figure[i + 1] > intTxt) break;
            }
            return strValue;
        }       

        void OnEvdevanYan(bool state)
        {
            if (state)
            {
                // Opening the board counts as reading it, so the red-dot flag is cleared here and
                // Update hides the dot.
                Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = false;//不用再判断是否显示红点
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
            }
            else
            {
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Hot and moments share one CommunityDynamicsView; hot shows it in SetHot mode. Turning
        /// hot off hides the panel only when the moments toggle is not on.
        /// </summary>
        void OnReDian(bool state)
        {
            if (state)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityDynamicsView>.Instance.SetHot();
            }else if (!ckb_dongtai.value)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
            }
            
        }
        /// <summary>
        /// Moments shows the shared panel in SetDef mode. Turning it off hides the panel unless the
        /// hot toggle is both visible and on; the hot toggle is hidden on other players' pages.
        /// </summary>
        void OnDynamics(bool state)
        {
            if (state)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityDynamicsView>.Instance.SetDef();
            }
            else if (!ckb_redian.gameObject.activeInHierarchy || !ckb_redian.value)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the sub-views before the base close. Clears CommunityMode's data last, so a
            // reopen starts from fresh requests.
            Singleton<CommunityDynamicsView>.Instance.CloseView();
            Singleton<CommunityEvdevanYanView>.Instance.CloseView();
            Singleton<CommunityTipsView>.Instance.CloseView();
            Singleton<CommunityReplyView>.Instance.CloseView();
            Singleton<CommunityInteractiveView>.Instance.CloseView();
            base.HandleBeforeCloseView();
            Singleton<CommunityMode>.Instance.ClearData();

        }
                
        /// <summary>
        /// Reopening while open closes first, then stores the target through the singleton instance
        /// so the one-shot message-board flag applies on the next profile reply.
        /// </summary>
        public void OpenView(ulong roleId, bool initOpenLiuyan = false)
        {
            if (IsOpened) CloseView();
            Singleton<CommunityView>.Instance._OpenView(roleId, initOpenLiuyan);
           
        }

        private void _OpenView(ulong roleId, bool initOpenLiuyan = false)
        {
            this.roleId = roleId;
            this.initOpenLiuyan = initOpenLiuyan;
            base.OpenView();
        }
        /// <summary>
        /// Same close-then-reopen as the other overload, but stores a moment id that
        /// HandleAfterOpenView opens in detail.
        /// </summary>
        public void OpenView(ulong roleId, uint initOpenMomentId)
        {
            if (IsOpened) CloseView();
            this.roleId = roleId;
            this.initOpenMomentId =  initOpenMomentId;
            base.OpenView();
        }

        private void OnAvatarOptionClick(GameObject obj)
        {
            // Choosing an avatar needs level 40 or vip 2; below both, a message formatted with 2
            // and 40 is shown instead.
            if (MeVo.instance.Level >= 40 || MeVo.instance.vip >= 2)
            {
                Singleton<AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40), MessageManager.ShowType.NORMAL);
            }
        }

        public void OnDongTai()
        {
            // The Unity object check makes this do nothing when the toggle has not been found by
            // Init or has been destroyed; setting value fires OnDynamics.
            if (ckb_dongtai)
            {
                ckb_dongtai.value = true;
            }
                
        }
    }
}
