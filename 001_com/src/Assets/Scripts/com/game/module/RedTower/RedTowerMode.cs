/*
 * Holds red tower state shared by RedTowerControl and the fight view, supplies the update codes
 * used with DataUpdateWithParam, and builds the module's requests and sends them through
 * AppNet.gameNet.
 */
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.module.test;
using Proto;
using com.game.data;
using System;
using System.IO;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerMode : BaseMode<RedTowerMode>
    {
        /// <summary>
        /// Listeners compare these codes against an int code, so each value must stay distinct.
        /// </summary>
        public readonly byte UPDATE_INFO = 1;
        public readonly byte UPDATE_MAPPlayerCount = 2;
        public readonly byte UPDATE_TASK = 3;
        public readonly byte UPDATE_score = 4;

        public byte TowerState = 2;
        public uint time;
        public uint score;

        public const uint towerMapId = 98001;


        /// <summary>
        /// 魔塔元宝双倍递增
        /// </summary>
        public ulong GetDoubleRewardPirce(uint exp, uint gold)
        {
            // If either count is zero, the price is 0. Each count is divided by diam[0] of its
            // price entry and rounded separately. Math.Round rounds halves to even, so 1000/300
            // gives 3 and 500/200 gives 2, a total of 5.
            if (exp == 0 || gold == 0) return 0;
            SysPriceVo exp_data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4750);
            SysPriceVo gold_data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4751);
            return (ulong)Math.Round((float)exp / exp_data.diam[0]) + (ulong)Math.Round((float)gold / gold_data.diam[0]);
        }
        public void request88_1()
        {
            MemoryStream mem = Module_88.write_88_1();
            AppNet.gameNet.send(mem);
        }
        public void request88_2()
        {
            MemoryStream mem = Module_88.write_88_2();
            AppNet.gameNet.send(mem);
        }
        public void request88_3()
        {
            MemoryStream mem = Module_88.write_88_3();
            AppNet.gameNet.send(mem);
        }
        public void request88_4()
        {
            MemoryStream mem = Module_88.write_88_4();
            AppNet.gameNet.send(mem);
        }

        /// <summary>
        /// request 领取奖励
        /// </summary>
        /// <param name="num"></param>
        public void requesGetReward(byte num)
        {
            // num is the value passed by the reward dialog's buttons, 1 or 2.
            var mem = Module_88.write_88_6(num);
            AppNet.gameNet.send(mem);
        }
    }
}
