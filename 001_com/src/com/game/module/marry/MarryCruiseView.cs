/*
 * Runs the cruise screen of the marriage module. It shows a countdown with a cruise button, flower
 * and candy buttons with cooldown overlays, and a panel for sending flowers with a message.
 * OpenView(state, time) stores the mode and an absolute end time. Update refreshes the countdown
 * and button visibility once a second, and drains both cooldowns every frame. Button clicks check
 * local conditions first, then send requests through MarryControl.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.sound;
using com.game.Public.Confirm;
using com.u3d.bases.display.character;
using com.game.module.main;
using com.u3d.bases.display;
using com.game.vo;
using com.game.module.Guide;
using com.game.utils;
using com.net;
using Com.Game.Module.Chat;

namespace com.game.module.marry
{
    class MarryCruiseView : BaseView<MarryCruiseView>
    {
        protected UILabel lab_CruiseTime;
        protected UIWidgetContainer btn_Cruise;
        protected UIWidgetContainer btn_Flower;
        protected UIWidgetContainer btn_Candy;

        private UISprite spr_FlowerCD;
        private UISprite spr_CandyCD;
        /// <summary>
        /// Both cooldown arrays use index 0 for flowers and index 1 for candy. m_CDTime holds each
        /// full cooldown in seconds, and m_CD holds the seconds still remaining.
        /// </summary>
        private float[] m_CDTime = new float[2] { 5f, 5f };
        private float[] m_CD = new float[2];
        /// <summary>
        /// Filled in Init with the same index order as m_CD, so Update can drive each overlay from
        /// its matching cooldown.
        /// </summary>
        private UISprite[] m_CDSprite;

        private GameObject m_flower;
        private Button btn_send;
        private UILabel lab_count;
        private UIInput inp_totalMoney;
        private UIInput inp_content;

        /// <summary>
        /// When this is 0, the flower and candy buttons are hidden and the cruise button opens the
        /// invite confirmation. Any other value shows both buttons and makes the cruise button do
        /// nothing.
        /// </summary>
        private byte m_State;

        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        public override string url
        {
            get { return "UI/Marry/MarryCruiseView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            base.Init();

            m_CDSprite = new UISprite[2];
            btn_Cruise = FindInChild<UIWidgetContainer>("btncruise/btn_cruise");
            lab_CruiseTime = btn_Cruise.gameObject.FindInChild<UILabel>("lab_time");

            btn_Flower = FindInChild<UIWidgetContainer>("btnflower/btn_flower");
            btn_Candy = FindInChild<UIWidgetContainer>("btncandy/btn_candy");

            // The two icons are set from fixed item ids in code, not taken from the prefab.
            btn_Flower.gameObject.FindInChild<UISprite>("icon").SetItemIcon(400044);
            btn_Candy.gameObject.FindInChild<UISprite>("icon").SetItemIcon(400041);

            spr_FlowerCD = btn_Flower.gameObject.FindInChild<UISprite>("CD");
            spr_CandyCD = btn_Candy.gameObject.FindInChild<UISprite>("CD");
            // Overlays start empty so the buttons look ready before the first Update sets the
            // fill.
            spr_FlowerCD.fillAmount = 0;
            spr_CandyCD.fillAmount = 0;

            m_CDSprite[0] = spr_FlowerCD;
            m_CDSprite[1] = spr_CandyCD;

            m_flower = FindChild("flowerview");
            m_flower.SetActive(false);

            m_flower.FindInChild<Button>("btn_close").onClick = (_) =>
            {
                m_flower.SetActive(false);
            };
            m_flower.FindInChild<Button>("btn_del").onClick = OnBtnClickDel;
            m_flower.FindInChild<Button>("btn_add").onClick = OnBtnClickAdd;
            m_flower.FindInChild<Button>("btn_send").onClick = OnBtnClickSend;

            lab_count = m_flower.FindInChild<UILabel>("lab_count");

            inp_totalMoney = m_flower.FindInChild<UIInput>("totalMoney");
            inp_content = m_flower.FindInChild<UIInput>("content");

            // Every edit to the amount field recomputes the cost label.
            EventDelegate.Add(inp_totalMoney.onChange, () =>
            {
                UpdateFlowerInfo();
            });

            btn_Cruise.onClick = (_) =>
            {
                if (m_State == 0)
                {
                    UpdateCruiseInvite();
                }
            };

            btn_Candy.onClick = (_) =>
            {
                // The candy count is checked before the cooldown. With candy left but the cooldown
                // still running, the click is silently ignored; the cooldown starts only when a
                // request is sent.
                if (MarryMode.Instance.CruseCandyNum > 0)
                {
                    if (m_CD[1] <= 0)
                    {
                        m_CD[1] = m_CDTime[1];

                        MarryControl.Instance.Send61_45();
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryCruiseView_100"));
                }
            };

            btn_Flower.onClick = (_) =>
            {
                // The flower cooldown starts when the panel opens, not when the flowers are sent.
                if (m_CD[0] <= 0)
                {
                    m_CD[0] = m_CDTime[0];

                    UpdateFlowerInfo();
                    m_flower.SetActive(true);
                }
            };
        }
        /// <summary>
        /// Absolute Time.time at which the cruise countdown ends.
        /// </summary>
        float f_Time;
        public void OpenView(byte state, ushort time)
        {
            m_State = state;
            // For example, time = 300 passed at Time.time 100 gives an end at 400.
            f_Time = Time.time + time;
            OpenView();
        }

        /// <summary>
        /// Throttles the UI refresh to once per second; it starts at 0, so the first Update
        /// refreshes at once.
        /// </summary>
        float f_UpdateTime;
        public override void Update()
        {
            if (Time.time > f_UpdateTime)
            {
                f_UpdateTime = Time.time + 1f;
                UpdateTime();

                if (m_State == 0)
                {
                    btn_Flower.SetActive(false);
                    btn_Candy.SetActive(false);
                }
                else
                {
                    btn_Flower.SetActive(true);
                    btn_Candy.SetActive(true);
                }
            }


            // Each frame removes elapsed time, clamps at 0, and sets fill = remaining / total; for
            // example, 2.5 s left of 5 s gives a fill of 0.5.
            for (int i = 0; i < m_CD.Length; i++)
            {
                m_CD[i] -= Time.deltaTime;
                if (m_CD[i] < 0)
                {
                    m_CD[i] = 0;
                }
                m_CDSprite[i].fillAmount = m_CD[i] / m_CDTime[i];
            }
            base.Update();
        }

        private void UpdateTime()
        {
            // Once the end time is reached, the cruise button is hidden and its label cleared.
            if (Time.time >= f_Time)
            {
                btn_Cruise.SetActive(false);
                lab_CruiseTime.text = string.Empty;
            }
            else
            {
                btn_Cruise.SetActive(true);
                // The cast truncates, so 59.7 seconds left is shown as 59.
                lab_CruiseTime.text = TimeUtil.GetTimeMmss((int)(f_Time - Time.time));
            }
        }

        public void UpdateCruiseInvite()
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryCruiseView_200"), "", () =>
            {
                MarryControl.Instance.Send61_41();
            });
        }
        /// <summary>
        /// Offers two choices, sending Send61_43 with true for accept and false for decline.
        /// </summary>
        public void UpdateCruiseRecv()
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryCruiseView_300"),
                "", () =>
            {
                MarryControl.Instance.Send61_43(true);
            }, "", () =>
            {
                MarryControl.Instance.Send61_43(false);
            });
        }

        public void OnBtnClickSend(GameObject o)
        {
            // Newlines are stripped and the chat filter applied before the 30-character limit is
            // checked, so the limit counts the filtered text.
            string txt = inp_content.label.text;
            txt = txt.Replace("\n", string.Empty);
            txt = ChatView.Instance.FilterContent(txt);
            if (txt.Length > 30)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryCruiseView_400"));
                return;
            }
            // Each flower costs 10 diamonds, so 30 flowers need 300. The product is computed as a
            // long before the cast.
            if (MeVo.instance.diamond < (ulong)(m_flowerNum * 10L))
            {
                MessageManager.Show(LanguageManager.GetWord("MarryCruiseView_500"));
                return;
            }

            MarryControl.Instance.Send61_46((ushort)m_flowerNum, txt);

            m_flower.SetActive(false);
        }
        public void OnBtnClickAdd(GameObject o)
        {
            // An empty field counts as 10, so the first add gives 20.
            m_flowerNum = string.IsNullOrEmpty(inp_totalMoney.label.text) ? 10 : int.Parse(inp_totalMoney.label.text);
            m_flowerNum += 10;

            inp_totalMoney.value = m_flowerNum.ToString();

            UpdateFlowerInfo();
        }
        public void OnBtnClickDel(GameObject o)
        {
            m_flowerNum = string.IsNullOrEmpty(inp_totalMoney.label.text) ? 10 : int.Parse(inp_totalMoney.label.text);
            m_flowerNum -= 10;
            // The count never drops below 10; for example, 10 - 10 = 0 is raised back to 10.
            m_flowerNum = Math.Max(10, m_flowerNum);

            inp_totalMoney.value = m_flowerNum.ToString();

            UpdateFlowerInfo();
        }
        /// <summary>
        /// Holds the count last parsed from the amount field and is read by the send handler.
        /// </summary>
        public int m_flowerNum = 10;
        public void UpdateFlowerInfo()
        {
            m_flowerNum = string.IsNullOrEmpty(inp_totalMoney.label.text) ? 10 : int.Parse(inp_totalMoney.label.text);
            // The label shows the total cost, which is the count times 10.
            lab_count.text = string.Format(LanguageManager.GetWord("MarryCruiseView_600"), m_flowerNum * 10);
        }
    }
}
