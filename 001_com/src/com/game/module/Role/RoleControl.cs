/*
 * Turns server messages into role state. Each handler reads its message from the packet stream,
 * shows the error and returns when a result code is non-zero, and writes the values into MeVo or
 * RoleMode. Where a handler raises a RoleMode change code, it does so after writing, so listeners
 * read the new values. NetListener ties each handler to its numeric command id, and the public
 * methods send the requests whose answers come back here.
 */
using com.game;
using com.game.module.test;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Module 3 role data: the player's own role (3_1), level-ups (3_11) and moneys (3_64) into MeVo, another
    /// role's info (3_3), the online-hook answer (3_65), the world level (3_52) and the equipment slots
    /// (14_2) into RoleMode; the titles (42_1, 42_2) and the diamonds spent (42_3).
    /// </summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        protected override void NetListener()
        {
            // Each numeric command id maps to exactly one handler below.
            AppNet.main.addCMD(769, new NetMsgCallback(ReceiveRoleInfo));
            AppNet.main.addCMD(771, new NetMsgCallback(ReceiveOtherInfo));
            AppNet.main.addCMD(779, new NetMsgCallback(ReceiveUpgrade));
            AppNet.main.addCMD(832, new NetMsgCallback(ReceiveAttrUpdate));
            AppNet.main.addCMD(833, new NetMsgCallback(ReceiveOnlineHook));
            AppNet.main.addCMD(3586, new NetMsgCallback(ReceiveEquipPos));
            AppNet.main.addCMD(821, new NetMsgCallback(ReceivePkMode));
            AppNet.main.addCMD(10753, new NetMsgCallback(ReceiveTitleList));
            AppNet.main.addCMD(10754, new NetMsgCallback(ReceiveTitlePutOnOff));
            AppNet.main.addCMD(788, new NetMsgCallback(ReceiveRevive));
            AppNet.main.addCMD(820, new NetMsgCallback(ReceiveWorldLevel));
            AppNet.main.addCMD(10755, new NetMsgCallback(ReceiveTitleConsumeDiam));
        }

        // The world level and the experience bonus (1/10000) of a role below it (the HUD's buff list).
        private void ReceiveWorldLevel(INetData data)
        {
            // No change code is raised, so readers see the new world level on their next read.
            RoleExpBuffMsg_3_52 msg = new RoleExpBuffMsg_3_52();
            msg.read(data.GetMemoryStream());
            RoleMode mode = Singleton<RoleMode>.Instance;
            mode.WorldLv = msg.worldLvl;
            mode.WorldLvExpAddPercent = msg.addPercent;
        }

        // The diamonds the hero has spent (the consume titles' tab of TitleView).
        private void ReceiveTitleConsumeDiam(INetData data)
        {
            TitleConsumeDiamMsg_42_3 msg = new TitleConsumeDiamMsg_42_3();
            msg.read(data.GetMemoryStream());
            MeVo.instance.consumeDiam = msg.consumeDiam;
        }

        /// <summary>The hero comes back to life (the answer to 3_20): full hp, on his feet at x, y (tiles, as 4_4), the revive window closed.</summary>
        private void ReceiveRevive(INetData data)
        {
            RoleReviveMsg_3_20 msg = new RoleReviveMsg_3_20();
            msg.read(data.GetMemoryStream());
            // A failed revive shows the error and leaves the hero as it is.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Answers for another role, or answers that arrive while the hero has no map avatar,
            // are ignored.
            if (msg.id != MeVo.instance.Id || AppMap.Instance.me == null)
            {
                return;
            }
            // Hp is refilled first. Then the avatar is placed, with both coordinates scaled by the
            // same factor, gets its foot shadow back and is switched at once to the idle action.
            MeVo.instance.CurHp = MeVo.instance.Hp;
            AppMap.Instance.me.Pos(msg.x * 0.62225395f, msg.y * 0.62225395f);
            AppMap.Instance.me.ShowFootShadow(true);
            AppMap.Instance.me.Controller.ACTControler.SetImmediately(ActionState.NAME_IDLE);
            Singleton<com.game.Public.Revive.ReviveView>.Instance.CloseView();
        }

        // Asks whether to buy vigour (paid in ingots); from says where it was asked.
        public void OpenBuyVigourTips(RoleMode.BuyVigourFrom from)
        {
            // The send runs only when the player confirms, and Cancel sends nothing; the message
            // and the confirm button use the same word.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ConfirmView.BuyVigourButton"), "BUY_VIGOUR", delegate
            {
                AppNet.gameNet.send(Module_3.write_3_40(1));
            }, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        public void RequestOtherInfo(ulong roleId)
        {
            AppNet.gameNet.send(Module_3.write_3_3(roleId));
        }

        private void ReceiveRoleInfo(INetData data)
        {
            RoleInfoMsg_3_1 msg = new RoleInfoMsg_3_1();
            msg.read(data.GetMemoryStream());
            PRoleAttr role = msg.role;
            // Id, name, level and job are copied before setAttrByPBase, and one UPDATE_ROLE_ATTR
            // notice follows all of them.
            MeVo.instance.Id = role.id;
            MeVo.instance.Name = role.name;
            MeVo.instance.Level = role.level;
            MeVo.instance.job = role.job;
            MeVo.instance.setAttrByPBase(role.attr);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR);
        }

        private void ReceivePkMode(INetData data)
        {
            RoleChangePkModeMsg_3_53 msg = new RoleChangePkModeMsg_3_53();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.pkMode = msg.pkMode;
            Singleton<RoleMode>.Instance.DataUpdate(8888);
        }

        private void ReceiveTitleList(INetData data)
        {
            TitleInfoMsg_42_1 msg = new TitleInfoMsg_42_1();
            msg.read(data.GetMemoryStream());
            RoleMode mode = Singleton<RoleMode>.Instance;
            // Both lists are replaced whole, not merged.
            mode.titleList = msg.ids;
            mode.titleTimeInfo = msg.lastInfo;
            mode.DataUpdate(mode.UPDATE_TITLE_LIST);
        }

        private void ReceiveTitlePutOnOff(INetData data)
        {
            TitlePutOnOffMsg_42_2 msg = new TitlePutOnOffMsg_42_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // op 1 wears the title, 0 takes it off: the worn titles are the hero's (MeVo).
            if (msg.op == 1 && !MeVo.instance.titleList.Contains(msg.titleId))
            {
                MeVo.instance.titleList.Add(msg.titleId);
            }
            else if (msg.op == 0)
            {
                MeVo.instance.titleList.Remove(msg.titleId);
            }
            // UPDATE_TITLE is raised for every successful answer, including one with an op other
            // than 0 or 1 that changed nothing.
            RoleMode mode = Singleton<RoleMode>.Instance;
            mode.DataUpdate(mode.UPDATE_TITLE);
        }

        // A level-up: the new level with the experience in it and the experience it needs.
        private void ReceiveUpgrade(INetData data)
        {
            RoleUpgradeMsg_3_11 msg = new RoleUpgradeMsg_3_11();
            msg.read(data.GetMemoryStream());
            RoleMode mode = Singleton<RoleMode>.Instance;
            // oldLevel is taken before MeVo.Level is overwritten; in the reverse order both would
            // hold the new level.
            mode.oldLevel = MeVo.instance.Level;
            mode.newLevel = msg.lvl;
            MeVo.instance.Level = msg.lvl;
            MeVo.instance.exp = msg.exp;
            MeVo.instance.expFull = msg.expFull;
            mode.DataUpdate(mode.PLAYER_UPGRADE_INFO);
        }

        // The role's changed moneys: each item a money type and its new amount; told once a message.
        private void ReceiveAttrUpdate(INetData data)
        {
            RoleAttrUpdateMsg_3_64 msg = new RoleAttrUpdateMsg_3_64();
            msg.read(data.GetMemoryStream());
            foreach (PItem item in msg.changeList)
            {
                // The wire type is cast straight to MoneyType, and each listed money is set before
                // the single UPDATE_FORTUNE notice.
                MeVo.instance.SetMoneyByType((StoreShopConst.MoneyType)item.type, item.value);
            }
            RoleMode mode = Singleton<RoleMode>.Instance;
            mode.DataUpdate(mode.UPDATE_FORTUNE);
        }

        private void ReceiveOtherInfo(INetData data)
        {
            RoleInfoOtherMsg_3_3 msg = new RoleInfoOtherMsg_3_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The role, its goods and its equipment are handed over together for RoleMode to
            // store.
            Singleton<RoleMode>.Instance.SetOtherInfo(msg.role, msg.goodsList, msg.equipList);
        }

        private void ReceiveOnlineHook(INetData data)
        {
            RoleOnlineHookMsg_3_65 msg = new RoleOnlineHookMsg_3_65();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only a successful answer notifies listeners.
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ONLINE_HOOK);
        }

        private void ReceiveEquipPos(INetData data)
        {
            SmeltGetEquipInfoMsg_14_2 msg = new SmeltGetEquipInfoMsg_14_2();
            msg.read(data.GetMemoryStream());
            Singleton<RoleMode>.Instance.SetEquipPos(msg.info);
        }
    }
}
