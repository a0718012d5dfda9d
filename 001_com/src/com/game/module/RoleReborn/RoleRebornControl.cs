/*
 * Handles the character rebirth exchange with the server. Reborn sends the request, and Fun_3_54
 * decodes the reply registered under command 822. On success it plays a UI effect, stores the new
 * rebirth level on MeVo and then notifies RoleRebornMode so that open views can refresh. The
 * remaining helpers split a flat level into a rebirth count and a level within the current stage
 * for display, and rely on RoleRebornMode for the arithmetic.
 */
using Proto;
using UnityEngine;
using com.game.module.test;
using com.net;
using com.net.interfaces;

namespace com.game.module.RoleReborn
{
    class RoleRebornControl : BaseControl<RoleRebornControl>
    {

        protected override void NetListener()
        {
            base.NetListener();
            // Binds the rebirth reply to its handler; without this registration the reply that
            // follows Reborn is never processed.
            AppNet.main.addCMD(822u, Fun_3_54);            
        }

        private void Fun_3_54(INetData receiveData)
        {
            RoleRebirthMsg_3_54 msg = new RoleRebirthMsg_3_54();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                com.game.module.effect.EffectMgr.Instance.CreateUIEffect(com.game.utils.UrlUtils.GetMainEffectUrl("20068"), Vector3.zero, null, true, delegate(GameObject obj)
                {
                    // Pushes the effect forward on the z axis and moves it onto the TopUI layer so
                    // it renders above the panels.
                    obj.transform.localPosition = new Vector3(0, 0, 60);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                });
                // MeVo is updated before the mode broadcast, so listeners that read RebirthLevel
                // already see the new value.
                com.game.vo.MeVo.instance.RebirthLevel = msg.rebirthLvl;
                Singleton<RoleRebornMode>.Instance.DataUpdateWithParam(RoleRebornMode.UPDATE_REBORN, msg);
            }
            else
            {
                // Any nonzero code counts as a failure and is only reported, with no change to
                // local state.
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void setLvlView(int lvl,UILabel txtreborn, UILabel txtlvl)
        {
            // Levels are split into stages of REBORN_LV. For example, 320 shows level 20 with 2
            // rebirths, and an exact multiple such as 300 shows 150 with 1 rebirth rather than 0
            // with 2. Levels of 150 and below leave the rebirth label empty.
            if (lvl > RoleRebornMode.REBORN_LV)
            {
                if (lvl % RoleRebornMode.REBORN_LV == 0)
                {
                    txtlvl.text = RoleRebornMode.REBORN_LV.ToString();
                    txtreborn.text = (lvl / RoleRebornMode.REBORN_LV - 1).ToString();
                }
                else
                {
                    txtlvl.text = (lvl % RoleRebornMode.REBORN_LV).ToString();
                    txtreborn.text = (lvl / RoleRebornMode.REBORN_LV).ToString();
                }                
            }
            else
            {
                txtreborn.text = string.Empty;
                txtlvl.text = lvl.ToString();
            }
        }

        public void setLvView(int lv, GameObject reborn, GameObject noReborn,string color = "[5b3818]")
        {
            // Above REBORN_LV the reborn object is shown with the stage count; otherwise it stays
            // hidden and its label is cleared.
            bool reb = Singleton<RoleRebornMode>.Instance.IsReborn(lv);
            reborn.SetActive(reb);
            if (reb)
            {
                NGUITools.FindInChild<UILabel>(reborn, "lv").text = Singleton<RoleRebornMode>.Instance.GetReborn(lv).ToString();
                NGUITools.FindInChild<UILabel>(noReborn, "lv").text  = Singleton<RoleRebornMode>.Instance.GetLv(lv).ToString();
            }
            else
            {
                NGUITools.FindInChild<UILabel>(reborn, "lv").text = string.Empty;
                NGUITools.FindInChild<UILabel>(noReborn, "lv").text = Singleton<RoleRebornMode>.Instance.GetLv(lv).ToString();
            }
        }

        public void Reborn()
        {
            var buff = Module_3.write_3_54();
            AppNet.gameNet.send(buff);
        }

        public void setLvView(int lv, GameObject parent,string color = "[5b3818]")
        {
            // Expects child objects named reborn and noReborn under parent.
            var reborn = NGUITools.FindChild(parent, "reborn");
            var noReborn = NGUITools.FindChild(parent, "noReborn");
            setLvView(lv, reborn, noReborn, color);
        }
    }

}
