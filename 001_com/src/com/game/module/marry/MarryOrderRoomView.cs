/*
 * Shows wedding room time slots from MarryMode.MarryRoomList and lets the player book or cancel
 * one. Init wires the buttons and calls MarryControl.GetRoomInfo; the list arrives later through
 * DataUpdated with code 1. That update rebuilds the rows, picks a default selection and sets the
 * visibility of the OK, cancel and "none" objects. OpenView(type) stores the ceremony type, which
 * booking uses as a 1-based index into the SysLoveChoic rows. Booking and cancelling each pass
 * through an OK/cancel confirm dialog, which then calls MarryControl.OrderRoom or CancelRoom.
 */
using com.game.manager;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game;
using UnityEngine;
using com.game.Public.Message;
using com.game.Public.Confirm;
using System.Collections.Generic;
using PCustomDataType;
namespace com.game.module.marry
{
    public class MarryOrderRoomView : BaseView<MarryOrderRoomView>
    {
        private UIGrid grid;
        private Button btnOk;
        private Button btnCancel;
        private GameObject none;
        /// <summary>
        /// Stays 0 unless OpenView(byte) sets it; OnOrder reads choice[type - 1], so booking needs
        /// a value of 1 or more.
        /// </summary>
        private byte type = 0;
        /// <summary>
        /// 0 means no room is selected. It is filled with the first usable room on a data update,
        /// or by a toggle click.
        /// </summary>
        private ushort selectId = 0;
        /// <summary>
        /// i and h drive the alternating row shading in SetRoom and are reset to 1 after each
        /// rebuild.
        /// </summary>
        private int i = 1;
        private int h = 1;
        public override string url
        {
            get
            {
                return "UI/Marry/MarryOrderRoom.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
           
        protected override void Init()
        {
            ((Button)FindInChild<Button>("btn_close")).onClick = (GameObject obj) =>
            {
                CloseView();
            };
            grid = FindInChild<UIGrid>("timeList/grid");
            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOrder;
            btnOk.SetActive(false);
            btnCancel = FindInChild<Button>("btn_cancel");
            btnCancel.SetActive(false);
            btnCancel.onClick = onCancel;
            none = FindChild("none");
            // Only sends the request; rows appear when MarryMode raises dataUpdated with code 1.
            Singleton<MarryControl>.Instance.GetRoomInfo();
        }

        public void OpenView(byte type)
        {
            this.type = type;
            OpenView();
        }

        private void onCancel(GameObject go)
        {
            // Finds the player's own room by MyRoomId. If the list is null or has no match, no
            // dialog is shown.
            PCustomDataType.PMarryRoom marryRoom = null;
            if (Singleton<MarryMode>.Instance.MarryRoomList != null)
            {
                marryRoom = Singleton<MarryMode>.Instance.MarryRoomList.Find(o => { return o.roomId == Singleton<MarryMode>.Instance.MyRoomId; });
            }
            if (marryRoom != null)
            {
                // The confirm text includes the room's time, formatted by extoTime.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryOrderRoomView_700"), extoTime(marryRoom.time)), "OK_CANCEL", delegate() 
                {
                    Singleton<MarryControl>.Instance.CancelRoom();
                }, NGUIText.Alignment.Automatic);
            }
        }

        private void OnOrder(GameObject obj)
        {
            PCustomDataType.PMarryRoom marryRoom = null;
            // Looks for the selected room; booking goes on only if it exists and its state is 0.
            foreach (PCustomDataType.PMarryRoom p in Singleton<MarryMode>.Instance.MarryRoomList)
            {
                if (p.roomId == selectId)
                {
                    marryRoom = p;
                    break;
                }
            }
            if (marryRoom != null && marryRoom.state == 0)
            {
                string message = null;
                string word = null;
                List<SysLoveChoic> choice = BaseDataMgr.instance.GetDataListByType<SysLoveChoic>();
                // Type 1 picks the first SysLoveChoic row, type 2 the second, and so on.
                SysLoveChoic info = choice[type - 1];
                // monetype 1 uses one pair of localized texts, while 10 and 11 share another; both
                // append the price from info.diam.
                switch (info.monetype)
                {
                    case 1:
                        message = LanguageManager.GetWord("MarryOrderRoomView_200");
                        word = string.Concat(info.diam, LanguageManager.GetWord("MarryOrderRoomView_800"));
                    break;
                    case 10:
                    case 11:
                        message = LanguageManager.GetWord("MarryOrderRoomView_100");
                        word = string.Concat(info.diam, LanguageManager.GetWord("MarryOrderRoomView_900"));
                        break;
                }
                // The price is wrapped in a gold NGUI color tag and the time in a green one.
                // OrderRoom runs only when OK is pressed.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(message, string.Format("[FED600]{0}[-]",word), string.Format("[09C600]{0}[-]", extoTime(marryRoom.time))), "OK_CANCEL", delegate()
                {
                    Singleton<MarryControl>.Instance.OrderRoom(selectId, type);
                }, NGUIText.Alignment.Automatic);
            }
        }

