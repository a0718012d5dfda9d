/*
 * Builds one shared record of another player's details from six source types: friend info, apply
 * entries, strangers, nearby players, chat messages and the chat basic-info reply. dataType is 1
 * when FriendMode.findFriend knows the role, 2 when findApplyList does, and 3 otherwise. The
 * PRelationInfo, PRelationApply and PStranger constructors fix that value by their type. The other
 * three look the role up in FriendMode, so their result depends on FriendMode's state at
 * construction time. Fields a source lacks take defaults, such as intimate 0, muse 0 or isOnline
 * true. Each constructor fills the fields first and then passes itself and its source to its
 * bridge.
 */
namespace Com.Game.Module.Friend
{
    using com.game.module.test;
    using Com.Game.Module.Chat;
    using PCustomDataType;
    using Proto;
    using XLua;

    [LuaCallCSharp, GCOptimize]
    public class TalkVo
    {
        public ulong roleId;
        public string name;
        public byte job;
        public ushort lvl;
        public bool isOnline;
        public byte vip;
        /// <summary>
        /// Taken from friend info when the role is found there, and 0 for every other source.
        /// </summary>
        public uint intimate;
        public ulong fightpoint;
        public string customIcon;
        public ushort photoFrame;
        /// <summary>
        /// Copied from the source's isMuse or musetype, or 0 where the source has no such field.
        /// </summary>
        public byte muse;
        /// <summary>
        /// 1, 2 or 3 as chosen in the constructors from the friend and apply lookups.
        /// </summary>
        public byte dataType;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge _c__Hotfix1_ctor;
        private static DelegateBridge _c__Hotfix2_ctor;
        private static DelegateBridge _c__Hotfix3_ctor;
        private static DelegateBridge _c__Hotfix4_ctor;
        private static DelegateBridge _c__Hotfix5_ctor;

        public TalkVo(PRelationApply data)
        {
            // These empty defaults are overwritten by the source values below, so a null source
            // name still ends up null.
            this.name = string.Empty;
            this.customIcon = string.Empty;
            // Apply entries are always type 2, with online set true and no intimacy.
            this.dataType = 2;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            this.isOnline = true;
            this.vip = data.vip;
            this.intimate = 0;
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
            this.photoFrame = data.photoFrame;
            this.muse = 0;
            // Runs after every field is set, so the bridge sees, and can overwrite, the filled
            // record.
            DelegateBridge bridge = TalkVo._c__Hotfix1_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }

        public TalkVo(PStranger data)
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            // Stranger entries are always type 3 but keep their own online and muse values.
            this.dataType = 3;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            this.isOnline = data.isOnline;
            this.vip = data.vip;
            this.intimate = 0;
            this.fightpoint = data.fightPoint;
            this.customIcon = data.customIcon;
            this.photoFrame = data.photoFrame;
            this.muse = data.isMuse;
            DelegateBridge bridge = TalkVo._c__Hotfix2_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }

        public TalkVo(ChatVo data)
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            // The friend check comes first, so a sender listed as both friend and applicant gets
            // type 1; info is kept for the intimacy and fight point below.
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.senderId);
            if (info != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.senderId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.senderId;
            this.name = data.senderName;
            this.job = data.senderJob;
            this.lvl = data.senderLvl;
            this.isOnline = true;
            this.vip = data.senderVip;
            this.intimate = (info != null) ? info.intimate : ((uint) 0);
            // The chat message carries no fight point, so non-friends get 0.
            this.fightpoint = (info != null) ? info.fightpoint : 0L;
            this.customIcon = data.senderCustomIcon;
            this.photoFrame = data.photoFrame;
            this.muse = data.musetype;
            DelegateBridge bridge = TalkVo._c__Hotfix3_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }

        public TalkVo(PRelationNear data)
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (info != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            this.isOnline = true;
            this.vip = data.vip;
            this.intimate = (info != null) ? info.intimate : ((uint) 0);
            // Fight point comes from the nearby entry itself, while intimacy still needs the
            // friend lookup.
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
            this.photoFrame = data.photoFrame;
            this.muse = 0;
            DelegateBridge bridge = TalkVo._c__Hotfix4_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }

        public TalkVo(ChatBasicInfoReqMsg_10_10 data)
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (info != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.roleName;
            this.job = data.roleJob;
            this.lvl = data.roleLvl;
            // This reply supplies its own online flag rather than defaulting to true.
            this.isOnline = data.isOnline;
            this.vip = data.roleVip;
            this.intimate = (info != null) ? info.intimate : ((uint) 0);
            this.fightpoint = data.fightPoint;
            this.customIcon = data.customIcon;
            this.photoFrame = data.photoFrame;
            this.muse = data.isMuse;
            DelegateBridge bridge = TalkVo._c__Hotfix5_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }

        public TalkVo(PRelationInfo data)
        {
            this.name = string.Empty;
            this.customIcon = string.Empty;
            this.dataType = 1;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            // Any nonzero value counts as online, e.g. 2 gives true.
            this.isOnline = (data.isOnline == 0) ? false : true;
            this.vip = data.vip;
            this.intimate = data.intimate;
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
            this.photoFrame = data.photoFrame;
            this.muse = data.isMuse;
            DelegateBridge bridge = TalkVo._c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
        }
    }
}
