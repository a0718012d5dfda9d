/*
 * Holds the client state for the challenge mode: the last info and result messages, the defending
 * robot converted into player attributes, the price list for extra attempts, and the live fight
 * flags. ShenMoDianControl passes server replies into UpdateChallengeInfo and UpdateBuyNum, which
 * then raise UPDATE_INFO or UPDATE_BUY_NUM. During a fight, setChallenger and CountdownArena
 * together decide when the challenger's AI is switched on. Update periodically reports the
 * challenger's HP and pet HP. SendChallengeResult reports the outcome until IsBattleEnd is set by
 * the result reply.
 */
using com.game.manager;
using com.game.data;
using Com.Game.Module;
using Com.Game.Module.Copy;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.debug;
using Proto;
using PCustomDataType;
using com.game.vo;
using com.game.Public.Confirm;
using UnityEngine;
using com.u3d.bases.display.character;

namespace com.game.module.ShenMoDian
{
    /// <summary>
    /// 神魔殿mode
    /// </summary>
    public class ShenMoDianMode : BaseMode<ShenMoDianMode>
    {
        #region const

        public const int UPDATE_INFO = 1001;
        public const int UPDATE_BUY_NUM = 1002;

        public const int CHALLENGE_NUM_MAX = 10;
        public const int CHALLENGE_BUY_NUM_MAX = 5;
        #endregion

        public ShenMoDianMode()
        {
            // Loads the diamond price list once, at construction. BuyNum picks an entry from it
            // based on infoMsg.countMax.
            buyNumCost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4602u).diam;
            _vsPlayerAttr = new PlayerVo();
        }

        #region field
        private PlayerVo _vsPlayerAttr;
        public PlayerVo vsPlayerAttr
        {
            get
            {
                return _vsPlayerAttr;
            }
        }
        public ChallengeGodInfoMsg_64_1 infoMsg;
        public ChallengeGodResultMsg_64_2 ResultMsg;

        public PlayerVo baseVsPlayerAttr { get; set; }
        uint[] buyNumCost;

        private bool _isBattleEnd;
        public bool IsBattleEnd
        {
            get { return _isBattleEnd; }
            set { _isBattleEnd = value; }
        }
        #endregion

        #region public function

        public void BuyNum()
        {
            // Equals countMax minus 5; for example, countMax 7 gives index 2 into buyNumCost.
            int dex = 5 - (CHALLENGE_NUM_MAX - Singleton<ShenMoDianMode>.Instance.infoMsg.countMax);

            // If the index is past the end of the price list, no prompt is shown.
            if(dex >= buyNumCost.Length)
                return;
            // The buy request is sent only after the player confirms the prompt showing the price.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ShenMoDianMode_100") + buyNumCost[dex] + LanguageManager.GetWord("ShenMoDianMode_200"), "OK_CANCEL", () =>
            {
                Singleton<ShenMoDianControl>.Instance.ReqBuyNum();
            });
        }

        public void UpdateBuyNum(byte max)
        {
            infoMsg.countMax = max;

            DataUpdate(UPDATE_BUY_NUM);
        }

        public void UpdateChallengeInfo(ChallengeGodInfoMsg_64_1 msg)
        {
            infoMsg = msg;

            // Only the first defender is used. With no defenders, the previous attribute objects
            // stay in place.
            if (infoMsg.defendRole.Count > 0)
            {
                var officalRole = infoMsg.defendRole[0];

                // Replaces the robot's trump list with a new List holding the same entries before
                // conversion.
                var list = new List<PTrumpActive>();
                for (int i = 0; i < officalRole.robot.trumpList.Count; i++)
                {
                    list.Add(officalRole.robot.trumpList[i]);
                }
                officalRole.robot.trumpList = list;
                // vsPlayerAttr and baseVsPlayerAttr each come from their own ToPlayerVo call on
                // the same robot.
                _vsPlayerAttr = VoUtils.ToPlayerVo(officalRole.robot);
                baseVsPlayerAttr = VoUtils.ToPlayerVo(officalRole.robot);

                // Both objects get Id uint.MaxValue and a fightCamp two above the local player's;
                // for example, camp 1 gives 3.
                _vsPlayerAttr.Id = baseVsPlayerAttr.Id = uint.MaxValue;
                _vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
            }
        }

        /// <summary>
        /// 定时上传血量
        /// </summary>
        /// <param name="force"></param>
        public void Update(bool force = false)
        {
            // Runs at most once every 5 seconds unless forced. nextTime advances even when the map
            // check then returns early, and force skips only the timer, not the map check.
            if (Time.time > nextTime || force)
            {
                nextTime = Time.time + 5;

                if (!MapParser.Instance.IsShenMoDian)
                {
                    return;
                }

                SendHpToServer();
            }
        }

        /// <summary>
        /// 倒计时结束
        /// </summary>
        public void CountdownArena()
        {
            // AI stays off during the 3-step countdown. The callback sets _isStarted and then
            // enables the current challenger's AI, if a challenger is set.
            _isStarted = false;
            PkStartCountdownControl.StartCountdown(3, () =>
            {
                _isStarted = true;
                if (challenger != null)
                {
                    challenger.Controller.AiController.SetAi(true);
                }
            });
        }

        PlayerDisplay challenger;
        bool _isStarted;

        /// <summary>
        /// 设置挑战者
        /// </summary>
        /// <param name="roleDisplay"></param>
        public void setChallenger(PlayerDisplay roleDisplay)
        {
            this.challenger = roleDisplay;

            if (this.challenger == null)
                return;

            // Matches the challenger's AI to whether the countdown has finished, so a challenger
            // set before or after the countdown ends up in the same state.
            if (_isStarted)
            {
                this.challenger.Controller.AiController.SetAi(true);
            }
            else
            {
                this.challenger.Controller.AiController.SetAi(false);
            }
        }

        float nextTime;

        /// <summary>
        /// 发送挑战结果
        /// </summary>
        /// <param name="result"></param>
        public void SendChallengeResult(byte result)
        {
            // Ignored once the result reply has marked the battle as ended.
            if (IsBattleEnd)
                return;

            var stream = Module_64.write_64_2(infoMsg.layer, result);
            AppNet.gameNet.send(stream);

            // Turns off body changing on the map once the result has been sent.
            Singleton<MapControl>.Instance.CanChangeBody = false;
        }

        /// <summary>
        /// 发送挑战者血量
        /// </summary>
        public void SendHpToServer()
        {        
            // Nothing is sent before the countdown ends or without a challenger. It is also
            // skipped when the challenger's vo is missing or at 0 HP.
            if (_isStarted && challenger != null)
            {
                var vo = challenger.GetMeVoByType<PlayerVo>();

                if (vo == null || vo.CurHp == 0)
                {
                    return;
                }

                // Each lingBaoList entry adds its current HP, group and set to the message.
                var petlist = vo.lingBaoList;
                var list = new List<PChallengeGodPetHp>();
                for (int i = 0; i < petlist.Count; i++)
                {
                    var hp = new PChallengeGodPetHp();
                    hp.hp = (uint)petlist[i].CurHp;
                    hp.group = petlist[i].group;
                    hp.set = petlist[i].set;
                    list.Add(hp);
                }
                var stream = Module_64.write_64_4(vo.CurHp,list);
                AppNet.gameNet.send(stream);
            }
        }
        #endregion
    }
}
