/*
 * Connects the mount module to the network: incoming replies go to the MountMode singleton and
 * requests go out to the game server. NetListener registers a handler for each of ten command ids
 * and then sends the add-rate list request at once, so that list is asked for as soon as listening
 * starts. Each handler reads its message from the stream; those carrying a code show the error
 * when it is non-zero and otherwise pass the fields to MountMode. Request methods build a stream
 * with Module_66 and send it, and MountRide can turn into an advance request on
 * MountAdvanceControl instead.
 */
using System.IO;
using Proto;
using com.game;
using com.net;
using com.net.interfaces;
using System.Collections.Generic;
using com.game.module.Mount;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Mount;
using com.game.consts;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class MountControl : BaseControl<MountControl>
{
    public MountControl()
    {
    }
    protected override void NetListener()
    {
        // One handler per command id; the ids and handlers are paired in order, 66_1 through
        // 66_10.
        AppNet.main.addCMD(16897u, Fun_66_1);
        AppNet.main.addCMD(16898u, Fun_66_2);
        AppNet.main.addCMD(16899u, Fun_66_3);
        AppNet.main.addCMD(16900u, Fun_66_4);
        AppNet.main.addCMD(16901u, Fun_66_5);
        AppNet.main.addCMD(16902u, Fun_66_6);
        AppNet.main.addCMD(16903u, Fun_66_7);
        AppNet.main.addCMD(16904u, Fun_66_8);
        AppNet.main.addCMD(16905u, Fun_66_9);
        AppNet.main.addCMD(16906u, Fun_66_10);
        // Sent right after registration so the reply can reach Fun_66_9.
        getRateAddList();
    }

    private void Fun_66_10(INetData receiveData)
    {
        MountTransMsg_66_10 msg = new MountTransMsg_66_10();
        msg.read(receiveData.GetMemoryStream());
        // Only code 0 updates the mount's trans level and talent; any other code shows an error
        // and leaves the data unchanged.
        if (msg.code == 0)
        {
            Singleton<MountMode>.Instance.UpdateReborn(msg.id, msg.transLvl, msg.talent);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }
    private void Fun_66_9(INetData receiveData)
    {
        MountEvolveAddRateMsg_66_9 msg = new MountEvolveAddRateMsg_66_9();
        msg.read(receiveData.GetMemoryStream());
        // No code check: the list given by the server replaces or updates the add rates as
        // MountMode decides.
        Singleton<MountMode>.Instance.UpdateAddRate(msg.list);
    }
    private void Fun_66_1(INetData data)
    {
        MountInfoMsg_66_1 msg = new MountInfoMsg_66_1();
        msg.read(data.GetMemoryStream());
        // Full mount list, passed on with no code check.
        Singleton<MountMode>.Instance.OnMountList(msg.list);
    }

    private void Fun_66_2(INetData data)
    {
        MountGetMsg_66_2 msg = new MountGetMsg_66_2();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // Only the first entry of the reply's mount array is used.
        Singleton<MountMode>.Instance.OnGetMount(msg.mount[0]);
    }

    private void Fun_66_3(INetData data)
    {
        MountRideMsg_66_3 msg = new MountRideMsg_66_3();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // oldId passes on the previous mount id along with the new one.
        Singleton<MountMode>.Instance.OnRide(msg.id, msg.grade, msg.oldId);
    }
    private void Fun_66_4(INetData data)
    {
        MountFeedMsg_66_4 msg = new MountFeedMsg_66_4();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountMode>.Instance.OnFeed(msg.id, msg.lvl, msg.exp);

        // The success message is shown only after the feed data has been applied.
        MessageManager.Show(LanguageManager.GetWord("MountControl_100"));
    }
    private void Fun_66_5(INetData data)
    {
        MountTrainMsg_66_5 msg = new MountTrainMsg_66_5();
        msg.read(data.GetMemoryStream());
        if (msg.code == 0)
        {
            // The trained value is stored as the mount's temporary talent and as the shared train
            // list before branching.
            Singleton<MountMode>.Instance.getPMount(msg.id).talentTmp = msg.value;
            Singleton<MountMode>.Instance.listTrain = msg.value;
            // Auto training saves at once with the returned talent; otherwise the view is told to
            // refresh its train data, and the value stays temporary until request66_6 is sent.
            if (msg.isAuto)
            {
                Singleton<MountMode>.Instance.OnTrainSave(msg.id, msg.talent);
            }
            else
            {
                Singleton<MountMode>.Instance.DataUpdate(MountMode.UPDATE_TRAIN);
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }
    private void Fun_66_6(INetData data)
    {
        MountTrainSaveMsg_66_6 msg = new MountTrainSaveMsg_66_6();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountMode>.Instance.OnTrainSave(msg.id, msg.value);
    }
    private void Fun_66_7(INetData data)
    {
        MountEvolveMsg_66_7 msg = new MountEvolveMsg_66_7();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);

            // A failed evolve also stops auto evolve in the view, so repeated requests do not keep
            // failing.
            Singleton<MountEvolveView>.Instance.OnStopAuto();
        }
        else
        {
            // Insert-or-update of the add rate keyed by mount id; skipped when the list has not
            // yet arrived from Fun_66_9.
            if (Singleton<MountMode>.Instance.ListAddRate != null)
            {
                PCustomDataType.PKeyValue pkv = Singleton<MountMode>.Instance.ListAddRate.Find(o => o.key == msg.id);
                if (pkv == null)
                {
                    pkv = new PCustomDataType.PKeyValue();
                    pkv.key = msg.id;
                    Singleton<MountMode>.Instance.ListAddRate.Add(pkv);
                }
                pkv.val = msg.addRate;
            }

            Singleton<MountMode>.Instance.OnMountEvolve(msg.id, msg.star);
        }
    }
    private void Fun_66_8(INetData data)
    {
        MountAttrUpdateMsg_66_8 msg = new MountAttrUpdateMsg_66_8();
        msg.read(data.GetMemoryStream());
        // Attribute and fight-point refresh for one mount, applied with no code check.
        Singleton<MountMode>.Instance.OnAttrUpdate(msg.id, msg.fightPoint, msg.attr);
    }

    /// <summary>
    /// 请求信息                                                                                                                                                                 
    /// </summary>
    public void GetMountInfo()
    {
        MemoryStream msg = Module_66.write_66_1(0);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 请求获取战灵
    /// </summary>
    /// <param name="id"></param>
    public void GetMount(uint id)
    {
        MemoryStream msg = Module_66.write_66_2(id);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 坐骑请求
    /// </summary>
    /// <param name="id"></param>
    /// <param name="grade"></param>
    public void MountRide(uint id, byte grade)
    {
        // When the body is changed with trigger type 3, mounting (grade above 0) is refused with a
        // message; grade 0 still goes through.
        if (MeVo.instance.ChangedBody && MeVo.instance.ChangedTriggerType == 3 && grade > 0)
        {
            MessageManager.Show(LanguageManager.GetWord("MountControl_200"));
            return;
        }

        // With a fight spirit set, any non-zero grade returns with no message.
        if (MeVo.instance.FightSpirit != null && grade != 0)
            return;

        // The reset runs before the config lookup, so it happens whichever request is sent.
        Singleton<MountMode>.Instance.MountResetTime();
       
        SysMount dataVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
        // An id with no SysMount row is sent as an advance request instead, with the id narrowed
        // to a byte and mode 2 for grade 0, otherwise 1.
        if (dataVo == null)
        {
            Singleton<MountAdvanceControl>.Instance.request9((byte)id, grade == 0 ? (byte)2 : (byte)1);
            return;
        }

        MemoryStream msg = Module_66.write_66_3(id, grade);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 喂食请求
    /// </summary>
    /// <param name="id"></param>
    /// <param name="listGoods"></param>
    public void request66_4(uint id, List<PCustomDataType.PKeyValue> listGoods)
    {
        MemoryStream msg = Module_66.write_66_4(id, listGoods);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 战灵培养
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isAuto"></param>
    public void request66_5(uint id, bool isAuto)
    {
        MemoryStream msg = Module_66.write_66_5(id, isAuto);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 战灵培养保存
    /// </summary>
    /// <param name="id"></param>
    public void request66_6(uint id)
    {
        MemoryStream msg = Module_66.write_66_6(id);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 坐骑进化
    /// </summary>
    /// <param name="id"></param>
    /// <param name="autoBuy">金币是否接着使用</param>
    /// <param name="isUseZqts">是否使用镇器突石</param>
    public void MountEvolv(uint id,bool autoBuy,bool isUseZqts)
    {
        // Both flags are sent as bytes, 1 for true and 0 for false.
        MemoryStream msg = Module_66.write_66_7(id,(byte)(autoBuy ? 1 : 0),(byte)(isUseZqts?1:0));
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 请求镇器突石加成列表
    /// </summary>
    public void getRateAddList()
    {
        // The reply is handled by Fun_66_9, which updates the add-rate list that Fun_66_7 later
        // edits.
        MemoryStream msg = Module_66.write_66_9();
        AppNet.gameNet.send(msg);
    }
    internal void Reborn(uint mountId)
    {
        // The reply comes back to Fun_66_10, which updates MountMode only on code 0.
        MemoryStream msg = Module_66.write_66_10(mountId);
        AppNet.gameNet.send(msg);
    }
}
