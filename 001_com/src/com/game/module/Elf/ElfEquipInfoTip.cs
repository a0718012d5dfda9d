/*
 * Shows a tip for one PElfEquip with use, refine, show and close buttons; it sits on the top UI
 * layer and is destroyed when closed. OpenView stores the item before opening the view. The
 * handlers read that item's id: use looks up the equip config and routes request10 to a control
 * chosen by equip type, refine opens EquipDestroyView, and show asks chat to display the item. A
 * global click handler closes the tip on clicks outside it unless the guide is showing; in every
 * other case it registers itself again after one yield.
 */
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections;
using UnityEngine;

namespace Com.Game.Module.Elf
{
    public class ElfEquipInfoTip : BaseView<ElfEquipInfoTip>
    {
        Button btn_close;
        Button btn_use;
        Button btn_ronglian;
        Button btn_show;

        UILabel name;
        UILabel grade;
        UILabel pos;
        UISprite touxiang;
        UISprite star;
        UIGrid refinestar;

        UITable table;
        /// <summary>
        /// The item being shown; the use and show handlers read its id.
        /// </summary>
        PElfEquip pgoods;

        UIGrid aattr;
        UILabel baseattr;
        UILabel addattr;
        UILabel shuoming;

        bool IsButtonTrue = false;
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override string url
        {
            get
            {
                return "UI/Elf/ElfEquipInfoTip.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        /// <summary>
        /// The item is stored before base.OpenView, and the handlers depend on it.
        /// </summary>
        public void OpenView(PElfEquip pgoods, bool b = true)
        {
            IsButtonTrue = b;
            this.pgoods = pgoods;

            base.OpenView();
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("close");
            btn_close.onClick = OnCloseClick;

            name = FindInChild<UILabel>("touxiang/skillname");
            grade = FindInChild<UILabel>("touxiang/grade");
            pos = FindInChild<UILabel>("touxiang/location");
            touxiang = FindInChild<UISprite>("touxiang");

            btn_use = FindInChild<Button>("Grid/use");
            btn_use.onClick = OnUseClick;

            btn_ronglian = FindInChild<Button>("Grid/ronglian");
            btn_ronglian.onClick = OnRLClick;

            btn_show = FindInChild<Button>("Grid/show");
            btn_show.onClick = OnShowClick;



            refinestar = FindInChild<UIGrid>("panel/refineStar");
            star = FindInChild<UISprite>("panel/refineStar/star");
            table = FindInChild<UITable>("panel/table");
            aattr = FindInChild<UIGrid>("panel/table/addattr/Grid");
            baseattr = FindInChild<UILabel>("panel/table/baseattr/lab_value");
            addattr = FindInChild<UILabel>("panel/table/addattr/Grid/lab_value");
            shuoming = FindInChild<UILabel>("panel/table/shuoming/lab_value");
        }

        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        /// <summary>
        /// 使用
        /// </summary>
        /// <param name="obj"></param>
        private void OnUseClick(GameObject obj)
        {
            // The equip type picks which control gets request10. Types other than 7 to 10 send
            // nothing, but the tip still closes.
            var data = BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo>(pgoods.id);
            if (data.type == 7)//翅膀
            {
                Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingControl>.Instance.request10(pgoods.id);
            }
            else if (data.type == 8)//坐骑
            {
                Singleton<MountAdvanceControl>.Instance.request10(pgoods.id);
            }
            else if(data.type == 9)//守护精灵
            {
                Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request10(pgoods.id);
            }
            else if (data.type == 10)//神兵
            {
                Singleton<com.game.module.ShenBing.ShenBingControl>.Instance.request10(pgoods.id);
            }
            CloseView();
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="obj"></param>
        private void OnShowClick(GameObject obj)
        {
            // Copied to a local so the confirm callbacks send the id read now.
            uint goodsId = pgoods.id;
            // Players in a guild choose between world and guild chat; everyone else goes straight
            // to world chat.
            if (com.game.vo.MeVo.instance.guildId > 0)
            {
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), () =>
                {
                    Singleton<Com.Game.Module.Chat.ChatControl>.Instance.ReqShowEquip(goodsId, Com.Game.Module.Chat.ChatType.World);
                }, LanguageManager.GetWord("TrumpInfoView_1900"), () =>
                {
                    Singleton<Com.Game.Module.Chat.ChatControl>.Instance.ReqShowEquip(goodsId, Com.Game.Module.Chat.ChatType.Guild);
                }, LanguageManager.GetWord("TrumpInfoView_1800"));
            }
            else
            {
                Singleton<Com.Game.Module.Chat.ChatControl>.Instance.ReqShowEquip(goodsId, Com.Game.Module.Chat.ChatType.World);
            }
        }

        /// <summary>
        /// 融炼
        /// </summary>
        /// <param name="obj"></param>
        private void OnRLClick(GameObject obj)
        {
            // Closes the chooser and this tip before opening EquipDestroyView with true.
            Singleton<ChoiceequipView>.Instance.CloseView();
            CloseView();
            Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance.OpenView(true);
        }

        IEnumerator AddGlobalClick()
        {
            // Yields once before the handler is registered.
            yield return 1;
            UICamera.SetUIGlobalClickHandler(this.OnGlobalClickHandler, false);
        }

        void OnGlobalClickHandler(GameObject e)
        {
            // Ignores clicks while the tip is closed or when there is no target.
            if (!IsOpened || e == null)
            {
                return;
            }
            // A click outside the tip closes it unless the guide is showing; a click inside, or
            // any click during the guide, registers the handler again through AddGlobalClick.
            if (!CommonMode.IsChild(gameObject, e) && !Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide)//! 为了功能引导不关闭界面
            {
                CloseView();
            }
            else
            {
                CoroutineManager.StartCoroutine(AddGlobalClick(), true);
            }
        }
    }
}
