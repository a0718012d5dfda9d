/*
 * Drives the top-left HUD of the main screen: the player's head, level, VIP level, combat power,
 * money, and HP/MP bars, plus a panel for the current monster or player target with a popup of
 * social actions for player targets. Init finds the child widgets and wires the buttons,
 * HandleAfterOpenView fills them in, and Update polls every frame for HP/MP, the target's distance
 * and HP, the VIP trial countdown and red dots. RegisterUpdateHandler subscribes to RoleMode,
 * VIPModel and MeVo events that refresh single parts, and CancelUpdateHandler removes the same
 * handlers. GetMonsterInfo and GetPlayerInfo write the shared target state (roleId, playerName,
 * MonsterInfo, PlayerInfo, isPlayer, otherCurHp). The popup handlers and Update read that state.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Chat;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.consts;
using com.game.module.Activity;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using LitJson;
using Com.Game.Module.TopList;
using Com.Game.Module.Friend;
using Assets.Scripts.com.game.module.Flower;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using static com.game.Main;
using Com.Game.Module.Manager;
using com.game.module.marry;
using com.game.module.RoleReborn;
using com.game.module.login;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.battle;
using com.game.module.HpMpFlow;
using com.game.module.StateLevel;
using com.game.module.Mall;
using com.game.module.fight.arpg;
using PCustomDataType;
using com.u3d.bases.display.character;

namespace com.game.module.main
{
    public class MainTopLeftView : BaseView<MainTopLeftView>
    {
        #region 玩家信息
        /// <summary>
        /// Static, so it holds for every instance. When true, GetMonsterInfo adds current/max HP
        /// after the bar count on multi-bar monsters.
        /// </summary>
        public static bool showHp = false;
        public Button btn_vip;
        public Button btn_head;
        public Button btn_othershead;
        public Button btnMarry;
        public Button btnQingRen;
        private HeadSpriteIcon headSprite;
        private GameObject othersheadSprite;
        private UILabel labLevel;
        private UILabel labZhuan;
        private UILabel labothersLevel;
        private UILabel labothersName;
        private UILabel labVip;
        /// <summary>
        /// Set true in HandleAfterOpenView and false in Init and HandleBeforeCloseView.
        /// UpdateRoleFight writes the combat power label only while it is true.
        /// </summary>
        private bool IsUIOpened;
        private ulong curFight;
        /// <summary>
        /// Latest fight point read by UpdateRoleFight; it is stored even while the view is closed.
        /// </summary>
        private ulong newFight;
        private uint addValue;
        private UILabel zhanliAdd;
        private List<int> curNums = new List<int>();
        private List<int> destNums = new List<int>();
        private UILabel _labZhanli;
        public Button btnBianQiang;
        private Button _btnAddLingShi;
        private Button _btnAddJinbi;
        private UILabel _labJinbi;
        private UILabel _labLingshi;
        private UILabel _labLingshiBind;
        private UISprite hhhd_vip;
        private UISprite hhhd_role;
        private UISprite hhhd_bq;
        private UISprite hhhd_hpmp;

        /// <summary>
        /// Money block that SetMoneyActive slides and fades.
        /// </summary>
        public GameObject moneyObj;
        #endregion
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Public access to the VIP trial tips object; updateVipHandler shows or hides it through
        /// this property.
        /// </summary>
        public GameObject VipTips
        {
            get
            {
                return vipTips;
            }
            set
            {
                vipTips = value;
            }
        }

        public GameObject goBtnHead;
        private GameObject goJuese;
        /// <summary>
        /// Popup of actions on the targeted player. OnOthersHeadClick opens it only for player
        /// targets, and the action handlers close it through setGNViewVisible(false).
        /// </summary>
        public GameObject tanchuang;
        private Button btn_gn_sl;
        private Button btn_gn_xxzl;
        private Button btn_add;
        private Button btn_flower;
        private Button btn_block;
        private Button btn_report;
        private Button btn_gn_close;
        private Button btn_personalZone;
        private Button btn_copy;
        public Button btn_panacea;
        public Button btn_hpmp;
        public UISprite panacea;
        private UISlider hpImg;
        private UISlider mpImg;
        private UISlider otherHp;
        private UISlider othersSheild;//攻击型血怪角色的护盾值
        private UISprite othershpImg;
        private UISprite othersBackImg;
        private UISprite zhujiemian_zl;
        private UILabel hpValue;
        private UILabel mpValue;
        private UILabel othersHpValue;
        private UILabel othersSheildValue;
        private UILabel othersHpValuePer;
        private UILabel labClickName;
        private UILabel labClickLvl;
        private HeadSpriteIcon clickPhoto;
        private GameObject vipTips;
        /// <summary>
        /// Time.time after which Update may run the next showTime tick, which keeps the countdown
        /// at one tick per second.
        /// </summary>
        private float nextShowTipsTimeVip = 0f;
        private UILabel vipTipsTimeLabel;
        /// <summary>
        /// VIP table row loaded in Init with key 4. Update compares its exp against VIPModel.exp to
        /// decide whether the trial countdown runs.
        /// </summary>
        private SysVipInfoVo vipInfoVo;

        private UILabel lab_BtnMarryName;
        /// <summary>
        /// isPlayer and isMonster are always set as a pair, one true and one false, by
        /// GetPlayerInfo and GetMonsterInfo.
        /// </summary>
        private bool isPlayer;
        private bool isMonster;
        /// <summary>
        /// roleId and playerName are set only in GetPlayerInfo, so the popup actions apply to the
        /// last player that was targeted.
        /// </summary>
        private ulong roleId;
        private string playerName;
        private MonsterVo MonsterInfo;
        private PlayerVo PlayerInfo;

        protected override void Init()
        {
            // AttributeTipsView is opened before any widget lookup. Its Start is called later in
            // HandleAfterOpenView.
            Singleton<AttributeTipsView>.Instance.OpenView();

            zhujiemian_zl = FindInChild<UISprite>("juese/zhujiemian_zl/zhujiemian_zl (1)");
            hpImg = FindInChild<UISlider>("juese/hp");
            mpImg = FindInChild<UISlider>("juese/mp");
            hpValue = FindInChild<UILabel>("juese/hp/value");
            mpValue = FindInChild<UILabel>("juese/mp/value");

            btn_vip = FindInChild<Button>("juese/btn_vip");
            vipTips = FindChild("juese/vipTips");
            vipTipsTimeLabel = FindInChild<UILabel>("juese/vipTips/remainTimeLabel");
            vipTipsTimeLabel.color = ColorConst.WHITE_COLOR;
            // The trial tips stay hidden until updateVipHandler receives code 2 or Update's VIP
            // checks show them.
            vipTips.SetActive(false);

            btn_head = FindInChild<Button>("btn_head");
            panacea = FindInChild<UISprite>("btn_panacea/background");
            NGUITools.SetActive(panacea, false);

            lab_BtnMarryName = this.FindInChild<UILabel>("btn_marrry/name");
            btnQingRen = FindInChild<Button>("btn_QingRen");
            btnQingRen.onClick = delegate(GameObject o)
            {
                Singleton<LoverTopListView>.Instance.OpenView();
            };

            btnMarry = FindInChild<Button>("btn_marrry");
            btnMarry.onClick = delegate (GameObject o)
            {
                Singleton<MarryLifeView>.Instance.OpenView();
            };
            // Hidden at start; the one-second block in Update decides whether it is shown.
            btnMarry.SetActive(false);
            otherHp = FindInChild<UISlider>("btn_Otherhead/hp");
            othersSheild = FindInChild<UISlider>("btn_Otherhead/sld");
            // The shield bar stays hidden until SetShieldBarValue is given positive current and
            // max values.
            othersSheild.SetActive(false);
            othersSheildValue = FindInChild<UILabel>("btn_Otherhead/sld/value");
            othershpImg = FindInChild<UISprite>("btn_Otherhead/hp/img");
            othersHpValue = FindInChild<UILabel>("btn_Otherhead/hp/value");
            othersHpValuePer = FindInChild<UILabel>("btn_Otherhead/hp/value1");
            labothersLevel = FindInChild<UILabel>("btn_Otherhead/level");
            labothersName = FindInChild<UILabel>("btn_Otherhead/nameBg/name");
            btn_othershead = FindInChild<Button>("btn_Otherhead");
            // Every popup button is bound here. setGNViewVisible later rebinds btn_block between
            // blocking and unblocking.
            btn_othershead.onClick = OnOthersHeadClick;
            tanchuang = FindChild("btn_Otherhead/tanchuang");
            othersBackImg = FindInChild<UISprite>("btn_Otherhead/hp/back");
            NGUITools.SetActive(othersBackImg, false);
            btn_gn_sl = FindInChild<Button>("btn_Otherhead/tanchuang/btn_siliao");
            btn_gn_sl.onClick = OnPrivateChatClick;
            btn_gn_xxzl = FindInChild<Button>("btn_Otherhead/tanchuang/btn_xiangxi");
            btn_gn_xxzl.onClick = XXZLOnClick;
            btn_add = FindInChild<Button>("btn_Otherhead/tanchuang/btn_add");
            btn_add.onClick = AddOnClick;
            btn_flower = FindInChild<Button>("btn_Otherhead/tanchuang/btn_flower");
            btn_flower.onClick = SendFlowerOnClick;
            btn_block = FindInChild<Button>("btn_Otherhead/tanchuang/btn_pingbi");
            btn_block.onClick = BlockOnClick;
            btn_report = FindInChild<Button>("btn_Otherhead/tanchuang/btn_jubao");
            btn_report.onClick = ReportOnClick;
            btn_gn_close = FindInChild<Button>("btn_Otherhead/tanchuang/btn_close");
            btn_gn_close.onClick = GnCloseOnClick;
            btn_copy = FindInChild<Button>("btn_Otherhead/tanchuang/btn_fuzhi");
            btn_copy.onClick = CopyOnClick;
            btn_personalZone = FindInChild<Button>("btn_Otherhead/tanchuang/btn_PersonalZone");
            btn_personalZone.onClick = onPersonalZoneClick;

            // AddMissingComponent returns the existing HeadSpriteIcon or adds one, so SetInfo can
            // be called on it safely in GetPlayerInfo.
            clickPhoto = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("btn_Otherhead/tanchuang/photo"));
            labClickLvl = FindInChild<UILabel>("btn_Otherhead/tanchuang/photo/lvl");
            labClickName = FindInChild<UILabel>("btn_Otherhead/tanchuang/photo/name");

            // MainTrailer gets this child as its object. Its OpenView and CloseView in
            // HandleAfterOpenView and HandleBeforeCloseView act on it.
            MainTrailer.Instance.gameObject = FindChild("trailer");

            labVip = FindInChild<UILabel>("juese/btn_vip/Label");

            headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("btn_head/background"));
            // Kept as a plain GameObject because the component on it changes: GetMonsterInfo
            // removes HeadSpriteIcon and GetPlayerInfo adds it back.
            othersheadSprite = FindChild("btn_Otherhead/background");
            goJuese = FindChild("juese");

            labLevel = FindInChild<UILabel>("juese/level");
            labZhuan = FindInChild<UILabel>("juese/level/zhuan");

            _btnAddLingShi = FindInChild<Button>("money/lingshi");
            _btnAddJinbi = FindInChild<Button>("money/huangjin");
            _labJinbi = FindInChild<UILabel>("money/huangjin/value");
            _labLingshi = FindInChild<UILabel>("money/lingshi/value");
            _labLingshiBind = FindInChild<UILabel>("money/lingshi_bd/value");

            btnBianQiang = FindInChild<Button>("btn_bq");
            btn_panacea = FindInChild<Button>("btn_panacea");
            btn_panacea.SetActive(false);
            btn_hpmp = FindInChild<Button>("hpmp");

            // PKModeView gets its object from this view. ShowJuese toggles it together with the
            // role block.
            PKModeView.Instance.gameObject = FindChild("PKMode");
            moneyObj = FindChild("money");
            btnBianQiang.onClick = BianQiangOnClick;
            btn_panacea.onClick = PanaceaOnClick;
            _btnAddLingShi.onClick = AddLingShiClick;
            _btnAddJinbi.onClick = GoldBoxBtnClick;
            btn_hpmp.onClick = OnHpMpClick;

            goBtnHead = FindChild("btn_head");
            btn_head.onClick = HeadOnClick;
            btn_vip.onClick = VipOnClick;

            _labZhanli = FindInChild<UILabel>("juese/zhanli/zhanli");
            zhanliAdd = FindInChild<UILabel>("zhanliItem");

            // Red-dot sprites under four buttons. They are hidden here, and the one-second block
            // in Update sets them from the module flags.
            hhhd_vip = NGUITools.FindInChild<UISprite>(btn_vip.gameObject, "hhhd");
            hhhd_role = NGUITools.FindInChild<UISprite>(btn_head.gameObject, "hhhd");
            hhhd_bq = NGUITools.FindInChild<UISprite>(btnBianQiang.gameObject, "hhhd");
            hhhd_hpmp = NGUITools.FindInChild<UISprite>(btn_hpmp.gameObject, "hhhd");

            NGUITools.SetActive(hhhd_vip, false);
            NGUITools.SetActive(hhhd_role, false);
            NGUITools.SetActive(hhhd_bq, false);
            NGUITools.SetActive(hhhd_hpmp, false);

            // Asks for VIP data at startup. The answer arrives through VIPModel.dataUpdated, which
            // updateVipHandler handles.
            VIPControl.Instance.getVipInfo();
            IsUIOpened = false;

            // The target panel starts hidden; otherCurHp is 0, so Update keeps it hidden until a
            // target with HP is set.
            btn_othershead.SetActive(false);
            // The VIP button is removed in these configuration modes.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK||GameConfig.IS_BANSHU)
            {
                btn_vip.SetActive(false);
            }

            vipInfoVo = BaseDataMgr.instance.GetVIPInfoVo(4);
        }
        /// <summary>
        /// Both branches tween alpha between 1 and 0 and the local y between 55 and 95 over 0.5 s,
        /// with the arguments in reverse order. They keep the current x and z.
        /// </summary>
        public void SetMoneyActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(moneyObj, 1, 0, 0.5f, true);
                Vector3 pos = moneyObj.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(moneyObj, new Vector3(pos.x, 55, pos.z), new Vector3(pos.x, 95, pos.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(moneyObj, 0, 1, 0.5f, true);
                Vector3 pos = moneyObj.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(moneyObj, new Vector3(pos.x, 95, pos.z), new Vector3(pos.x, 55, pos.z), 0.5f, true);
            }
        }

        /// <summary>
        /// The shield bar is visible only when both values are positive. The early return on a zero
        /// value avoids dividing by zero. Example: 30 and 120 give a fill of 0.25 and the label
        /// "30/120".
        /// </summary>
        public void SetShieldBarValue(int CurShielDef, int MaxShielDef)
        {
            if (othersSheild == null)
            {
                return;
            }
            othersSheild.gameObject.SetActive(CurShielDef > 0 && MaxShielDef > 0);
            if (CurShielDef == 0 || MaxShielDef == 0)
            {
                return;
            }
            othersSheild.value = CurShielDef / (float)MaxShielDef;
            othersSheildValue.text = CurShielDef + "/" + MaxShielDef;
        }

        public void ShowJuese(bool isShow)
        {
            // The role block and the PK mode widget are always shown or hidden together.
            goJuese.SetActive(isShow);
            PKModeView.Instance.gameObject.SetActive(isShow);
        }

        private void BianQiangOnClick(GameObject go)
        {
            // Clears the flag before the view opens, so the next one-second refresh in Update
            // hides the red dot on this button.
            Singleton<RoleMode>.Instance.ShowBQTips = false;
            Singleton<IWantStrong.IWantStrongView>.Instance.OpenView();
        }

        private void PanaceaOnClick(GameObject go)
        {
        }

        private void OnHpMpClick(GameObject go)
        {
            Singleton<HpMpFlowView>.Instance.OpenView(false);
        }

        private void ChengHaoBtnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            StateLevelMenuView.Instance.OpenViewStateLevel();
        }

        private void VipOnClick(GameObject go)
        {
            // Closes every other view before the VIP view opens on tab 0. HeadOnClick works the
            // same way for the role view.
            ViewManager.CloseAllView();
            Singleton<VIPView>.Instance.OpenView(0);
        }

        private void HeadOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<RoleView>.Instance.OpenView();
        }

        private void ChongzhiOnClick(GameObject go)
        {
        }

        private void OnPrivateChatClick(GameObject go)
        {
            // Uses roleId from the last GetPlayerInfo. Like the other popup actions, it then
            // closes the popup.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId);
            setGNViewVisible(false);
        }

        private void XXZLOnClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(roleId);
            setGNViewVisible(false);
        }

        private void AddOnClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
            setGNViewVisible(false);
        }

        private void SendFlowerOnClick(GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(roleId);
            setGNViewVisible(false);
        }

        private void BlockOnClick(GameObject go)
        {
            // The localized format gets playerName. The block request is sent only from the OK
            // callback, while the popup closes at once.
            string format = LanguageManager.GetWord("ChatView_5600");
            string str = string.Format(format, playerName);
            ConfirmMgr.Instance.ShowOkCancelAlert(str, "OK_CANCEL", delegate () {
                Singleton<ChatMode>.Instance.SendBlockPlayer(roleId, playerName, true);
            });
            setGNViewVisible(false);
        }

        private void CopyOnClick(GameObject go)
        {
            // Copies the target's name and shows a toast confirming it.
            AppNet.main.CopyToClickboard(playerName);
            setGNViewVisible(false);
            MessageManager.Show(LanguageManager.GetWord("ChatView_8300"), MessageManager.ShowType.NORMAL);
        }

        private void ReportOnClick(GameObject go)
        {

            // The popup stays open while the confirm dialog is shown and is hidden by the cancel
            // callback. The OK callback only sends the report.
            string format = LanguageManager.GetWord("ChatView_5800");
            string str = string.Format(format, playerName);
            ConfirmMgr.Instance.ShowCommonAlert(str, "OK_CANCEL", delegate () {
                Singleton<ChatMode>.Instance.SendReportPlayer(roleId, playerName);
            }, LanguageManager.GetWord("ConfirmView.Ok"), delegate () {
                setGNViewVisible(false);
            }, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void GnCloseOnClick(GameObject go)
        {
            setGNViewVisible(false);
        }

        private void onPersonalZoneClick(GameObject go)
        {
            Singleton<global::com.game.module.Community.CommunityView>.Instance.OpenView(roleId, false);
            setGNViewVisible(false);
        }

        //设置顶右菜单，聊天按钮击中打开显示窗口
        public void setGNViewVisible(bool visible, bool isChatMsg = false)
        {
            // Besides showing or hiding the popup, this relabels and rebinds the block button on
            // every call. If roleId is on the block list, the button gets an unblock caption and
            // RemoveBlockClick; otherwise it gets a block caption and BlockOnClick. Because
            // onClick is assigned rather than added, only one of the two handlers is bound at a
            // time. GameConst.IsIdPlayTw selects which pair of captions is used.
            tanchuang.SetActive(visible);
            if (Singleton<ChatMode>.Instance.FindBlockListById(roleId) != null)
            {
                if (GameConst.IsIdPlayTw())
                {
                    btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_8100");
                }
                else {
                    btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_5000");
                }
                btn_block.onClick = RemoveBlockClick;
            }
            else
            {
                if (GameConst.IsIdPlayTw())
                {
                    btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_8200");
                }
                else
                {
                    btn_block.FindInChild<UILabel>("lab").text = LanguageManager.GetWord("ChatView_5100");
                }
                btn_block.onClick = BlockOnClick;
            }
        }

        private void RemoveBlockClick(GameObject go)
        {
            RemoveBlock(roleId);
            setGNViewVisible(false);
        }

        /// <summary>
        /// 解除屏蔽
        /// </summary>
        /// <param name="roleId"></param>
        public void RemoveBlock(ulong roleId)
        {
            // The roleId parameter hides the field, so any id can be unblocked. The request is
            // sent only if the player confirms.
            string cancelAlert = LanguageManager.GetWord("ChatView_5700");
            ConfirmMgr.Instance.ShowOkCancelAlert(cancelAlert, "OK_CANCEL", delegate () {
                Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(roleId, true);
            });
        }

        private void AddLingShiClick(GameObject go)
        {
            UIGuideConst.openByUIGuideID(41);
        }

        private void GoldBoxBtnClick(GameObject go)
        {
            Singleton<CommonMode>.Instance.OpenPanel(388);
        }

        public void AddVigourBtnClick(GameObject go)
        {
            Singleton<RoleControl>.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.DEFAULT);
        }

        //打开临时玩家信息界面
        private void OnOthersHeadClick(GameObject go)
        {
            // Clicks on a monster target do nothing; only player targets open the popup.
            if (isPlayer)
            {
                tanchuang.SetActive(true);
            }
        }

        #region 处理怪物信息
        private int num = 0;//波动的情况
        /// <summary>
        /// Sprite names for the stacked HP bars, indexed by bar number minus one. GetMonsterInfo
        /// rebuilds it; with one bar it keeps its earlier value.
        /// </summary>
        private string[] hpNames = new string[] { };
        /// <summary>
        /// One-second throttle for the red dots and the marriage buttons in Update.
        /// </summary>
        private float nextShowTipsTime = 0f;
        /// <summary>
        /// Shows a monster target and splits its max HP into hp_count stacked bars, each with its
        /// own sprite. The top bar shows the HP left in the current bar, and the label shows how
        /// many bars remain.
        /// </summary>
        public void GetMonsterInfo(MonsterVo temp)
        {
            // Removes the player head component that GetPlayerInfo adds, so the monster's UISprite
            // can be set directly below.
            if (othersheadSprite.GetComponent<HeadSpriteIcon>() != null)
            {
                NGUITools.RemoveComponent<HeadSpriteIcon>(othersheadSprite);
            }
            num = temp.MonsterVO.hp_count;
            tanchuang.SetActive(false);
            // For these two ids the head uses a player portrait from the CommonIcon atlas. The
            // robot name with its last three characters removed is compared with the player's own
            // name. On a match the player's own job is used; otherwise the lover's job from the
            // friend list is used. If the lover is not found the method returns here, and the bars
            // and labels keep their previous content.
            if (temp.MonsterVO.id == 982001 || temp.MonsterVO.id == 982002)
            {
                global::UIAtlas mainatlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                othersheadSprite.GetComponent<UISprite>().atlas = mainatlas;
                string name = temp.robot.name.Substring(0, temp.robot.name.Length - 3);
                if (name == MeVo.instance.Name)
                {
                    othersheadSprite.GetComponent<UISprite>().spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
                }
                else
                {
                    PRelationInfo lover = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
                    if (lover == null)
                    {
                        return;
                    }
                    othersheadSprite.GetComponent<UISprite>().spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(lover.job);
                }
            }
            else
            {
                othersheadSprite.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                othersheadSprite.GetComponent<UISprite>().spriteName = temp.Icon.ToString();
            }
            // A max HP of zero is logged and the method returns before any division, so the panel
            // keeps its earlier values.
            if (temp.Hp == 0)
            {
                UnityEngine.Debug.Log("怪物血量为0,怪物id:" + temp.Id + " || " + temp.monsterId + "||" + (temp.MonsterVO != null ? temp.MonsterVO.id.ToString() : " + 111"));
                return;
            }
            ulong Hp = temp.Hp;
            ulong curHp = temp.CurHp;
            int c = temp.MonsterVO.hp_count;
            // For 2 to 6 bars a fixed sprite sequence is chosen. For a single bar the sprite
            // always resolves to hp8 further down, whatever hpNames holds.
            switch (c)
            {
                case 6:
                    hpNames = new string[] { "hp8", "hp7", "hp3", "hp6", "hp5", "hp4" };
                    break;

                case 5:
                    hpNames = new string[] { "hp8", "hp7", "hp3", "hp6", "hp4" };
                    break;

                case 4:
                    hpNames = new string[] { "hp8", "hp3", "hp6", "hp4" };
                    break;

                case 3:
                    hpNames = new string[] { "hp8", "hp3", "hp4" };
                    break;

                case 2:
                    hpNames = new string[] { "hp8", "hp4" };
                    break;
            }
            // Past six bars the six names repeat. Example: c = 8 gives hp8, hp7, hp3, hp6, hp5,
            // hp4, hp8, hp7.
            if (c > 6)
            {
                string[] names = new string[] { "hp8", "hp7", "hp3", "hp6", "hp5", "hp4" };
                var list = new List<string>();
                for (int i = 0; i < c; i++)
                {
                    list.Add(names[i % names.Length]);
                }
                hpNames = list.ToArray();
            }

            // HP per bar, rounded up. Example: Hp = 1000 and c = 3 give 333.3, which becomes 334.
            ulong everyHp = (ulong)Mathf.CeilToInt((float)Hp / c);

            // hpindex counts full bars first, then becomes the number of bars that still hold HP.
            // Example: curHp = 700 gives 700 / 334 = 2 with restHp 32, so hpindex becomes 3 and
            // the top bar holds 32.
            int hpindex = 0;
            if (everyHp != 0)
                hpindex = (int)(curHp / everyHp);

            ulong restHp = curHp % everyHp;

            // Percentage of max HP with one decimal; 700 of 1000 gives "70.0%".
            othersHpValuePer.text = string.Format("{0:f1}%", (float)curHp / (float)Hp * 100);
            if (restHp != 0)
            {
                hpindex = hpindex + 1;
            }
            else if (curHp != 0)
            {
                restHp = everyHp;
            }
            // Maps hpindex into 1..c, with a multiple of c mapped to c. The result is capped at
            // the number of names and then made zero-based. Example: c = 3 and hpindex = 3 give
            // index 2, so the top bar is hp4 and hp3 shows behind it. hpindex = 1 gives index 0,
            // so the top bar is hp8 with no back bar. hpindex = 0 gives index -1, which also falls
            // to hp8.
            int index = hpindex % c;
            index = (index == 0 && hpindex > 0) ? c : index;
            if (index > hpNames.Length)
            {
                index = hpNames.Length;
            }
            index--;
            // The back sprite is the next bar down, drawn behind the top bar so it shows through
            // as the top bar drains.
            int backIndex = index - 1;
            if (index <= 0)
            {
                NGUITools.SetActive(othersBackImg, false);
                othershpImg.spriteName = "hp8";
            }
            else
            {
                othershpImg.spriteName = hpNames[index];
                if (backIndex >= 0)
                {
                    NGUITools.SetActive(othersBackImg, true);
                    othersBackImg.spriteName = hpNames[backIndex];
                }
                else
                {
                    NGUITools.SetActive(othersBackImg, false);
                }
            }
            // Fill of the top bar; 32 of 334 gives about 0.096.
            float percent = restHp * 1f / everyHp;
            MonsterInfo = temp;
            isMonster = true;
            isPlayer = false;
            otherHp.value = percent;
            // A single-bar monster shows no count. Otherwise the count of remaining bars is shown,
            // for example "×3".
            if (c == 1)
            {
                //数字1为也无意义不显示
                othersHpValue.text = string.Empty;
            }
            else
            {
                if (showHp)
                {
                    othersHpValue.text = "×" + hpindex + "   " + MonsterInfo.CurHp + "/" + MonsterInfo.Hp;
                }
                else
                {
                    othersHpValue.text = "×" + hpindex;
                }
            }


            // Update hides the target panel whenever this value is zero.
            otherCurHp = MonsterInfo.CurHp;
            // If Level is 0, the level shown falls back to lvl.
            if (MonsterInfo.Level == 0)
            {
                labothersLevel.text = "lv." + MonsterInfo.lvl;
            }
            else
            {
                labothersLevel.text = "lv." + MonsterInfo.Level;
            }
            labothersName.text = MonsterInfo.Name;
            SetShieldBarValue(MonsterInfo.CurSheldDef, MonsterInfo.MaxShielDef);//设置怪物防护盾
        }

        public void PlayerDeath(PlayerVo temp)
        {
            // Only the player currently shown in the panel is cleared; the comparison is by
            // reference.
            if (PlayerInfo != temp)
            {
                return;
            }
            PlayerInfo = null;
            btn_othershead.SetActive(false);
        }
        /// <summary>
        /// 获取其他玩家信息。
        /// </summary>
        public void GetPlayerInfo(PlayerVo temp)
        {
            // Player counterpart of GetMonsterInfo. It switches the head to the CommonIcon atlas
            // and re-adds the HeadSpriteIcon that GetMonsterInfo removes.
            global::UIAtlas mainatlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            othersheadSprite.GetComponent<UISprite>().atlas = mainatlas;
            HeadSpriteIcon othersIcon = NGUITools.AddMissingComponent<HeadSpriteIcon>(othersheadSprite);
            othersIcon.SetInfo(temp.Id, temp.job, temp.custom_icon, false, false);

            PlayerInfo = temp;
            isPlayer = true;
            isMonster = false;
            otherHp.value = (float) PlayerInfo.CurHp / (float) PlayerInfo.Hp;
            otherCurHp = PlayerInfo.CurHp;
            // A player with a red name gets the hp8 bar sprite; any other player gets hp4. Players
            // always show a single bar with no count label.
            if (temp.IsRedName)
            {
                othershpImg.spriteName = "hp8";
            }
            else
            {
                othershpImg.spriteName = "hp4";
            }
            labothersLevel.text = VoUtils.GetLevelString((uint) PlayerInfo.Level)[0];
            othersHpValue.text = string.Empty;
            labothersName.text = PlayerInfo.Name;
            // The HP fraction is rounded to two decimals before it is scaled, so the label shows
            // about whole percent; 0.6789 becomes 0.68.
            othersHpValuePer.text = Math.Round(((float) PlayerInfo.CurHp/(float) PlayerInfo.Hp), 2) * 100 + "%";
            if (isPlayer)
            {
                // These fields are what the popup actions use. The popup's portrait, level and
                // name are filled in here too.
                roleId = PlayerInfo.Id;
                playerName = PlayerInfo.Name;
                labClickLvl.text = VoUtils.GetLevelString((uint) PlayerInfo.Level)[0];
                labClickName.text = playerName;
                clickPhoto.SetInfo(PlayerInfo.Id, PlayerInfo.job, PlayerInfo.custom_icon, false, false);
            }
        }

        public void ClearOthersHpInfo()
        {
            // Clears only the head atlas and the text labels. It neither hides the panel nor
            // resets the bars or target state.
            othersheadSprite.GetComponent<UISprite>().atlas = null;
            labothersLevel.text = string.Empty;
            othersHpValue.text = string.Empty;
            labothersName.text = string.Empty;
        }
        #endregion

        /// <summary>
        /// Full refresh when the view opens. updateGrade(false) redraws the level without the
        /// level-up task and SDK side effects.
        /// </summary>
        private void updateInfo()
        {
            panacea.spriteName = "L_lingyao4";
            headSprite.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false, false);
            updateVipInfo();
            updateGrade(false);
            UpdateRoleFight(true);
        }

        private void UpdateRoleFight(bool bForce)
        {
            newFight = MeVo.instance.FightPoint;
            if (!IsUIOpened)
            {
                return;
            }
            // The label is written only while the view is open. HandleAfterOpenView sets
            // IsUIOpened before updateInfo runs, so the first refresh does draw it.
            _labZhanli.text = StringUtils.formatFight(newFight);
        }

        private void updateGrade(bool upgrade = true)
        {
            // Only a real level-up reaches this block. If the task finish effect is playing, the
            // level-up is left pending through hasLevelUp; otherwise TaskControl.LevelUp runs at
            // once.
            if (upgrade)
            {
                if (Singleton<TaskControl>.Instance.IsFinishEfffectPlaying)
                {
                    Singleton<TaskControl>.Instance.hasLevelUp = true;
                }
                else
                {
                    TaskControl.Instance.LevelUp();
                }

                // On Android and iOS the role's level, money, VIP, guild and time fields are sent
                // to the SDK as a JSON string.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    JsonData version = new JsonData();
                    // Explicit casts to long, double and int match the types LitJson's JsonData
                    // accepts implicitly.
                    version["serverId"] = (long)MeVo.instance.serverId;
                    version["roleName"] = MeVo.instance.Name;
                    version["level"] = MeVo.instance.Level;
                    version["roleId"] = MeVo.instance.Id.ToString();
                    version["serverName"] = LoginMode.Instance.serverName;
                    version["diamond"] = (double)MeVo.instance.diamond;
                    version["vipLevel"] = (int)MeVo.instance.vip;
                    version["gold"] = (double)MeVo.instance.gold;
                    version["guildName"] = MeVo.instance.guildName;
                    version["regTime"] = (long)MeVo.instance.regTime;
                    version["serverTime"] = ServerTime.Instance.Timestamp;
                    MySDKManager.SDKRoleUpgrade(JsonMapper.ToJson(version));
                }
            }
            // The level label is refreshed in both modes.
            SetName();
        }

        public void SetName()
        {
            int lvl = MeVo.instance.Level;
            // The Unity object check skips the update while the label is missing or destroyed. The
            // level label shows the level within the current rebirth, and the rebirth label is
            // visible only after a rebirth.
            if (labLevel) {
                labLevel.text = Singleton<RoleRebornMode>.Instance.GetLv(lvl).ToString();
                if (Singleton<RoleRebornMode>.Instance.IsReborn(lvl))
                {
                    labZhuan.text = Singleton<RoleRebornMode>.Instance.GetReborn(lvl).ToString();
                    NGUITools.SetActive(labZhuan, true);
                }
                else
                {
                    NGUITools.SetActive(labZhuan, false);
                }
            }
        }

        private void updateVipInfo()
        {
            labVip.text = MeVo.instance.vip.ToString();
            // Also re-evaluates the mall's VIP red-dot flag, which the one-second block in Update
            // reads.
            Singleton<MallMode>.Instance.CheckVipRedPoint();
        }

        /// <summary>
        /// One tick of the VIP trial countdown, run at most once per second from Update. Each call
        /// takes one second off enjoyVipRemainTime.
        /// </summary>
        void showTime()
        {
            MeVo.instance.vip = 4;
            VIPModel.Instance.enjoyVipRemainTime -= 1;
            int seconds = (int)VIPModel.Instance.enjoyVipRemainTime;
            // At expiry the tips are hidden and the top-up view opens. The real VIP level then
            // comes from exp. An exp of 0 gives level 0. Otherwise the first row whose exp range
            // [row.exp, next row.exp) holds exp is used, and the last row is used if no earlier
            // row matches. Example with row exps 0, 100 and 500: an exp of 250 picks the second
            // row.
            if (seconds <= 0)
            {
                vipTipsTimeLabel.text = "[FF0001]00:00:00[-]";
                vipTips.SetActive(false);

                //弹出冲值补足心仪达人在身边界面
                Singleton<VIPSupTipView>.Instance.OpenView();
                //显示当前红钻vip等级
                var list = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (VIPModel.Instance.exp == 0)
                    {
                        MeVo.instance.vip = 0;
                        updateVipInfo();
                        break;
                    }
                    else if ((i + 1) == list.Count)
                    {
                        MeVo.instance.vip = (byte)list[i].vip;
                        updateVipInfo();
                        break;
                    }
                    else if (VIPModel.Instance.exp >= list[i].exp && VIPModel.Instance.exp < list[i + 1].exp)
                    {
                        MeVo.instance.vip = (byte)list[i].vip;
                        updateVipInfo();
                        break;
                    }
                }
            }
            else
            {
                // While time remains, the label shows the localized prefix followed by the
                // remaining time as mm:ss.
                vipTipsTimeLabel.text = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("MainTopLeftView_100") + TimeUtil.GetTimeMmss(seconds) + "[-]");
            }
        }

        /// <summary>
        /// Current HP, max HP, current MP and max MP as last drawn. Update redraws a bar only when
        /// one of its pair changes.
        /// </summary>
        private ulong[] hmdata = new ulong[4] { 0, 0, 0, 0 };
        private ulong otherCurHp = 0;
        private bool ShowGuild;
        /// <summary>
        /// Photo frame id last drawn; Update reloads the frame icon only when MeVo reports a
        /// different id.
        /// </summary>
        private ushort photoFrameid;

        public override void Update()
        {
            // Runs every frame, so the target panel stays hidden while no target with HP is set
            // and closes as soon as the target reaches 0 HP.
            if (otherCurHp <= 0)
            {
                DamageCheck.Instance.ShowOtherHead = false;
                btn_othershead.SetActive(false);
            }

            if (Time.time > nextShowTipsTime)
            {
                //每隔一秒刷新一下
                nextShowTipsTime = Time.time + 1f;
                NGUITools.SetActive(hhhd_vip, Singleton<MallMode>.Instance.VipRedPoint);
                NGUITools.SetActive(hhhd_bq, Singleton<RoleMode>.Instance.ShowBQTips);
                NGUITools.SetActive(hhhd_hpmp, Singleton<HpMpFlowMode>.Instance.ShowTips);

                // The marriage button shows on wild maps at level 40 or above while FirstMarry is
                // set. The lover ranking button shows on wild maps only when the marriage button
                // is hidden, FirstMarry is not set and the ranking activity flag is on.
                btnMarry.SetActive(MapParser.Instance.IsWildMap && MeVo.instance.Level >= 40 && Singleton <MarryMode>.Instance.FirstMarry);
                btnQingRen.SetActive(MapParser.Instance.IsWildMap && !btnMarry.gameObject.activeSelf && !Singleton<MarryMode>.Instance.FirstMarry
                    && Singleton<RankMode>.Instance.m_IsShowTopMarryActivity);
            }

            if (hmdata[0] != MeVo.instance.CurHp || hmdata[1] != MeVo.instance.Hp) {
                hpImg.value = (float)MeVo.instance.CurHp / (float)MeVo.instance.Hp;
                hpValue.text = VoUtils.GetHpStringValue(MeVo.instance.CurHp) + "/" + VoUtils.GetHpStringValue(MeVo.instance.Hp);
                // On that one map, an HP below a fifth of max is raised to a quarter of max.
                if (MeVo.instance.mapId==30001&& (float)MeVo.instance.CurHp < ((float)MeVo.instance.Hp) * 0.2f) {
                    MeVo.instance.CurHp = (ulong)(MeVo.instance.Hp * 0.25f);
                }
                hmdata[0] = MeVo.instance.CurHp;
                hmdata[1] = MeVo.instance.Hp;
            }

            if (hmdata[2] != MeVo.instance.CurMp || hmdata[3] != MeVo.instance.Mp)
            {
                mpImg.value = (float)MeVo.instance.CurMp / (float)MeVo.instance.Mp;
                mpValue.text = MeVo.instance.CurMp + "/" + MeVo.instance.Mp;
                hmdata[2] = MeVo.instance.CurMp;
                hmdata[3] = MeVo.instance.Mp;
            }

            if (MonsterInfo != null)
            {
                // On maps of type 1 or 4, a target 20 or more units away is dropped and the panel
                // is hidden. The same rule is applied to player targets below.
                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 1
                    || BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 4)
                {
                    if (UnityEngine.Vector3.Distance(MeVo.instance.PointPos, MonsterInfo.PointPos) >= 20)
                    {
                        DamageCheck.Instance.ShowOtherHead = false;
                        btn_othershead.SetActive(false);
                        MonsterInfo = null;
                    }
                }
            }
            if (PlayerInfo != null)
            {
                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 1
                    || BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 4)
                {
                    if (UnityEngine.Vector3.Distance(MeVo.instance.PointPos, PlayerInfo.PointPos) >= 20)
                    {
                        DamageCheck.Instance.ShowOtherHead = false;
                        btn_othershead.SetActive(false);
                        PlayerInfo = null;
                    }
                }
            }
            //判断红钻vip等级
            if (VIPModel.Instance.exp < vipInfoVo.exp && VIPModel.Instance.enjoyVipRemainTime > 0)
            {
                //当前游戏vip等级
                MeVo.instance.vip = 4;
                // While exp is below the threshold row and trial time remains, the shown VIP level
                // is set to 4 every frame and the label is refreshed.
                updateVipInfo();
            }
            // The trial tips are hidden once exp reaches the threshold or the VIP level is 0.
            if (VIPModel.Instance.exp >= vipInfoVo.exp || MeVo.instance.vip == 0)
            {
                vipTips.SetActive(false);
            }
            // The countdown runs only when nextShowTipsTimeVip has passed and the trial condition
            // holds with the VIP level at 4.
            if ((Time.time > nextShowTipsTimeVip) && VIPModel.Instance.exp < vipInfoVo.exp && VIPModel.Instance.enjoyVipRemainTime > 0
                && MeVo.instance.vip == (byte)4)
            {
                nextShowTipsTimeVip = Time.time + 1f;
                showTime();
            }

            if (MeVo.instance.photoFrameID != photoFrameid)
            {
                photoFrameid = MeVo.instance.photoFrameID;
                var photoFrame = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(photoFrameid);
                // If no wardrobe row exists for the id, resource 0 is passed.
                zhujiemian_zl.SetPhotoFrameIcon(photoFrame != null ? photoFrame.resource_id : 0);
            }
        }

        #region 协议更新
        public override void RegisterUpdateHandler()
        {
            // These subscriptions must match CancelUpdateHandler exactly, so that a closed view
            // receives no model callbacks.
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
            Singleton<VIPModel>.Instance.dataUpdated += updateVipHandler;
            MeVo.instance.DataUpdated += UpdatePetInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
            Singleton<VIPModel>.Instance.dataUpdated -= updateVipHandler;
            MeVo.instance.DataUpdated -= UpdatePetInfoHandler;
        }

        /// <summary>
        /// Only the first pet of the local player is considered, and only the pet-HP code leads to
        /// an action.
        /// </summary>
        private void UpdatePetInfoHandler(object sender, int code)
        {
            if (AppMap.Instance.me == null)
            {
                return;
            }

            var petList = AppMap.Instance.me.PetList;
            if (petList.Count > 0)
            {
                var petDisplay = petList[0];
                var trumpVo = petDisplay.GetMeVoByType<TrumpVo>();

                if (MeVo.DataMyPetHpUpdate == code)
                {
                    UpdatePetHp(trumpVo);
                }
                if (MeVo.DataMyPetSummon == code)
                {

                }
            }
            else
            {

            }
        }

        private void UpdatePetHp(TrumpVo trumpVo = null)
        {
            if (trumpVo == null)
            {
                var petList = AppMap.Instance.me.PetList;
                if (petList.Count > 0)
                {
                    var petDisplay = petList[0];
                    trumpVo = petDisplay.GetMeVoByType<TrumpVo>();
                }
            }

            if (trumpVo != null)
            {

            }
        }

        private void updateVipHandler(object sender, int code)
        {
            // Code 1 refreshes the VIP label; code 2 shows or hides the trial tips according to
            // VIPModel.isShowSup.
            if (code == 1)
            {
                updateVipInfo();
            }
            else if (code == 2)
            {
                VipTips.SetActive(VIPModel.Instance.isShowSup);
            }
        }

        private void updateDataHandler(object sender, int code)
        {
            // Routes role events by code: a level-up to updateGrade, an attribute change to the
            // fight and VIP labels, and a fortune change to the money labels.
            if (RoleMode.Instance.PLAYER_UPGRADE_INFO == code)
            {
                updateGrade();
            }
            else if (RoleMode.Instance.UPDATE_ROLE_ATTR == code)
            {
                UpdateRoleFight(false);
                updateVipInfo();
            }
            else if (RoleMode.Instance.UPDATE_FORTUNE == code)
            {
                updateWealth();
            }
        }

        private void updateWealth()
        {
            // From 1,000,000 gold upward, the preformatted DiamStr is shown instead of the raw
            // number.
            if (MeVo.instance.gold >= 1000000)
            {
                _labJinbi.text = MeVo.instance.DiamStr;
            }
            else
            {
                _labJinbi.text = MeVo.instance.gold.ToString();
            }
            _labLingshi.text = MeVo.instance.diamond.ToString();
            _labLingshiBind.text = MeVo.instance.bindingDiamond.ToString();
        }
        #endregion

        /// <summary>
        /// 需子类重写 执行打开界面后的功能
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Must come before updateInfo so that UpdateRoleFight writes the combat power label.
            IsUIOpened = true;
            updateInfo();
            updateWealth();
            Singleton<AttributeTipsView>.Instance.Start();
            Singleton<PKModeView>.Instance.OpenView();
            // On maps of type 7 the whole HUD object is deactivated, while the remaining setup
            // still runs.
            if (MapParser.Instance.MapVo.type == 7)
            {
                gameObject.SetActive(false);
            }
            UpdatePetHp();
            // The trailer opens only on scene maps with subtype 1 or 2.
            if (MapParser.Instance.MapVo.type == MapType.SCENE)
            {
                if (MapParser.Instance.MapVo.subtype == 1 ||
                     MapParser.Instance.MapVo.subtype == 2)
                {
                    Singleton<MainTrailer>.Instance.OpenView();
                }
            }
        }


        /// <summary>
        /// 需子类重写 执行关闭界面前的功能
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // The PK widget and the trailer close together with this view.
            Singleton<PKModeView>.Instance.CloseView();
            IsUIOpened = false;
            // Stops and destroys the tweens on the combat power gain label, then hides it, so an
            // earlier animation does not carry into the next open.
            var zhanliTweenPositon = zhanliAdd.GetComponent<TweenPosition>();
            if (null != zhanliTweenPositon)
            {
                zhanliTweenPositon.StopAllCoroutines();
                UnityEngine.Object.Destroy(zhanliTweenPositon);
            }
            var zhanliTweenScale = zhanliAdd.GetComponent<TweenScale>();
            if (zhanliTweenScale != null)
            {
                zhanliTweenScale.StopAllCoroutines();
                UnityEngine.Object.Destroy(zhanliTweenScale);
            }

            MainTrailer.Instance.CloseView();
            NGUITools.SetActive(zhanliAdd, false);
        }

    }

}
