/*
 * Handles purchase events that arrive as JSON strings in IOSPaymentCallBack. When a purchase
 * completes with a non-empty receipt, it stores the receipt in PlayerPrefs and then resends every
 * stored receipt for the current role to the game server. PlayerPrefs holds two kinds of entries
 * that must stay in step. A role key maps to a '|'-joined list of order ids, and each order id
 * maps to the JSON body sent for it. RemoveOrder deletes an order from both entries, and until it
 * is called the order is resent on every later SendOrders.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using com.game;
using LitJson;

namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// IPhone apple 官方支付 调用对象
    /// </summary>
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class IOSPaymentManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it stays null until some instance has awoken, and the most
        /// recently awoken instance wins.
        /// </summary>
        public static IOSPaymentManager Instance { get; private set; }

        public static bool IsProductionLoaded;

        void Awake()
        {
            Instance = this;
        }

        void IOSPaymentCallBack(string data)
        {
            Debug.Log("IPhone payment callback :" + data);

            // All four keys are read before the switch for every event, including events that use
            // none of them.
            JsonData orderInfo = JsonMapper.ToObject(data);
            if (orderInfo != null)
            {
                string evt = orderInfo["event"].ToString();

                string roleKey = orderInfo["roleKey"].ToString();
                string orderId = orderInfo["identifier"].ToString();
                string receiptData = orderInfo["receipt-data"].ToString();

                switch (evt)
                {
                    case "RequestProductsFinish":
                        {
                            // The only place the product-loaded flag is set; nothing in this class
                            // clears it.
                            IsProductionLoaded = true;

                            break;
                        }
                    case "PE_PAYMENT_PURCHASING":
                        {
                            break;
                        }

                    case "PE_PAYMENT_PURCHAED":
                        {
                            // An empty receipt stores and sends nothing, so the purchase is not
                            // reported from here.
                            if (receiptData.Length > 0)
                            {
                                // The doubled braces are literal braces in String.Format, so
                                // receipt "abc" becomes {"receipt-data":"abc"}; the receipt text
                                // is inserted as is, without JSON escaping.
                                string sendData = String.Format("{{\"receipt-data\":\"{0}\"}}", receiptData);
                                SaveOrder(roleKey, orderId,sendData);


                                // Sends every stored order for the current role, not only the one
                                // just saved, so earlier unremoved orders go out again.
                                SendOrders();
                            }

                            break;
                        }

                    case "PE_PAYMENT_FAILED":
                        {
                            MessageManager.Show(LanguageManager.GetWord("IOSPaymentManager_100"), MessageManager.ShowType.NORMAL);
                            break;
                        }

                    case "PE_PAYMENT_RESTORED":
                        {
                            break;
                        }

                    case "PE_PAYMENT_REMOVED":
                        {
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Built from the current player's server id and id, e.g. serverId 3 and Id 1001 give
        /// "3_1001".
        /// </summary>
        private string CurRoleKey
        {
            get
            {
                return MeVo.instance.serverId + "_" + MeVo.instance.Id;
            }
        }

        /// <summary>
        /// Appends the id to the role's index and stores the body under the id itself. Starting
        /// from an empty index, "A" then "B" gives "|A|B"; saving a duplicate id appends it a
        /// second time. An empty roleKey falls back to CurRoleKey, and an empty orderId stores
        /// nothing.
        /// </summary>
        private void SaveOrder(string roleKey, string orderId, string data)
        {
            if (string.IsNullOrEmpty(roleKey))
                roleKey = CurRoleKey;

            if (string.IsNullOrEmpty(orderId))
                return;

            string receiptStr = PlayerPrefs.GetString(roleKey, string.Empty);

            receiptStr = receiptStr + '|' + orderId;

            PlayerPrefs.SetString(roleKey, receiptStr);
            PlayerPrefs.SetString(orderId, data);
        }

		public static bool IsGetReceiptDataAck = false;

        /// <summary>
        /// Always works on CurRoleKey's index. List.Remove drops only the first match, so "|A|B|A"
        /// minus "A" is rebuilt as "|B|A", again with a leading '|'.
        /// </summary>
        public void RemoveOrder(string orderId)
        {
            PlayerPrefs.DeleteKey(orderId);

            string receiptStr = PlayerPrefs.GetString(CurRoleKey, string.Empty);

            if (!string.IsNullOrEmpty(receiptStr))
            {
                var receiptList = receiptStr.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (receiptList.Contains(orderId))
                    receiptList.Remove(orderId);

                receiptStr = string.Empty;
                foreach (var receiptKey in receiptList)
                {
                    receiptStr = receiptStr + '|' + receiptKey;
                }

                PlayerPrefs.SetString(CurRoleKey, receiptStr);
            }
        }

        /// <summary>
        /// 发送所有缓存订单（本次未提交的订单）重复订单服务器会进行拦截处理
        /// </summary>
        public void SendOrders()
        {
            string orders = PlayerPrefs.GetString(CurRoleKey, string.Empty);
            if (!string.IsNullOrEmpty(orders))
            {
                // RemoveEmptyEntries drops the empty piece that comes before the leading '|'.
                var receiptList = orders.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var receiptKey in receiptList)
                {
                    string orderData = PlayerPrefs.GetString(receiptKey);
                    this.SendOrder(orderData);
                }
            }
        }

        /// <summary>
        /// Encodes the JSON body with Module_45.write_45_1 and sends the stream over
        /// AppNet.gameNet.
        /// </summary>
        private void SendOrder(string orderData)
        {
            MemoryStream msdata = Module_45.write_45_1(orderData);
            AppNet.gameNet.send(msdata);
        }
    }
}
