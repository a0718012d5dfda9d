using com.game;
using System.IO;
using com.game.module.login;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.game.vo;
using com.game.module.map;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's role data beside MeVo: the equipment slots, the online-hook state, the last
    /// level-up, and the last other role looked at. RoleControl fills it from the server's replies.
    /// </summary>
    public partial class RoleMode : BaseMode<RoleMode>
    {
        public readonly int UPDATE_ROLE_ATTR = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_OTHER_INFO = 3;
        public readonly int UPDATE_ONLINE_HOOK = 4;
        public readonly int PLAYER_UPGRADE_INFO = 5;
        public readonly int UPDATE_FORTUNE = 6;
        public readonly int UPDATE_OTHER_EQUIP = 7;
        public readonly int UPDATE_TITLE_LIST = 8;
        public readonly int UPDATE_TITLE = 9;
        public readonly int Update_AVATAR_UPLOAD = 10;
        public readonly int UPDATE_AVATAR_IMAGE = 11;
        public readonly int UPDATE_AVATAR_DELETE = 12;

        // Where a vigour purchase was asked from.
        public enum BuyVigourFrom
        {
            DEFAULT
        }

        // While false (a story or a forced move), the player's own input does not steer the role.
        public static bool AllowControlSelf = true;

        // The world level and the experience bonus (in 1/10000) of a role below it.
        public uint WorldLv;
        public uint WorldLvExpAddPercent;

        // The titles owned, and the time-limited ones with their end (key: title id).
        public List<uint> titleList = new List<uint>();
        public List<PKeyValue> titleTimeInfo = new List<PKeyValue>();

        // The experience of the online hook so far.
        public uint exp;

        // Whether the head's red dot of the expressions shows.
        public bool ShowBQTips;

        // The worn pieces of each element, of the player and of the other role looked at.
        public int IceEquipNum;
        public int FireEquipNum;
        public int ThunderEquipNum;
        public int OtherIceEquipNum;
        public int OtherFireEquipNum;
        public int OtherThunderEquipNum;

        // The levels before and after the last level-up (3_11).
        public int oldLevel;
        public int newLevel;

        public List<PEquipPos> equipPos = new List<PEquipPos>();

        // The pieces worn (goods of repos 2).
        public List<PGoods> equipList = new List<PGoods>();

        // The other role of the last 3_3 answer, its goods and its equipment slots.
        public List<PRoleAttr> otherAttr = new List<PRoleAttr>();
        public List<PGoods> otherList = new List<PGoods>();
        public List<PEquipPos> otherEquipPos = new List<PEquipPos>();

        // The last online-hook state asked for: 1 on, 0 off.
        public byte onLineHookState;

        /// <summary>
        /// Asks for the equipment slots of every position (position 0).
        /// </summary>
        public void SGetEquipPosList()
        {
            AppNet.gameNet.send(Module_14.write_14_2(0));
        }

        public void SetEquipPos(List<PEquipPos> list)
        {
            // A place already known keeps its object with the new values: PolishView holds it and redraws from it on UPDATE_EQUIP.
            for (int i = 0; i < list.Count; i++)
            {
                PEquipPos known = GetEquipPos(list[i].pos);
                if (known == null) continue;
                foreach (var field in typeof(PEquipPos).GetFields()) field.SetValue(known, field.GetValue(list[i]));
                list[i] = known;
            }
            equipPos = list;
            DataUpdate(UPDATE_EQUIP);
        }

        public PEquipPos GetEquipPos(int pos)
        {
            return equipPos.Find(delegate(PEquipPos p) { return p.pos == pos; });
        }

        public void SetOtherInfo(List<PRoleAttr> attr, List<PGoods> goods, List<PEquipPos> equip)
        {
            otherAttr = attr;
            otherList = goods;
            otherEquipPos = equip;
            DataUpdate(UPDATE_OTHER_INFO);
        }

        // The sprite of a job's head: its icon id, the job then 1 (11, 21, 31), as the duels and guild teams name it.
        public string GetPlayerHeadSpriteName(int job)
        {
            return job + "1";
        }

        // The local file of a downloaded avatar or picture.
        public string GetAvatarImageFilePath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, "avatar", fileName);
        }

        // The local file of a picture that has been downloaded, or empty.
        public string HeadIconCheck(string fileName)
        {
            string path = GetAvatarImageFilePath(fileName);
            return File.Exists(path) ? path : string.Empty;
        }

        // A server's name from the server list, else its number.
        public string GetServerName(uint serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId((int)serverId);
            return info != null ? info.Name : serverId.ToString();
        }

        // The account binding of one channel's SDK: this client binds nothing.
        public bool TwCheckNeedBind()
        {
            return false;
        }

        public void TwBindUser(string tips)
        {
        }

        // Asks for another pk mode; RoleControl takes the answer (3_53) and tells code 8888.
        public void SetPKMode(byte mode)
        {
            AppNet.gameNet.send(Module_3.write_3_53(mode));
        }

        // The titles: the list (answer 42_1, UPDATE_TITLE_LIST), wearing one or not (42_2, UPDATE_TITLE).
        public void RequestTitleList()
        {
            AppNet.gameNet.send(Module_42.write_42_1());
        }

        public void PutOnTitle(uint titleId)
        {
            AppNet.gameNet.send(Module_42.write_42_2(1, titleId));
        }

        public void PutOffTitle(uint titleId)
        {
            AppNet.gameNet.send(Module_42.write_42_2(0, titleId));
        }

        // Asks to come back to life; type says how (RoleReviveMsg_3_20 answers).
        public void ReLife(byte type = 0)
        {
            AppNet.gameNet.send(Module_3.write_3_20(type));
        }

        /// <summary>
        /// state 1 starts the online hook, 0 stops it.
        /// </summary>
        public void UpdateOnLineHookState(int state)
        {
            onLineHookState = (byte)state;
            AppNet.gameNet.send(Module_3.write_3_65(onLineHookState));
        }

        /// <summary>The roles the chat marks with the custom tag (ChatMode_1000); no message of Proto names them yet.</summary>
        public readonly HashSet<ulong> zdyRoleIds = new HashSet<ulong>();

        public bool isZdy(ulong roleId)
        {
            return zdyRoleIds.Contains(roleId);
        }

        // The worn store of a goods message (5_1, repos 2): a piece takes the place of the one of
        // its id, a count of 0 takes it off.
        public void UpdateEquipList(List<PGoods> list)
        {
            foreach (PGoods goods in list)
            {
                equipList.RemoveAll(delegate(PGoods g) { return g.id == goods.id; });
                if (goods.count > 0) equipList.Add(goods);
            }
            DataUpdate(UPDATE_EQUIP);
        }

        // The worn pieces of an equipment set; 0 is the set worn now.
        public List<PGoods> GetCurEquipSetList(int set = 0)
        {
            byte cur = set == 0 ? MeVo.instance.EquipSet : (byte)set;
            return equipList.FindAll(delegate(PGoods g) { return g.set == cur; });
        }

        public List<PGoods> getCommonEquipList()
        {
            return GetCurEquipSetList();
        }

        public PGoods getEquipByPos(uint pos, int set)
        {
            return equipList.Find(delegate(PGoods g) { return g.pos == pos && g.set == set; });
        }

        public PGoods getEquipById(ulong id)
        {
            return equipList.Find(delegate(PGoods g) { return g.id == id; });
        }

        // Experience with the world-level bonus of a role below the world level.
        public uint GetWorldExpAdd(uint exp)
        {
            if (MeVo.instance.Level >= WorldLv)
            {
                return exp;
            }
            return (uint)(exp * (10000UL + WorldLvExpAddPercent) / 10000);
        }

        // The hero's mana as it changed in the fight (13_18, the charge the server keeps).
        public void SyncMpChange()
        {
            AppNet.gameNet.send(Module_13.write_13_18((ushort)MeVo.instance.CurMp));
        }

        // The hero turned: the server has no facing in its messages, so the hero's place is sent
        // again (4_6, in the cells MeControler sends them in).
        public void SendStatuChange()
        {
            Vector3 pos = AppMap.Instance.me.Controller.transform.position;
            Singleton<MapMode>.Instance.SendRolePoint((ushort)(pos.x * 1.6070609f), (ushort)(pos.z * 1.6070609f));
        }
    }
}
