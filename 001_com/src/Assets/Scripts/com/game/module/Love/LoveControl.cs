/*
 * Runs the client side of the romance and personal-zone features. Request methods build packets
 * with the Module_76/Module_77 writers and send them on AppNet.gameNet, then return at once. The
 * replies come back later through the handlers that NetListener binds, and those handlers mostly
 * pass the data to LoveMode, show a message or error, or open a confirm dialog. Some flows send a
 * further request from that dialog: a summons reply (77_14) can send 77_15, a dungeon invitation
 * (77_38) sends 77_39 and may send 77_32, and a forced-breakup prompt (77_2) calls
 * MarryControl.CallDivorce. The only state held here is the cView dialog reference and the
 * ShowLoveBreakTips flag.
 */
namespace Assets.Scripts.com.game.module.Love
{
  using global::com.game;
  using global::com.game.consts;
  using global::com.game.module.Love;
  using global::com.game.module.map;
  using global::com.game.module.marry;
  using global::com.game.module.test;
  using global::com.game.Public.Confirm;
  using global::com.game.Public.Message;
  using global::com.game.utils;
  using global::com.game.vo;
  using DataUpateHandlerWithParam = global::com.game.module.test.DataUpateHandlerWithParam;
  using global::com.net;
  using global::com.net.interfaces;
  using Com.Game.Module.Chat;
  using Com.Game.Module.Friend;
  using Com.Game.Module.Role;
  using Com.Game.Module.Waiting;
  using Proto;
  using System.IO;
  using UnityEngine;
  /// <summary>
  /// Client controller for romance and personal-space traffic. It registers server reply handlers
  /// for module 77 (and one for 66) and sends requests through Module_76 and Module_77 writers. Of
  /// module 76, which CommunityControl also takes, it registers the answers that LoveMode's zone
  /// reads and CommunityControl does not show; the Fun_76_* handlers that would show a reply a
  /// second time (an error code, the chat line of 76_11) stay unregistered.
  /// </summary>
  internal class LoveControl : BaseControl<LoveControl>
  {
    /// <summary>
    /// Holds the invitation dialog opened by Fun_77_38 so the 10-second timer can close that same
    /// view.
    /// </summary>
    private ConfirmView cView;
    public LoveControl()
    {
      base.mMessageCount = 0;
    }

