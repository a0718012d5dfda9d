/*
 * Handles the Module_68 mount-advance protocol. NetListener binds the eleven reply command ids
 * 17409 to 17419 to handlers Fun_68_1 through Fun_68_11, then loads the MountAdvanceMode config.
 * Each requestN builds a packet with Module_68 and sends it on the game connection. The matching
 * handler reads the reply into its message type; where it checks code, a non-zero code shows
 * ErrorCodeManager's text and stops. Otherwise the handler calls one MountAdvanceMode update
 * method. Handlers 6 and 7 have no request here, and 7 reads no body.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;
using XLua;


[Hotfix]
internal class MountAdvanceControl : BaseControl<MountAdvanceControl>
{

    /// <summary>
    /// Command 17409 + n - 1 goes to Fun_68_n; for example, 17413 goes to Fun_68_5.
    /// </summary>
    protected override void NetListener()
    {
        com.game.AppNet.main.addCMD(17409u, Fun_68_1);
        com.game.AppNet.main.addCMD(17410u, Fun_68_2);
        com.game.AppNet.main.addCMD(17411u, Fun_68_3);
        com.game.AppNet.main.addCMD(17412u, Fun_68_4);
        com.game.AppNet.main.addCMD(17413u, Fun_68_5);
        com.game.AppNet.main.addCMD(17414u, Fun_68_6);
        com.game.AppNet.main.addCMD(17415u, Fun_68_7);
        com.game.AppNet.main.addCMD(17416u, Fun_68_8);
        com.game.AppNet.main.addCMD(17417u, Fun_68_9);
        com.game.AppNet.main.addCMD(17418u, Fun_68_10);
        com.game.AppNet.main.addCMD(17419u, Fun_68_11);

        // Runs only after all reply handlers are registered.
        Singleton<MountAdvanceMode>.Instance.InitConfig();
    }

    public void request1()
    {
        MemoryStream stream = Module_68.write_68_1();
        com.game.AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Closes the waiting overlay and passes the info to the mode without checking a result code.
    /// </summary>
    private void Fun_68_1(INetData data)
    {
        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        MountAdvanceInfoMsg_68_1 msg = new MountAdvanceInfoMsg_68_1();
        msg.read(data.GetMemoryStream());
        Singleton<MountAdvanceMode>.Instance.UpdateWinginfoMsg(msg);

    }


    /// <summary>
    /// The auto flag is forwarded unchanged into the packet.
    /// </summary>
    public void request2(bool auto)
    {
        MemoryStream stream = Module_68.write_68_2(auto);
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_2(INetData data)
    {
        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        MountAdvanceAdvanceMsg_68_2 msg = new MountAdvanceAdvanceMsg_68_2();
        msg.read(data.GetMemoryStream());

        // This early return skips both the effect and the mode update, leaving the mode unchanged.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        if (msg.isDouble == 1)
        {
            // Shows UI effect "30003" at z 60 on the TopUI layer only when isDouble is 1.
            com.game.module.effect.EffectMgr.Instance.CreateUIEffect(com.game.utils.UrlUtils.GetUIEffectUrl("30003"), UnityEngine.Vector3.zero, null, true, delegate(GameObject obj)
            {
                obj.transform.localPosition = new Vector3(0f, 0f, 60f);
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }, false, true, false);
        }

        Singleton<MountAdvanceMode>.Instance.UpdateJinjieMsg(msg);

    }


    public void request3()
    {
        MemoryStream stream = Module_68.write_68_3();
        com.game.AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Unlike handlers 1 and 2, this one leaves the waiting overlay alone.
    /// </summary>
    private void Fun_68_3(INetData data)
    {
        MountAdvanceTalentUpMsg_68_3 msg = new MountAdvanceTalentUpMsg_68_3();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        Singleton<MountAdvanceMode>.Instance.UpdateZiZhiMsg(msg);


    }



    public void request4()
    {
        MemoryStream stream = Module_68.write_68_4();
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_4(INetData data)
    {
        MountAdvanceGrowUpMsg_68_4 msg = new MountAdvanceGrowUpMsg_68_4();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        Singleton<MountAdvanceMode>.Instance.UpdateGrowUpMsg(msg);
    }



    public void request5(byte skill)
    {
        MemoryStream stream = Module_68.write_68_5(skill);
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_5(INetData data)
    {
        MountAdvanceSkillUpMsg_68_5 msg = new MountAdvanceSkillUpMsg_68_5();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountAdvanceMode>.Instance.UpdateSkillMsg();
    }


    /// <summary>
    /// Fires on replies without a request from this class and applies msg with no code check.
    /// </summary>
    private void Fun_68_6(INetData data)
    {
        MountAdvanceSkillUpdateMsg_68_6 msg = new MountAdvanceSkillUpdateMsg_68_6();
        msg.read(data.GetMemoryStream());

        Singleton<MountAdvanceMode>.Instance.UpdateSkillUpMsg(msg);
    }


    /// <summary>
    /// No body is read; the mode is only told to refresh.
    /// </summary>
    private void Fun_68_7(INetData data)
    {
        Singleton<MountAdvanceMode>.Instance.UpdateZFvMsg();
    }




    public void request8(byte lvl)
    {
        MemoryStream stream = Module_68.write_68_8(lvl);
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_8(INetData data)
    {
        MountAdvanceGetAdvanceRewardMsg_68_8 msg = new MountAdvanceGetAdvanceRewardMsg_68_8();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountAdvanceMode>.Instance.UpdatelqjlMsg();
    }


    /// <summary>
    /// Logs the current mount id and both arguments before sending.
    /// </summary>
    public void request9(byte lvl, byte opt)
    {
        Debug.Log("上进阶:Cur:"+MeVo.instance.MountId+" lvl:" + lvl + "-" + opt);
        MemoryStream stream = Module_68.write_68_9(lvl, opt);
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_9(INetData data)
    {
        MountAdvanceRideMsg_68_9 msg = new MountAdvanceRideMsg_68_9();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountAdvanceMode>.Instance.UpdateImage();
    }


    public void request10(uint goodsid)
    {
        MemoryStream stream = Module_68.write_68_10(goodsid);
        com.game.AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// The put-on and put-off replies both end in the same UpdataWingEquip2 refresh.
    /// </summary>
    private void Fun_68_10(INetData data)
    {
        MountAdvancePutonEquipMsg_68_10 msg = new MountAdvancePutonEquipMsg_68_10();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountAdvanceMode>.Instance.UpdataWingEquip2();
    }


    public void request11(uint goodsid)
    {
        MemoryStream stream = Module_68.write_68_11(goodsid);
        com.game.AppNet.gameNet.send(stream);
    }

    private void Fun_68_11(INetData data)
    {
        MountAdvancePutoffEquipMsg_68_11 msg = new MountAdvancePutoffEquipMsg_68_11();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountAdvanceMode>.Instance.UpdataWingEquip2();
    }




}
