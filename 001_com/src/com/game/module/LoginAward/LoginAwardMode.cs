using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// The monthly sign-in (29_3, 29_4), the activation code gift (29_2) and the reward of the
    /// split download (29_62). Requests go out through LoginAwardControl.
    /// </summary>
    public class LoginAwardMode : BaseMode<LoginAwardMode>
    {
        public readonly int UPDATE_SIGN = 1;
        public readonly int UPDATE_GETSIGNREAWARD = 2;
        public readonly int UPDATE_CODE_SUCCESS = 3;
        public readonly int UPDATE_SPLIT_REWARD = 4;

        /// <summary>times: the days signed this month (and the row of SysSignVo); status: 2 the next day can be signed, 1 today's reward can be taken again after a top-up, 3 all taken.</summary>
        public GiftSignInfoMsg_29_3 signInfo = new GiftSignInfoMsg_29_3();
        public List<PGoodsSimple> MediaGiftGoodsList = new List<PGoodsSimple>();
        public bool SplitStatus;

        public byte SignDay
        {
            get { return signInfo.times; }
        }

        public byte isPay
        {
            get { return signInfo.isPay; }
        }

        /// <summary>A day can be signed, or today's reward taken again once paid.</summary>
        public override bool ShowTips
        {
            get { return signInfo.status == 2 || (signInfo.status == 1 && signInfo.isPay != 0); }
        }

        public void ApplySignInfo()
        {
            Singleton<LoginAwardControl>.Instance.SendSignInfo();
        }

        /// <summary>On entering the world: the sign-in state, which the welfare hints read.</summary>
        public void OpenActivityOpenHint()
        {
            ApplySignInfo();
        }

        public void ApplyGetSignAward()
        {
            Singleton<LoginAwardControl>.Instance.SendGetSignAward();
        }

        public void ApplyActivationCode(ushort type, string code)
        {
            Singleton<LoginAwardControl>.Instance.SendActivationCode(type, code);
        }

        public void ApplyDownloadGift(uint id)
        {
            Singleton<LoginAwardControl>.Instance.SendDownloadGift(id);
        }

        public void UpdateSignInfo(GiftSignInfoMsg_29_3 msg)
        {
            signInfo = msg;
            DataUpdate(UPDATE_SIGN);
        }

        public void UpdateGetSignAward()
        {
            DataUpdate(UPDATE_GETSIGNREAWARD);
        }

        public void UpdateCodeGift(List<PGoodsSimple> goods)
        {
            MediaGiftGoodsList = goods;
            DataUpdate(UPDATE_CODE_SUCCESS);
        }

        public void UpdateSplitReward(bool state)
        {
            SplitStatus = state;
            DataUpdate(UPDATE_SPLIT_REWARD);
        }
    }
}