    /// <summary>
    /// Calls the base listener first, then binds each reply id to its handler. Each id puts the
    /// module in the high byte and the command in the low byte, so 0x4d0a is 77*256+10 and goes to
    /// Fun_77_10. The model events use +=, so running this twice would add each subscription twice.
    /// </summary>
    protected override void NetListener()
    {
      base.NetListener();
      AppNet.main.addCMD(0x4d01, new NetMsgCallback(this.Fun_77_1));
      AppNet.main.addCMD(0x4d02, new NetMsgCallback(this.Fun_77_2));
      AppNet.main.addCMD(0x4d03, new NetMsgCallback(this.Fun_77_3));
      AppNet.main.addCMD(0x4d04, new NetMsgCallback(this.Fun_77_4));
      AppNet.main.addCMD(0x4d05, new NetMsgCallback(this.Fun_77_5));
      AppNet.main.addCMD(0x4d0a, new NetMsgCallback(this.Fun_77_10));
      AppNet.main.addCMD(0x4d0c, new NetMsgCallback(this.Fun_77_12));
      AppNet.main.addCMD(0x4d0d, new NetMsgCallback(this.Fun_77_13));
      AppNet.main.addCMD(0x4d0e, new NetMsgCallback(this.Fun_77_14));
      AppNet.main.addCMD(0x4d0f, new NetMsgCallback(this.Fun_77_15));
      AppNet.main.addCMD(0x4d10, new NetMsgCallback(this.Fun_77_16));
      AppNet.main.addCMD(0x4d11, new NetMsgCallback(this.Fun_77_17));
      AppNet.main.addCMD(0x4d12, new NetMsgCallback(this.Fun_77_18));
      AppNet.main.addCMD(0x4d13, new NetMsgCallback(this.Fun_77_19));
      AppNet.main.addCMD(0x4d16, new NetMsgCallback(this.Fun_77_22));
      AppNet.main.addCMD(0x4d17, new NetMsgCallback(this.Fun_77_23));
      AppNet.main.addCMD(0x4d18, new NetMsgCallback(this.Fun_77_24));
      AppNet.main.addCMD(0x4d19, new NetMsgCallback(this.Fun_77_25));
      AppNet.main.addCMD(0x4d1a, new NetMsgCallback(this.Fun_77_26));
      AppNet.main.addCMD(0x4d1b, new NetMsgCallback(this.Fun_77_27));
      AppNet.main.addCMD(0x4d1e, new NetMsgCallback(this.Fun_77_30));
      AppNet.main.addCMD(0x4d1f, new NetMsgCallback(this.Fun_77_31));
      AppNet.main.addCMD(0x4d20, new NetMsgCallback(this.Fun_77_32));
      AppNet.main.addCMD(0x4d21, new NetMsgCallback(this.Fun_77_33));
      AppNet.main.addCMD(0x4d22, new NetMsgCallback(this.Fun_77_34));
      AppNet.main.addCMD(0x4d24, new NetMsgCallback(this.Fun_77_36));
      AppNet.main.addCMD(0x4d25, new NetMsgCallback(this.Fun_77_37));
      AppNet.main.addCMD(0x4d26, new NetMsgCallback(this.Fun_77_38));
      AppNet.main.addCMD(0x4d27, new NetMsgCallback(this.Fun_77_39));
      // The mount-ride reply belongs to module 66, but it still refreshes LoveMode's mount data.
      AppNet.main.addCMD(0x4203, new NetMsgCallback(this.Fun_66_3));
      // Of module 76, only commands 1, 2, 7, 8, 12, 13 and 15 are bound here.
      AppNet.main.addCMD(0x4c01, new NetMsgCallback(this.Fun_76_1));
      AppNet.main.addCMD(0x4c02, new NetMsgCallback(this.Fun_76_2));
      AppNet.main.addCMD(0x4c07, new NetMsgCallback(this.Fun_76_7));
      AppNet.main.addCMD(0x4c08, new NetMsgCallback(this.Fun_76_8));
      AppNet.main.addCMD(0x4c0c, new NetMsgCallback(this.Fun_76_12));
      AppNet.main.addCMD(0x4c0d, new NetMsgCallback(this.Fun_76_13));
      AppNet.main.addCMD(0x4c0f, new NetMsgCallback(this.Fun_76_15));
      Singleton<RoleMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.OnRoleModeListener);
      Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.OnMapData);
    }

    /// <summary>
    /// Sends the 77_23 query only when MapMode reports this update code and the current map id
    /// equals this value; Fun_77_23 then decides whether to spawn an NPC.
    /// </summary>
    private void OnMapData(object sender, int code)
    {
      if ((code == 0x9c4a) && (MapParser.Instance.MapId == 0xa7f8))
      {
        MemoryStream stream = Module_77.write_77_23();
        AppNet.gameNet.send(stream);
      }
    }

    /// <summary>
    /// An avatar-upload update calls Show(ChatType.World, 2), which stamps LoveMode.SendTime and
    /// sends 76_11 with show type 2.
    /// </summary>
    private void OnRoleModeListener(object sender, int code, object param)
    {
      if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
      {
        this.Show(ChatType.World, 2);
      }
      else if ((code == 0x9c47) && !MapParser.Instance.isLoveCopy)
      {
      }
    }

    /// <summary>
    /// Answers SayLove. The waiting view is closed before the code is checked, so the spinner goes
    /// away on both success and error.
    /// </summary>
    private void Fun_77_1(INetData receiveData)
    {
      LoveExpressMsg_77_1 msg = new LoveExpressMsg_77_1();
      msg.read(receiveData.GetMemoryStream());
      Singleton<WaitingView>.Instance.CloseView();
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
      else
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_500"), MessageManager.ShowType.NORMAL);
      }
    }

    /// <summary>
    /// Answers AnwserRequestLove and AnwserRequestParted; only a non-zero code produces any output.
    /// </summary>
    private void Fun_77_3(INetData receiveData)
    {
      LoveAnwserRequestMsg_77_3 msg = new LoveAnwserRequestMsg_77_3();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// Server push of an incoming request: type 1, a love request, is queued in LoveMode; type 2, a
    /// breakup request, is shown at once; any other type is ignored.
    /// </summary>
    private void Fun_77_4(INetData receiveData)
    {
      LovePushRequestMsg_77_4 msg = new LovePushRequestMsg_77_4();
      msg.read(receiveData.GetMemoryStream());
      if (msg.type == 1)
      {
        Singleton<LoveMode>.Instance.AddLoveReq(msg);
      }
      else if (msg.type == 2)
      {
        Singleton<LoveMode>.Instance.ShowGoodByeReq(msg);
      }
    }

    /// <summary>
    /// Result of a request. For type 1 when accepted, isActor true caches the effect and false
    /// plays it now; when refused, the other role's name is prefixed to the text. For type 2, an
    /// accepted parting clears the local partner and a refused one goes to LoveMode.IsForceParted.
    /// </summary>
    private void Fun_77_5(INetData receiveData)
    {
      LovePushAnwserMsg_77_5 msg = new LovePushAnwserMsg_77_5();
      msg.read(receiveData.GetMemoryStream());
      if (msg.type == 1)
      {
        if (msg.isAgree)
        {
          if (msg.isActor)
          {
            Singleton<LoveMode>.Instance.CacheLoveEffect(msg.role, null, false);
          }
          else
          {
            Singleton<LoveMode>.Instance.PlayLoverEffect(msg.role, null, false);
          }
        }
        else
        {
          MessageManager.Show(msg.role.name + LanguageManager.GetWord("LoveControl_700"), MessageManager.ShowType.NORMAL);
        }
      }
      else if (msg.type == 2)
      {
        if (msg.isAgree)
        {
          MessageManager.Show(LanguageManager.GetWord("LoveControl_800") + msg.role.name + LanguageManager.GetWord("LoveControl_900"), MessageManager.ShowType.NORMAL);
          // These three fields are reset together, so code reading MeVo sees no partner state left
          // from the earlier relationship.
          MeVo.instance.loveState = LoveState.SingleDog;
          MeVo.instance.loveId = 0;
          MeVo.instance.loveName = string.Empty;
        }
        else
        {
          Singleton<LoveMode>.Instance.IsForceParted(msg);
        }
      }
    }

    /// <summary>
    /// Closes the waiting view opened for RequestLoveLog, then replaces the log with the received
    /// list.
    /// </summary>
    private void Fun_77_10(INetData receiveData)
    {
      LoveLoveLogMsg_77_10 msg = new LoveLoveLogMsg_77_10();
      msg.read(receiveData.GetMemoryStream());
      Singleton<WaitingView>.Instance.CloseView();
      Singleton<LoveMode>.Instance.UpdateLoveLog(msg.list);
    }

    /// <summary>
    /// The reward data is updated before the view opens, so the view reads fresh values. The view
    /// opens only when LoveIntimateRewardView set the request-and-open flag.
    /// </summary>
    private void Fun_77_12(INetData receiveData)
    {
      LoveLoveIntimateMsg_77_12 msg = new LoveLoveIntimateMsg_77_12();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateIntimateReward(msg.list);
      if (Singleton<LoveIntimateRewardView>.Instance.isRequestDataAndOpenView)
      {
        Singleton<global::com.game.module.Love.LoveView>.Instance.OpenView(LoveViewType.IntimateReward, null);
      }
    }

    /// <summary>
    /// Reply to RequestGetLoveReward; on success LoveMode marks the reward with this id as claimed.
    /// </summary>
    private void Fun_77_13(INetData receiveData)
    {
      LoveGetLoveIntimateMsg_77_13 msg = new LoveGetLoveIntimateMsg_77_13();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        // The cast keeps the low 16 bits, so a wider code such as 0x10005 would reach ShowError as
        // 5.
        ErrorCodeManager.ShowError((ushort) msg.code);
      }
      else
      {
        Singleton<LoveMode>.Instance.IntimateRewardSucced(msg.id);
      }
    }

    /// <summary>
    /// Summons reply. When msg.id is this player's own id, this client sent the summons and only
    /// sees a confirmation. Otherwise it is the partner being summoned, and it gets an
    /// accept/decline alert whose buttons send 77_15 with 1 or 0. During a scene change, the alert
    /// is stored in MapMode.changeMapFunc instead of being shown.
    /// </summary>
    private void Fun_77_14(INetData receiveData)
    {
      LoveCallMsg_77_14 msg = new LoveCallMsg_77_14();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError((ushort) msg.code);
      }
      else if (msg.id == MeVo.instance.Id)
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_1000"), MessageManager.ShowType.NORMAL);
      }
      else
      {
        // The lambdas capture this text, so the deferred alert uses the words fetched now.
        string alertInfo = LanguageManager.GetWord("LoveControl_1100");
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
          Singleton<MapMode>.Instance.changeMapFunc = delegate {
            ConfirmMgr.Instance.ShowCommonAlert(alertInfo, "OK_CANCEL", delegate {
              this.RequestCallLoverAnswer(1);
            }, LanguageManager.GetWord("LoveControl_1200"), delegate {
              this.RequestCallLoverAnswer(0);
            }, LanguageManager.GetWord("LoveControl_1300"));
          };
        }
        else
        {
          ConfirmMgr.Instance.ShowCommonAlert(alertInfo, "OK_CANCEL", delegate {
            this.RequestCallLoverAnswer(1);
          }, LanguageManager.GetWord("LoveControl_1200"), delegate {
            this.RequestCallLoverAnswer(0);
          }, LanguageManager.GetWord("LoveControl_1300"));
        }
      }
    }

    /// <summary>
    /// An answer of 0 means the summons was declined and shows a message; any other answer shows
    /// nothing.
    /// </summary>
    private void Fun_77_15(INetData receiveData)
    {
      LoveAnswerCallMsg_77_15 msg = new LoveAnswerCallMsg_77_15();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError((ushort) msg.code);
      }
      else if (msg.answer == 0)
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_1400"), MessageManager.ShowType.NORMAL);
      }
    }

    /// <summary>
    /// Stores the recommended role as LoveMode's visitor, replacing any earlier one.
    /// </summary>
    private void Fun_77_16(INetData receiveData)
    {
      LoveRecommendMsg_77_16 msg = new LoveRecommendMsg_77_16();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.visitor = new LoveReqVO(msg.id, msg.name);
    }

    /// <summary>
    /// The count stored here is the CallCount that CallLover puts in its confirm text.
    /// </summary>
    private void Fun_77_17(INetData data)
    {
      LoveCallTimeMsg_77_17 msg = new LoveCallTimeMsg_77_17();
      msg.read(data.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateCallCount(msg.time);
    }

    /// <summary>
    /// Full mount list; compare Fun_77_19, which adds a single entry.
    /// </summary>
    private void Fun_77_18(INetData receiveData)
    {
      LoveMountInfoMsg_77_18 msg = new LoveMountInfoMsg_77_18();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateMountInfo(msg.ids);
    }

    /// <summary>
    /// A successful purchase is wrapped as one key/value pair, key = mount id and val = expiry, and
    /// passed to the single-entry UpdateMountInfo overload.
    /// </summary>
    private void Fun_77_19(INetData receiveData)
    {
      LoveBuyMountMsg_77_19 msg = new LoveBuyMountMsg_77_19();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
      else
      {
        PCustomDataType.PKeyValue add = new PCustomDataType.PKeyValue();
        add.key = msg.id;
        add.val = msg.expire;
        Singleton<LoveMode>.Instance.UpdateMountInfo(add);
      }
    }

    /// <summary>
    /// On success this calls the no-argument UpdateMountInfo and passes no reply data.
    /// </summary>
    private void Fun_66_3(INetData data)
    {
      MountRideMsg_66_3 msg = new MountRideMsg_66_3();
      msg.read(data.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
      else
      {
        Singleton<LoveMode>.Instance.UpdateMountInfo();
      }
    }

    /// <summary>
    /// Breakup reply. flag 1 means the server offers a forced breakup: the alert puts
    /// PriceConst.ForcePartedCost, wrapped in an NGUI color tag, into the text, and OK calls
    /// SayGoodBye(1, true). With any other flag, only a non-zero code shows an error, so flag 0
    /// with code 0 stays silent.
    /// </summary>
    private void Fun_77_2(INetData receiveData)
    {
      LoveBreakUpMsg_77_2 msg = new LoveBreakUpMsg_77_2();
      msg.read(receiveData.GetMemoryStream());
      Singleton<WaitingView>.Instance.CloseView();
      if (msg.flag != 1)
      {
        if (msg.code != 0)
        {
          ErrorCodeManager.ShowError(msg.code);
        }
      }
      else
      {
        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveControl_600"), string.Format("[FED600]{0}[-]", PriceConst.ForcePartedCost)), "SELECT_ONE", delegate {
          this.SayGoodBye(1, true);
        }, NGUIText.Alignment.Automatic);
      }
    }

    /// <summary>
    /// show == 1 sets the tip flag and any other value clears it; the request side is request77_22.
    /// </summary>
    private void Fun_77_22(INetData receiveData)
    {
      LoveBreakUpTipsMsg_77_22 msg = new LoveBreakUpTipsMsg_77_22();
      msg.read(receiveData.GetMemoryStream());
      if (msg.show == 1)
      {
        this.ShowLoveBreakTips = true;
      }
      else
      {
        this.ShowLoveBreakTips = false;
      }
    }

    /// <summary>
    /// An isPass of 0 spawns an NPC with this id at a fixed position; any other value does nothing.
    /// </summary>
    private void Fun_77_23(INetData receiveData)
    {
      LoveDungeonInfoMsg_77_23 msg = new LoveDungeonInfoMsg_77_23();
      msg.read(receiveData.GetMemoryStream());
      if (msg.isPass == 0)
      {
        Singleton<NpcMgr>.Instance.CreateNpc(0x1979c, 7.7f, 8.4f);
      }
    }

    /// <summary>
    /// Replaces the partner skill list with the server list; requestSkillInfo sends the query.
    /// </summary>
    private void Fun_77_24(INetData receiveData)
    {
      LoveSkillInfoMsg_77_24 msg = new LoveSkillInfoMsg_77_24();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.updatePartnerSkills(msg.list);
    }

    /// <summary>
    /// On success LoveMode gets the skill id and its new progress sum; on failure nothing is
    /// updated.
    /// </summary>
    private void Fun_77_25(INetData receiveData)
    {
      LoveSkillFeedMsg_77_25 msg = new LoveSkillFeedMsg_77_25();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.updatePartnerSkillProgress(msg.id, msg.sum);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// The skill list is updated before the success message appears.
    /// </summary>
    private void Fun_77_26(INetData receiveData)
    {
      LoveSkillUpgradeMsg_77_26 msg = new LoveSkillUpgradeMsg_77_26();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.updatePartnerSkill(msg.list);
        MessageManager.Show(LanguageManager.GetWord("LoveControl_2800"), MessageManager.ShowType.NORMAL);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// Updates which skill ids are displayed.
    /// </summary>
    private void Fun_77_27(INetData receiveData)
    {
      LoveSkillShowMsg_77_27 msg = new LoveSkillShowMsg_77_27();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.updateShowSkill(msg.skillids);
    }

    /// <summary>
    /// The faith and donate replies pass the whole message to LoveMode, which reads the fields.
    /// </summary>
    private void Fun_77_30(INetData receiveData)
    {
      LoveFaithInfoMsg_77_30 msg = new LoveFaithInfoMsg_77_30();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateLoveFaith(msg);
    }

    private void Fun_77_31(INetData receiveData)
    {
      LoveDonateMsg_77_31 msg = new LoveDonateMsg_77_31();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateLoveDonate(msg);
    }

    /// <summary>
    /// Reply to EnterLoveEnterLoveDungeon; only errors show here.
    /// </summary>
    private void Fun_77_32(INetData receiveData)
    {
      LoveEnterLoveDungeonMsg_77_32 msg = new LoveEnterLoveDungeonMsg_77_32();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// The dungeon info, rank and score replies all pass their whole message to LoveMode.
    /// </summary>
    private void Fun_77_33(INetData receiveData)
    {
      LoveLoveDungeonInfoMsg_77_33 msg = new LoveLoveDungeonInfoMsg_77_33();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateCopyInfo(msg);
    }

    private void Fun_77_34(INetData receiveData)
    {
      LoveLoveDungeonRankMsg_77_34 msg = new LoveLoveDungeonRankMsg_77_34();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateCopyRank(msg);
    }

    private void Fun_77_36(INetData receiveData)
    {
      LoveLoveDungeonScoreMsg_77_36 msg = new LoveLoveDungeonScoreMsg_77_36();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateFightInfo(msg);
    }

    /// <summary>
    /// Reply to CallLove on the inviter's side; only errors show here, and the partner gets 77_38.
    /// </summary>
    private void Fun_77_37(INetData receiveData)
    {
      LoveLoveDungeonCallMsg_77_37 msg = new LoveLoveDungeonCallMsg_77_37();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// Invitation from the partner. If a countdown alert is already active, isDowtTime is true and
    /// a second invitation is dropped. OK sends reply 1, cancels the timers and sends 77_32 to
    /// enter; cancel sends reply 0 and cancels the timers.
    /// </summary>
    private void Fun_77_38(INetData receiveData)
    {
      LoveLoveDungeonCallReceiveMsg_77_38 msg = new LoveLoveDungeonCallReceiveMsg_77_38();
      msg.read(receiveData.GetMemoryStream());
      if (!ConfirmMgr.Instance.isDowtTime)
      {
        ConfirmMgr.Instance.isDowtTime = true;
        ConfirmMgr.Instance.downTime = 10;
        this.cView = ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("LoveControl_3000"), "OK", delegate {
          this.ReturnCallLove(1);
          // CancelAll takes a method name, so "CloseView" stops the auto-close timer set on
          // cView.CloseView below, and "DownTime" stops any countdown timer registered under that
          // name.
          vp_Timer.CancelAll("CloseView");
          vp_Timer.CancelAll("DownTime");
          this.EnterLoveEnterLoveDungeon();
        }, LanguageManager.GetWord("LoveControl_3100"), delegate {
          this.ReturnCallLove(0);
          vp_Timer.CancelAll("CloseView");
          vp_Timer.CancelAll("DownTime");
        }, LanguageManager.GetWord("LoveControl_3200"));
        // Closes the dialog after 10 seconds, the same span set in downTime.
        vp_Timer.In(10f, new vp_Timer.Callback(this.cView.CloseView), (vp_Timer.Handle) null);
      }
    }

    /// <summary>
    /// The partner's answer to this client's invitation: reply 1 makes this client enter too by
    /// sending 77_32, and any other value shows a refusal message.
    /// </summary>
    private void Fun_77_39(INetData receiveData)
    {
      LoveLoveDungeonCallReplyMsg_77_39 msg = new LoveLoveDungeonCallReplyMsg_77_39();
      msg.read(receiveData.GetMemoryStream());
      if (msg.reply == 1)
      {
        this.EnterLoveEnterLoveDungeon();
      }
      else
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_2900"), MessageManager.ShowType.NORMAL);
      }
    }

    /// <summary>
    /// Zone data for the role requested through GetInfo.
    /// </summary>
    private void Fun_76_1(INetData receiveData)
    {
      ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateZoneInfo(msg);
    }

    private void Fun_76_10(INetData receiveData)
    {
      ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.SetFriLimit(msg.messageSetting == 1);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    private void Fun_76_11(INetData data)
    {
      ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
      msg.read(data.GetMemoryStream());
      string text = string.Format(LanguageManager.GetWord("LoveControl_100") + ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("LoveControl_2300")) + LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
      if (msg.showType == 2)
      {
        text = string.Format(LanguageManager.GetWord("LoveControl_2500"), "love_view", msg.roleId, ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("LoveControl_2600")));
      }
      else if (MeVo.instance.Id == msg.roleId)
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_200"), MessageManager.ShowType.NORMAL);
      }
      Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, text, msg.chatType, msg.customIcon, true, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
    }

    /// <summary>
    /// Replaces the zone log requested through GetZoneLog.
    /// </summary>
    private void Fun_76_12(INetData receiveData)
    {
      ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateZoneLog(msg.log);
    }

    /// <summary>
    /// Stores the sex the server confirms after SetSex.
    /// </summary>
    private void Fun_76_13(INetData receiveData)
    {
      ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateSex(msg.sex);
    }

    private void Fun_76_14(INetData receiveData)
    {
    }

    /// <summary>
    /// The message is read only to consume its bytes; this handler just raises LoveMode's tip flag
    /// and never clears it.
    /// </summary>
    private void Fun_76_15(INetData receiveData)
    {
      new ZoneMessageTipsMsg_76_15().read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.ZoneMsgTip = true;
    }

    /// <summary>
    /// Passes the page number, the total page count and that page's messages.
    /// </summary>
    private void Fun_76_2(INetData receiveData)
    {
      ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
      msg.read(receiveData.GetMemoryStream());
      Singleton<LoveMode>.Instance.UpdateMsg(msg.page, msg.pageSum, msg.message);
    }

    private void Fun_76_3(INetData receiveData)
    {
      new ZoneEnterMsg_76_3().read(receiveData.GetMemoryStream());
    }

    private void Fun_76_4(INetData receiveData)
    {
      ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.UpdateSign(msg.info);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    private void Fun_76_5(INetData receiveData)
    {
      Singleton<WaitingView>.Instance.CloseView();
      ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.UpdateLike(msg.hot);
        Singleton<LoveMode>.Instance.UpdateGift(msg.giftNum);
        MessageManager.Show(LanguageManager.GetWord("LoveControl_300"), MessageManager.ShowType.NORMAL);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    private void Fun_76_6(INetData receiveData)
    {
      ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.UpdateMsg(msg.message);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// On success the server's gift count replaces LoveMode's value.
    /// </summary>
    private void Fun_76_7(INetData receiveData)
    {
      ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        Singleton<LoveMode>.Instance.UpdateGift(msg.num);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// Opens ShakePersonView with the result of a Shake request.
    /// </summary>
    private void Fun_76_8(INetData receiveData)
    {
      ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
      msg.read(receiveData.GetMemoryStream());
      Singleton<ShakePersonView>.Instance.OpenView(msg.info);
    }

    private void Fun_76_9(INetData receiveData)
    {
      ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
      msg.read(receiveData.GetMemoryStream());
      if (msg.code == 0)
      {
        MessageManager.Show(LanguageManager.GetWord("LoveControl_400"), MessageManager.ShowType.NORMAL);
        Singleton<LoveMode>.Instance.DelMsg(msg.id);
      }
      else
      {
        ErrorCodeManager.ShowError(msg.code);
      }
    }

    /// <summary>
    /// Each request method below only writes and sends its packet; the answer arrives later in the
    /// matching handler, and this one's is Fun_76_7.
    /// </summary>
    public void AddGift(uint num)
    {
      MemoryStream stream = Module_76.write_76_7(num);
      AppNet.gameNet.send(stream);
    }

    internal void GetInfo(ulong roleId)
    {
      MemoryStream stream = Module_76.write_76_1(roleId);
      AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// page is a byte, so only pages 0 to 255 can be requested; the answer goes to Fun_76_2.
    /// </summary>
    internal void GetMsg(ulong roleId, byte page)
    {
      MemoryStream stream = Module_76.write_76_2(roleId, page);
      AppNet.gameNet.send(stream);
    }

    internal void Like(ulong roleId)
    {
      MemoryStream stream = Module_76.write_76_5(roleId);
      AppNet.gameNet.send(stream);
    }

    internal void Msg(ulong roleId, string msg)
    {
    }

    public void Shake()
    {
      MemoryStream stream = Module_76.write_76_8();
      AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// The direct answer is Fun_77_1; the target's decision arrives later as a 77_5 push.
    /// </summary>
    public void SayLove(ulong roleId)
    {
      MemoryStream stream = Module_77.write_77_1(roleId);
      AppNet.gameNet.send(stream);
    }

    internal void SetSex(LoveMode.ZoneSex zoneSex)
    {
      // The enum is narrowed to a byte, so any value above 255 would be sent as its low byte.
      MemoryStream stream = Module_76.write_76_13((byte) zoneSex);
      AppNet.gameNet.send(stream);
    }

    internal void SetCity(string city)
    {
    }

    internal void Show(ChatType type, int showType)
    {
      // The send time is stamped before the packet leaves, so LoveMode holds the time of the last
      // attempt. Both arguments are cast to byte unchecked, so a showType of 258 would be sent as
      // 2.
      Singleton<LoveMode>.Instance.SendTime = Time.time;
      MemoryStream stream = Module_76.write_76_11((byte) type, (byte) showType);
      AppNet.gameNet.send(stream);
    }

    internal void Sign(string sign)
    {
      MemoryStream stream = Module_76.write_76_4(sign);
      AppNet.gameNet.send(stream);
    }

    public void BuyMount(uint id)
    {
      // Answer in Fun_77_19, which adds this one mount to LoveMode.
      MemoryStream stream = Module_77.write_77_19(id);
      AppNet.gameNet.send(stream);
    }

    internal void DelMsg(uint id)
    {
      MemoryStream stream = Module_76.write_76_9(id);
      AppNet.gameNet.send(stream);
    }

    public void GetMountInfo()
    {
      // Answer in Fun_77_18, which replaces the whole mount list.
      MemoryStream stream = Module_77.write_77_18();
      AppNet.gameNet.send(stream);
    }

    internal void GetZoneLog()
    {
      MemoryStream stream = Module_76.write_76_12();
      AppNet.gameNet.send(stream);
    }

    internal void request77_22()
    {
      // Asks whether the breakup tip should show; Fun_77_22 sets ShowLoveBreakTips from the
      // answer.
      MemoryStream stream = Module_77.write_77_22();
      AppNet.gameNet.send(stream);
    }

    internal void SetFriLimit(bool isFriLimit)
    {
      // The flag is encoded as byte 1 for true and 0 for false.
      MemoryStream stream = Module_76.write_76_10(isFriLimit ? ((byte) 1) : ((byte) 0));
      AppNet.gameNet.send(stream);
    }

    public void AnwserRequestLove(ulong roleID, bool isAgree)
    {
      // The first argument 1 answers a love request and 2 answers a parting request, matching the
      // type values pushed in 77_4.
      MemoryStream stream = Module_77.write_77_3(1, roleID, isAgree);
      AppNet.gameNet.send(stream);
    }

    public void AnwserRequestParted(ulong roleID, bool isAgree)
    {
      MemoryStream stream = Module_77.write_77_3(2, roleID, isAgree);
      AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Looks the partner up in the friend list and blocks the call only when the partner is found
    /// and isOnline is 0; if the partner is missing from the list, the call goes ahead. The confirm
    /// shows the colored partner name and the remaining CallCount, OK sends 77_14, and cancel has
    /// no callback.
    /// </summary>
    public void CallLover()
    {
      PCustomDataType.PRelationInfo lover = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
      if ((lover != null) && (lover.isOnline == 0))
      {
        MessageManager.ShowError(LanguageManager.GetWord("LoveControl_1600"));
        return;
      }
      string info = string.Format(LanguageManager.GetWord("LoveControl_1700"), string.Format("[009CED]{0}[-]", MeVo.instance.loveName), Singleton<LoveMode>.Instance.CallCount);
      ConfirmMgr.Instance.ShowCommonAlert(info, "OK_CANCEL", delegate {
        this.RequestCallLover();
      }, LanguageManager.GetWord("LoveControl_1800"), null, LanguageManager.GetWord("LoveControl_1900"));
    }

    /// <summary>
    /// Both acceptance paths use this: the OK button in Fun_77_38, and reply 1 in Fun_77_39.
    /// </summary>
    public void EnterLoveEnterLoveDungeon()
    {
      MemoryStream stream = Module_77.write_77_32();
      AppNet.gameNet.send(stream);
    }

    public void RequestCallCount()
    {
      // Answer in Fun_77_17, which refreshes the CallCount shown by CallLover.
      MemoryStream stream = Module_77.write_77_17();
      AppNet.gameNet.send(stream);
    }

    public void RequestCallLover()
    {
      MemoryStream stream = Module_77.write_77_14();
      AppNet.gameNet.send(stream);
    }

    public void RequestCallLoverAnswer(byte answer)
    {
      // 1 accepts and 0 declines a summons; Fun_77_15 reports a decline.
      MemoryStream stream = Module_77.write_77_15(answer);
      AppNet.gameNet.send(stream);
    }

    public void RequestGetLoveReward(byte id)
    {
      // Fun_77_13 marks reward id as claimed on success.
      MemoryStream stream = Module_77.write_77_13(id);
      AppNet.gameNet.send(stream);
    }

    public void RequestLoveLog()
    {
      // Fun_77_10 closes the waiting view when the log arrives.
      MemoryStream stream = Module_77.write_77_10();
      AppNet.gameNet.send(stream);
    }

    public void RequestLoveRewardInfo()
    {
      // Fun_77_12 stores the rewards and may open the reward view.
      MemoryStream stream = Module_77.write_77_12();
      AppNet.gameNet.send(stream);
    }

    public void requestSkillFeed(byte skillId, uint num)
    {
      // The answer in Fun_77_25 carries the new progress sum for this skill.
      MemoryStream stream = Module_77.write_77_25(skillId, num);
      AppNet.gameNet.send(stream);
    }

    public void requestSkillInfo()
    {
      MemoryStream stream = Module_77.write_77_24();
      AppNet.gameNet.send(stream);
    }

    public void requestSkillUpgrade(byte skillId)
    {
      // Fun_77_26 updates the skill list and shows a success message.
      MemoryStream stream = Module_77.write_77_26(skillId);
      AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Shows the system breakup prompt, whose OK calls SayGoodBye(2, false). It also sends 77_22
    /// and clears the tip flag locally right away, without waiting for the user's choice, so the
    /// prompt is not offered again until the server sets the flag.
    /// </summary>
    public void SystemLoveBreak()
    {
      string info = LanguageManager.GetWord("LoveControl_2000");
      ConfirmMgr.Instance.ShowSelectOneAlert(info, "SELECT_ONE", delegate {
        this.SayGoodBye(2, false);
      }, LanguageManager.GetWord("LoveControl_2100"), null, LanguageManager.GetWord("LoveControl_2200"));
      this.request77_22();
      this.ShowLoveBreakTips = false;
    }

    /// <summary>
    /// Passes to MarryControl with the argument order swapped. Type 1 with force comes from the
    /// Fun_77_2 prompt, and type 2 without force comes from SystemLoveBreak.
    /// </summary>
    public void SayGoodBye(byte type = 1, bool isForce = false)
    {
      Singleton<MarryControl>.Instance.CallDivorce(isForce, type);
    }

    public void LoveFaithRequest()
    {
      // The faith and donate answers arrive in Fun_77_30 and Fun_77_31.
      MemoryStream stream = Module_77.write_77_30();
      AppNet.gameNet.send(stream);
    }

    public void LoveDonateRequest()
    {
      MemoryStream stream = Module_77.write_77_31();
      AppNet.gameNet.send(stream);
    }

    internal void GetCopyInfo()
    {
      // Answers arrive in Fun_77_33 for info and Fun_77_34 for rank.
      MemoryStream stream = Module_77.write_77_33();
      AppNet.gameNet.send(stream);
    }

    internal void GetCopyRankInfo()
    {
      MemoryStream stream = Module_77.write_77_34();
      AppNet.gameNet.send(stream);
    }

    internal void CallLove()
    {
      // Invites the partner into the dungeon; the partner receives 77_38 and its reply comes back
      // as 77_39.
      MemoryStream stream = Module_77.write_77_37();
      AppNet.gameNet.send(stream);
    }

    internal void ReturnCallLove(byte reply)
    {
      // Sent from the Fun_77_38 dialog with 1 for OK and 0 for cancel.
      MemoryStream stream = Module_77.write_77_39(reply);
      AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Starts false. Fun_77_22 sets it from the server, and SystemLoveBreak clears it.
    /// </summary>
    public bool ShowLoveBreakTips { get; set; }
  }
}
