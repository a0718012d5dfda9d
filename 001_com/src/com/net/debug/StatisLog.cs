/*
 * Reports tutorial progress steps to the server through LoginControl, each step at most once per
 * locally stored flag. Step ids are ushort constants. Game hooks each call SendNewbieStep with a
 * fixed id: opening certain views, moving, attacking, using a skill of type 4, playing a story, a
 * boss death on one map, and finishing an experience dungeon. Because of the flag check, a hook
 * can be called repeatedly and only its first call reaches LoginControl.
 */
using com.game;
using com.game.Public.LocalVar;
using com.game.module.test;
using com.game.module.login;
using com.game.module.Mall;
using com.game.module.TurnPlate;
using com.game.module.LoginAward;
using com.game.vo;
using Com.Game.Module.Activity;
using Com.Game.Module.GoodsSend;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.DungeonEnter;

namespace com.net.debug
{
    class StatisLog
    {
        /// <summary>
        /// Step ids run from 10000 to 10440 in steps of 10.
        /// </summary>
        public const ushort S_10000 = 10000;
        public const ushort S_10010 = 10010;
        public const ushort S_10020 = 10020;
        public const ushort S_10030 = 10030;
        public const ushort S_10040 = 10040;
        public const ushort S_10050 = 10050;
        public const ushort S_10060 = 10060;
        public const ushort S_10070 = 10070;
        public const ushort S_10080 = 10080;
        public const ushort S_10090 = 10090;
        public const ushort S_10100 = 10100;
        public const ushort S_10110 = 10110;
        public const ushort S_10120 = 10120;
        public const ushort S_10130 = 10130;
        public const ushort S_10140 = 10140;
        public const ushort S_10150 = 10150;
        public const ushort S_10160 = 10160;
        public const ushort S_10170 = 10170;
        public const ushort S_10180 = 10180;
        public const ushort S_10190 = 10190;
        public const ushort S_10200 = 10200;
        public const ushort S_10210 = 10210;
        public const ushort S_10220 = 10220;
        public const ushort S_10230 = 10230;
        public const ushort S_10240 = 10240;
        public const ushort S_10250 = 10250;
        public const ushort S_10260 = 10260;
        public const ushort S_10270 = 10270;
        public const ushort S_10280 = 10280;
        public const ushort S_10290 = 10290;
        public const ushort S_10300 = 10300;
        public const ushort S_10310 = 10310;
        public const ushort S_10320 = 10320;
        public const ushort S_10330 = 10330;
        public const ushort S_10340 = 10340;
        public const ushort S_10350 = 10350;
        public const ushort S_10360 = 10360;
        public const ushort S_10370 = 10370;
        public const ushort S_10380 = 10380;
        public const ushort S_10390 = 10390;
        public const ushort S_10400 = 10400;
        public const ushort S_10410 = 10410;
        public const ushort S_10420 = 10420;
        public const ushort S_10430 = 10430;
        public const ushort S_10440 = 10440;

        /// <summary>
        /// Every step constant in ascending order, 45 in all.
        /// </summary>
        public static ushort[] StepAll = new ushort[]
        {
            S_10000,S_10010,S_10020,S_10030,S_10040,S_10050,S_10060,S_10070,S_10080,
            S_10090,S_10100,S_10110,S_10120,S_10130,S_10140,S_10150,S_10160,S_10170,
            S_10180,S_10190,S_10200,S_10210,S_10220,S_10230,S_10240,S_10250,S_10260,
            S_10270,S_10280,S_10290,S_10300,S_10310,S_10320,S_10330,S_10340,S_10350,
            S_10360,S_10370,S_10380,S_10390,S_10400,S_10410,S_10420,S_10430,S_10440,
        };

        /// <summary>
        /// The flag key joins a fixed prefix with the step, e.g. 10090 gives Newbie_Step_Send10090.
        /// </summary>
        public static void SendNewbieStep(ushort step)
        {
            // A true flag means this step was already sent, so the call does nothing.
            if (LocalVarManager.GetBool("Newbie_Step_Send" + step))
            {
                return;
            }

            Singleton<LoginControl>.Instance.SendNewbieStep(step);
            // The flag is written only after the send call returns, so an exception from the send
            // leaves the step unflagged and it is tried again on the next call.
            LocalVarManager.SetBool("Newbie_Step_Send" + step, true);
        }

        /// <summary>
        /// Type checks run in order and the first match sends its step; views of any other type
        /// send nothing.
        /// </summary>
        public static void OpenView(IView view)
        {
            if (view is FirstPayView)
            {
                SendNewbieStep(S_10190);
            }
            else if (view is ActivityView)
            {
                SendNewbieStep(S_10200);
            }
            else if (view is PersonalZoneView)
            {
                SendNewbieStep(S_10210);
            }
            else if (view is AuctionView)
            {
                SendNewbieStep(S_10220);
            }
            else if (view is GiftLuckyRouletteView)
            {
                SendNewbieStep(S_10230);
            }
            else if (view is LoginAwardView)
            {
                SendNewbieStep(S_10240);
            }
            else if (view is MallMainView)
            {
                SendNewbieStep(S_10250);
            }
            else if (view is BackMaterialsView)
            {
                SendNewbieStep(S_10270);
            }
            else if (view is Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView)
            {
                SendNewbieStep(S_10280);
            }
        }

        public static void ChangeSceneOk()
        {
        }

        /// <summary>
        /// Called on each move, but only the first call gets past the flag.
        /// </summary>
        public static void Move()
        {
            SendNewbieStep(S_10090);
        }

        /// <summary>
        /// The first call sends S_10100; later calls stop at the flag check.
        /// </summary>
        public static void MeStartAttack()
        {
            SendNewbieStep(S_10100);
        }

        /// <summary>
        /// Only skill type 4 is reported; other types are ignored.
        /// </summary>
        public static void MeStartSkill(int skillType)
        {
            if (skillType == 4)
            {
                SendNewbieStep(S_10120);
            }
        }

        /// <summary>
        /// Sent on the first story playback only, because of the stored flag.
        /// </summary>
        public static void PlayStory()
        {
            SendNewbieStep(S_10300);
        }

        public static void BossBorn()
        {
        }

        /// <summary>
        /// Reports only when the player's map id equals 20011.
        /// </summary>
        public static void BossDead()
        {
            if (MeVo.instance.mapId == 20011)
            {
                SendNewbieStep(S_10140);
            }
        }

        public static void NpcDialogShow()
        {
        }

        public static void MeStoryDead()
        {
        }

        public static void FirstCopyStoryEnd()
        {
        }

        /// <summary>
        /// Reports only when DailyDungeonMode.IsExpDungeon returns true.
        /// </summary>
        public static void FinishCopy()
        {
            if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon())
            {
                SendNewbieStep(S_10440);
            }
        }
    }
}
