/*
 * One reward marker on the love-task progress bar. It shows an item icon, the item count and the
 * number of finished tasks needed, and it reflects a claim state. Setting status repaints the icon
 * only when the value changes. The icon turns gray for canNotGet and gets a glow effect and a
 * click handler for Get. A click sends the needed count as the reward id to LoveMissionControl,
 * and that reply later changes the state through the view.
 */
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.module.test;

namespace com.game.module.Baby
{
    public class LoveMissionRewardItem : MonoBehaviour
    {
        public  uint needFinishNum;
        /// <summary>
        /// Starts as hadGet, so a first assignment of hadGet repaints nothing and leaves the
        /// default look.
        /// </summary>
        StatusReward _status = StatusReward.hadGet;
        ItemContainer goodsItem; //物品icon
        UILabel lab_desc;
        void Awake()
        {
            // Awake must run before SetInfo, because SetInfo writes into these children.
            goodsItem = NGUITools.FindChild(gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_num");
        }
         public void SetInfo(uint []parms)
         {
            // parms is one reward row: {needed finished tasks, item id, item count}.
            needFinishNum = parms[0];
            uint itemId = parms[1];
            uint itemNum = parms[2];
            goodsItem.setGoods(itemId, 0);
            goodsItem.setItemCount(itemNum);
            goodsItem.updateGoodsSprite();
            lab_desc.text = LanguageManager.GetWord("LoveMissionRewardItem_200") + needFinishNum +LanguageManager.GetWord("LoveMissionRewardItem_100");
         }
         public StatusReward status
         {
             get
             {
                 return _status;
             }
             set
             {
                 if (_status == value) return;
                 _status = value;
                 SetRewardEffect(goodsItem);
             }
         }
         /// <summary>
         /// 设置奖励效果，是否特效等等
         /// </summary>
         private void SetRewardEffect(ItemContainer ic)
         {
             if (ic == null)
                 return;
             bool showEffect = _status == StatusReward.Get;//是否显示特效
             if (ic.spriteIcon != null)
             {
                 ic.spriteIcon.IsGray = StatusReward.canNotGet == _status;
                 if (ic.spriteEffectBackground != null)
                 {
                     ic.spriteEffectBackground.IsGray = ic.spriteIcon.IsGray;
                 }
             }
             // The effect child is named r_effect, so a later call reuses it instead of loading it
             // again.
             GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
             if (eff != null)
             {
                 eff.SetActive(showEffect);
             }
             else
                 if (showEffect)
                 {
                     string url = UrlUtils.GetUIEffectUrl("30054");
                     AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                     {
                         // Searched again inside the load callback because another load may have
                         // attached an effect in the meantime. This stops a second copy from being
                         // created.
                         eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                         if (eff != null)
                         {
                             eff.SetActive(showEffect);
                         }
                         else if (obj1 != null)
                         {
                             eff = GameObject.Instantiate(obj1) as GameObject;
                             com.game.module.effect.CommonEffectControler.DoGameObject(eff, url);
                             eff.SetActive(false);
                             // Setting the parent keeps the world transform and changes
                             // localScale. The prefab's scale is therefore saved first and
                             // restored after parenting.
                             Vector3 vec = eff.transform.localScale;
                             eff.transform.parent = ic.transform;
                             eff.transform.localPosition = Vector3.zero;
                             eff.transform.localScale = vec;
                             eff.transform.localEulerAngles = Vector3.zero;
                             eff.SetActive(true);
                             eff.name = "r_effect";
                         }
                     });
                 }

             // Only a claimable item answers clicks; every other state clears the handler.
             if (showEffect)
             {
                 ic.onClick = OnClickReward;
             }
             else
             {
                 ic.onClick = null;
             }
         }

         private void OnClickReward(UnityEngine.GameObject obj)
         {
             Singleton<LoveMissionControl>.Instance.ReqGetReward((byte)needFinishNum);
         }

       
    }
}
