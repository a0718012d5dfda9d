/*
 * Holds robot opponent data until it is spawned. SetRobot stores a list and a creation callback,
 * or clears them on null or empty input. CreateRobot turns each entry into a machine-flagged
 * player, fills blank names with a random one, then discards the list. IsPVPRobot records whether
 * the last CreateRobot call had data.
 */
using com.game.vo;
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using PCustomDataType;
using com.game.module.test;
using com.game.module.login.rolecreate;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
class PlayerRobotMgr : Singleton<PlayerRobotMgr>
{
    public bool IsPVPRobot { get; private set; }

    private List<PRobot> robotlist = null;
    private Action<PlayerDisplay> createCallBack = null;

    public void SetRobot(List<PRobot> list, Action<PlayerDisplay> createCallBack)
    {
        if(list == null || list.Count == 0)
        {
            robotlist = null;
            createCallBack = null;
            return;
        }
        robotlist = list;
        this.createCallBack = createCallBack;
    }

    public void CreateRobot()
    {
        IsPVPRobot = (robotlist != null);
        if (robotlist != null)
        {
            foreach (PRobot one in robotlist)
            {
                PlayerVo vo = VoUtils.ToPlayerVo(one);
                vo.isMachine = true;
                if (string.IsNullOrEmpty(vo.Name))
                {
                    vo.Name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1); //名称为空则使用随机名称
                }
                vo.CreateCallBack = createCallBack;
                com.game.module.map.PlayerMgr.instance.addPlayer(vo);
            }
        }
        // After this, a second CreateRobot call adds nobody and sets IsPVPRobot to false until
        // SetRobot runs again.
        robotlist = null; //用过的数据清除
    }

}