        private void SetItem(string path, uint goodsId)
        {
            ItemContainer item = FindChild(path).AddMissingComponent<ItemContainer>().initContainer();
            item.setGoods(goodsId, 0, true, 0);
            item.updateGoodsSprite(true);
            UILabel name = item.gameObject.FindInChild<UILabel>("name");
            string word = null;
            Color color;
            GoodsConst.GetNameColor(goodsId, out word, out color);
            name.text = word;
            name.color = color;
            
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == 1 && Singleton<MarryMode>.Instance.MarryRoomList != null)
            {
                bool buttonState = true;
                GameObject tobj = null;
                foreach (PCustomDataType.PMarryRoom p in Singleton<MarryMode>.Instance.MarryRoomList)
                {
                    // The player's own room is forced to state 8 locally, so SetRoom draws it as
                    // taken and disables its toggle.
                    if (p.roomId == Singleton<MarryMode>.Instance.MyRoomId)
                    {
                        p.state = 8;
                        buttonState = false;
                    }
                    else if (p.state == 0)
                    {
                        // buttonState stays true only if no room is the player's own, free (0) or
                        // at 8. That includes an empty list, which shows "none" and hides OK.
                        buttonState = false;
                        if (selectId == 0)
                        {
                            selectId = p.roomId;
                        }
                    }
                    else if (p.state == 8)
                    {
                        // A room at 8 that is not the player's own is turned back to 0 and treated
                        // as free. This undoes a mark left on a shared room object by an earlier
                        // update.
                        buttonState = false;
                        p.state = 0;
                        if (selectId == 0)
                        {
                            selectId = p.roomId;
                        }
                    }
                    // Rows named with a roomId by an earlier rebuild are reused. Otherwise
                    // template "0" is used first, then clones of the last row used.
                    GameObject obj = grid.gameObject.FindChild(p.roomId.ToString());
                    if (obj == null)
                    {
                        if (tobj == null)
                        {
                            tobj = grid.gameObject.FindChild("0");
                            obj = tobj;
                        }
                        else
                        {
                            obj = NGUITools.AddChild(grid.gameObject, tobj);
                        }
                    }
                    else
                    {
                        tobj = obj;
                    }
                    SetRoom(obj, p);
                }
                i = 1;
                h = 1;
                grid.Reposition();
                // OK shows only when a usable room exists, the player has no room (MyRoomId 0) and
                // loveId is nonzero.
                btnOk.SetActive(!buttonState && Singleton<MarryMode>.Instance.MyRoomId == 0 && MeVo.instance.loveId != 0);
                btnCancel.SetActive(Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver);
                none.SetActive(buttonState);
            }
        }

        private void OnRoomSelect(bool state)
        {
            if (state)
            {
                // SetRoom names each row after its roomId, so parsing the toggle name gives back
                // the room id.
                selectId = ushort.Parse(UIToggle.current.name);
            }
        }

        private void SetRoom(GameObject obj, PCustomDataType.PMarryRoom mr)
        {
            // Shades a row when the parities of i and h differ. Tracing it, i=1..4 with h=1 shades
            // 2 and 4; i reaching 5 moves h to 2, so 5 and 7 are shaded; i=9 moves h to 3. This
            // gives a checkerboard in runs of four.
            if ((i % 2 == 0 && h % 2 - 1 == 0) || (i % 2 - 1 == 0 && h % 2 == 0))
            {
                obj.GetComponent<UISprite>().spriteName = "L_suk1";
            }
            obj.SetActive(true);
            obj.name = mr.roomId.ToString();
            UIToggle t = obj.GetComponent<UIToggle>();
            t.onStateChange = OnRoomSelect;
            // Rows can be selected only when they are free and the player has no room yet.
            t.enabled = mr.state == 0 && !(Singleton<MarryMode>.Instance.MyRoomId > 0);
            if (mr.roomId == selectId)
            {
                t.value = true;
            }
            string t1 = string.Empty;
            if (mr.state == 0)
            {
                t1 = string.Format("[9d7354]{0}[-]", extoTime(mr.time)) + "[09C600]" + LanguageManager.GetWord("MarryOrderRoomView_300");
                obj.FindChild("input").SetActive(true);
                obj.FindChild("hight/gou").SetActive(true);
            }
            else if (mr.state == 8)
            {
                t1 = string.Format("[9d7354]{0}[-]", extoTime(mr.time)) + "[FF0001]" + LanguageManager.GetWord("MarryOrderRoomView_400");
                obj.FindChild("input").SetActive(false);
                obj.FindChild("hight/gou").SetActive(false);
            }
            else if(mr.state==1)
            {
                t1 = "[aeaeae]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_500");
                obj.FindChild("input").SetActive(false);
                obj.FindChild("hight/gou").SetActive(false);
            } else {
                t1 = "[7c7c7c]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_600");
                obj.SetActive(false);
            }
            obj.FindInChild<UILabel>("time").text = t1;
            // Only visible rows advance the counters; h steps up when i reaches 4h+1 (5, 9,
            // 13...).
            if (mr.state == 0 || mr.state == 1 || mr.state == 8)
            {
                i++;
                if (h * 4 + 1 == i)
                {
                    h++;
                }

            }
        }

        /// <summary>
        /// Splits a minute count into hours and minutes: 754 gives "12:34".
        /// </summary>
        private string extoTime(ushort time)
        {   
            return string.Format("{0:D2}:{1:D2}",time/60, time % 60);
        }

        

    }
}
