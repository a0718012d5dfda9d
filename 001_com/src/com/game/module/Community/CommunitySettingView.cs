/*
 * Lets the player edit a community profile's birthday, sex and region, then sends the changes
 * through CommunityControl. HandleAfterOpenView loads the stored values from CommunityMode into
 * fields and labels. The birthday labels are changed either by the CommunityTimeSetView picker,
 * which reports back through SetDataCallBack, or by the digit pad (OnNum, OnDel, OnOk); the
 * isYear, isMonth and isDay flags choose which part the pad edits. One popup grid is shared
 * between the top-level entries (onProvincial) and the chosen province's sub-entries (onCity).
 * OnSave reparses the labels, rejects dates after the server's today, and sends the birthday, the
 * sex and a packed region code.
 */
namespace com.game.module.Community
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class CommunitySettingView : BaseView<CommunitySettingView>
    {
        private GameObject objTime;
        private UILabel labYear;
        private UILabel labMonth;
        private UILabel labDay;
        private UILabel labProvincial;
        private UILabel labCity;
        private GameObject objYear;
        private GameObject objMonth;
        private GameObject objDay;
        private UIToggle togBoy;
        private UIToggle togGirl;
        private GameObject objCity;
        private GameObject objCityBg;
        private UIGrid cityGrid;
        /// <summary>
        /// Every SysCityVo row from BaseDataMgr; onCity resolves the sub-entry ids against this
        /// list.
        /// </summary>
        private List<SysCityVo> provincialCitys;
        /// <summary>
        /// Only the rows with lvl 1, which onProvincial lists.
        /// </summary>
        private List<SysCityVo> citys;
        /// <summary>
        /// Current picks from the region popup. curCity is cleared whenever a new curProvincial is
        /// set, and OnSave sends a region only when curProvincial is set.
        /// </summary>
        private SysCityVo curProvincial;
        private SysCityVo curCity;
        /// <summary>
        /// Birthday parts being edited. OnSave reads the labels rather than these fields, so the
        /// labels are what gets saved.
        /// </summary>
        private uint year;
        private uint month;
        private uint day;
        /// <summary>
        /// Select which birthday part the digit pad edits; they are tested in year, month, day
        /// order, so only the first true flag is acted on.
        /// </summary>
        private bool isYear;
        private bool isMonth;
        private bool isDay;
        /// <summary>
        /// Year at construction, used by OnNum as the upper bound for a typed year.
        /// </summary>
        private int nowYear;

        public override string url =>
            "UI/Community/CommunitySettingView.assetbundle";

        public override bool isDestroy =>
            true;

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public CommunitySettingView()
        {
            this.nowYear = DateTime.Now.Year;
        }

        /// <summary>
        /// Binds every widget once: it looks up children by path, hides the digit pad, the
        /// highlights and the region popup, and wires the buttons. All three birthday labels open
        /// the same date picker with the current values.
        /// </summary>
        protected override void Init()
        {
            uint num;
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject o) {
                CloseView();
            };
            this.objTime = base.FindChild("time");
            this.objTime.SetActive(false);
            NGUITools.SetLayer(this.objTime, LayerMask.NameToLayer("Viewport"));
            this.labYear = this.FindInChild<UILabel>("birthday/year");
            this.labMonth = this.FindInChild<UILabel>("birthday/month");
            this.labDay = this.FindInChild<UILabel>("birthday/day");
            this.objYear = base.FindChild("birthday/year/highlight");
            this.objYear.SetActive(false);
            this.objMonth = base.FindChild("birthday/month/highlight");
            this.objMonth.SetActive(false);
            this.objDay = base.FindChild("birthday/day/highlight");
            this.objDay.SetActive(false);
            this.togBoy = this.FindInChild<UIToggle>("sex/boy");
            this.togGirl = this.FindInChild<UIToggle>("sex/girl");
            this.objCity = base.FindChild("city");
            this.objCity.SetActive(false);
            this.cityGrid = this.FindInChild<UIGrid>("city/grid");
            // Each Reposition of the grid resets the scroll view, so a refilled list is shown from
            // its start.
            this.cityGrid.onReposition = new UIGrid.OnReposition(this.FindInChild<UIScrollView>("city").ResetPosition);
            this.objCityBg = base.FindChild("citybg");
            this.objCityBg.SetActive(false);
            this.FindInChild<UIWidgetContainer>("birthday/year").onClick = delegate (GameObject o) {
                Singleton<CommunityTimeSetView>.Instance.OpenView(new CommunityTimeSetView.SetDataCallBack(this.SetDataCallBack), this.year, this.month, this.day);
            };
            this.FindInChild<UIWidgetContainer>("birthday/month").onClick = delegate (GameObject o) {
                Singleton<CommunityTimeSetView>.Instance.OpenView(new CommunityTimeSetView.SetDataCallBack(this.SetDataCallBack), this.year, this.month, this.day);
            };
            this.FindInChild<UIWidgetContainer>("birthday/day").onClick = delegate (GameObject o) {
                Singleton<CommunityTimeSetView>.Instance.OpenView(new CommunityTimeSetView.SetDataCallBack(this.SetDataCallBack), this.year, this.month, this.day);
            };
            // The digit buttons are children of the pad named 0 to 9.
            for (num = 0; num < 10; num++)
            {
                // A for-loop variable is shared by all iterations, so each handler captures its
                // own copy; without it every button would send 10.
                uint j = num;
                NGUITools.FindInChild<UIWidgetContainer>(this.objTime, num.ToString()).onClick = delegate (GameObject o) {
                    this.OnNum(j);
                };
            }
            NGUITools.FindInChild<UIWidgetContainer>(this.objTime, "ok").onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
            NGUITools.FindInChild<UIWidgetContainer>(this.objTime, "u").onClick = new UIWidgetContainer.VoidDelegate(this.OnDel);
            this.FindInChild<Button>("btn_save").onClick = new UIWidgetContainer.VoidDelegate(this.OnSave);
            this.FindInChild<Button>("btn_cancel").onClick = delegate (GameObject o) {
                CloseView();
            };
            this.FindInChild<UIWidgetContainer>("region/provincial").onClick = new UIWidgetContainer.VoidDelegate(this.onProvincial);
            this.FindInChild<UIWidgetContainer>("region/city").onClick = new UIWidgetContainer.VoidDelegate(this.onCity);
            this.labProvincial = this.FindInChild<UILabel>("region/provincial");
            this.labCity = this.FindInChild<UILabel>("region/city");
            this.provincialCitys = BaseDataMgr.instance.GetDataListByType<SysCityVo>();
            this.citys = this.provincialCitys.FindAll(c => (c.lvl == 1));
            this.FindInChild<UIWidgetContainer>("citybg/close").onClick = delegate (GameObject o) {
                this.objCity.SetActive(false);
                this.objCityBg.SetActive(false);
            };
        }

        /// <summary>
        /// Fills the shared grid with the top-level entries. Existing children are reused in order,
        /// extra ones are cloned from the last reused child, and children left over from a longer
        /// earlier list are hidden; for example, 5 children and 3 entries show 3 rows and hide 2.
        /// </summary>
        private void onProvincial(GameObject go)
        {
            this.objCity.SetActive(true);
            this.objCityBg.SetActive(true);
            GameObject tmp = null;
            for (int i = 0; (i < this.citys.Count) || (i < this.cityGrid.transform.childCount); i++)
            {
                GameObject obj3;
                if (i < this.citys.Count)
                {
                    if (i < this.cityGrid.transform.childCount)
                    {
                        obj3 = tmp = this.cityGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        obj3 = NGUITools.AddChild(this.cityGrid.gameObject, tmp);
                    }
                    obj3.SetActive(true);
                    SysCityVo vo = this.citys[i];
                    NGUITools.FindInChild<UILabel>(obj3, "label").text = vo.name;
                    // vo is declared inside the loop, so each button keeps its own entry.
                    obj3.GetComponent<Button>().onClick = delegate (GameObject o) {
                        this.SetProvincial(vo);
                    };
                }
                else
                {
                    this.cityGrid.transform.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
            }
            this.cityGrid.Reposition();
        }

        /// <summary>
        /// Lists the current province's sub ids using the same reuse-and-hide scheme as
        /// onProvincial. Without a chosen province it only shows a message.
        /// </summary>
        private void onCity(GameObject go)
        {
            if (this.curProvincial == null)
            {
                MessageManager.Show(LanguageManager.GetWord("CommunitySettingView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            this.objCity.SetActive(true);
            this.objCityBg.SetActive(true);
            GameObject obj3 = null;
            uint[] citys = this.curProvincial.sub;
            int index = 0;
            while ((index < citys.Length) || (index < this.cityGrid.transform.childCount))
            {
                GameObject obj4;
                if (index < citys.Length)
                {
                    if (index < this.cityGrid.transform.childCount)
                    {
                        obj4 = obj3 = this.cityGrid.transform.GetChild(index).gameObject;
                    }
                    else
                    {
                        obj4 = NGUITools.AddChild(this.cityGrid.gameObject, obj3);
                    }
                    obj4.SetActive(true);
                    // Each sub id is found by a linear search over all rows. The lambda runs
                    // immediately, so it reads the current index.
                    SysCityVo vo = this.provincialCitys.Find(p => (p.id == citys[index]));
                    NGUITools.FindInChild<UILabel>(obj4, "label").text = vo.name;
                    obj4.GetComponent<Button>().onClick = delegate (GameObject o) {
                        this.SetCity(vo);
                    };
                }
                else
                {
                    this.cityGrid.transform.GetChild(index).gameObject.SetActive(false);
                }
                index++;
            }
            this.cityGrid.Reposition();
        }

        /// <summary>
        /// Choosing a province closes the popup and clears the city, so a city from another
        /// province cannot stay selected.
        /// </summary>
        private void SetProvincial(SysCityVo vo)
        {
            this.objCity.SetActive(false);
            this.objCityBg.SetActive(false);
            this.curProvincial = vo;
            this.labProvincial.text = vo.name;
            this.labCity.text = null;
            this.curCity = null;
        }

        private void SetCity(SysCityVo vo)
        {
            this.objCity.SetActive(false);
            this.objCityBg.SetActive(false);
            this.curCity = vo;
            this.labCity.text = vo.name;
        }

        /// <summary>
        /// Loads the stored profile into the fields and widgets each time the view opens. A zero
        /// birthday keeps the converted month and day but sets the year to 20 years before now.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DateTime time = TimeUtil.GetTime(Singleton<CommunityMode>.Instance.Info.birthday);
            this.year = (uint) time.Year;
            this.month = (uint) time.Month;
            this.day = (uint) time.Day;
            if (Singleton<CommunityMode>.Instance.Info.birthday == 0)
            {
                this.year = (uint) (DateTime.Now.Year - 20);
            }
            if (this.month == 0)
            {
                this.month = (uint) DateTime.Now.Month;
            }
            if (this.day == 0)
            {
                this.day = (uint) DateTime.Now.Day;
            }
            this.labYear.text = this.year.ToString();
            this.labMonth.text = this.month.ToString();
            this.labDay.text = this.day.ToString();
            // Sex 1 starts the boy toggle; any other value starts the girl toggle.
            if (Singleton<CommunityMode>.Instance.Info.sex == 1)
            {
                this.togGirl.startsActive = false;
                this.togBoy.startsActive = true;
            }
            else
            {
                this.togBoy.startsActive = false;
                this.togGirl.startsActive = true;
            }
            // Region state is cleared first, so a code whose parts are not found leaves both
            // labels empty.
            this.labProvincial.text = null;
            this.labCity.text = null;
            this.curProvincial = null;
            this.curCity = null;
            uint city = Singleton<CommunityMode>.Instance.Info.city;
            // The region code packs two ids as province * 10000 + city. For 120305 the province
            // key is 12 and the city key is 305, and each is looked up separately.
            uint key = city / 0x2710;
            if (key > 0)
            {
                SysCityVo vo = BaseDataMgr.instance.GetDataById<SysCityVo>(key);
                if (vo != null)
                {
                    this.curProvincial = vo;
                    this.labProvincial.text = vo.name;
                }
            }
            uint num3 = city % 0x2710;
            if (num3 > 0)
            {
                SysCityVo vo2 = BaseDataMgr.instance.GetDataById<SysCityVo>(num3);
                if (vo2 != null)
                {
                    this.curCity = vo2;
                    this.labCity.text = vo2.name;
                }
            }
        }

        /// <summary>
        /// Rebuilds year, month and day from the labels and checks them against the server date. A
        /// later year, a later month in this year, or a later day in this month all show the same
        /// message. For example, on day 15 of month 6, day 16 of month 6 of this year is refused
        /// and day 15 passes.
        /// </summary>
        private void OnSave(GameObject go)
        {
            this.year = uint.Parse(this.labYear.text);
            this.month = uint.Parse(this.labMonth.text);
            this.day = uint.Parse(this.labDay.text);
            DateTime now = TimeUtil.GetServerDateTime();
            if (this.year > now.Year)
            {
                MessageManager.Show(LanguageManager.GetWord("CommunitySettingView_300"), MessageManager.ShowType.NORMAL);
            }
            else if ((this.month > now.Month) && (this.year == now.Year))
            {
                MessageManager.Show(LanguageManager.GetWord("CommunitySettingView_300"), MessageManager.ShowType.NORMAL);
            }
            else if (((this.day <= now.Day) || (this.year != now.Year)) || (this.month != now.Month))
            {
                // The localized format string turns the parts into text for Convert.ToDateTime,
                // which parses with the current culture. A date that does not exist, such as day
                // 31 of month 2, throws and ends in the catch.
                string str = string.Format(LanguageManager.GetWord("CommunitySettingView_200"), this.year, this.month, this.day);
                try
                {
                    // Gives seconds since the Unix epoch. A date before it gives a negative value
                    // that ToUInt32 rejects, which also lands in the catch.
                    TimeSpan span = Convert.ToDateTime(str) - new DateTime(0x7b2, 1, 1, 0, 0, 0, 0);
                    Singleton<CommunityControl>.Instance.Setbirthday(Convert.ToUInt32(span.TotalSeconds));
                }
                catch
                {
                    MessageManager.Show(str + LanguageManager.GetWord("CommunitySettingView_300"), MessageManager.ShowType.NORMAL);
                    return;
                }
                // The view closes before sex and region are sent. These calls run only when the
                // birthday was accepted.
                CloseView();
                Singleton<CommunityControl>.Instance.SetSex((byte) (this.togBoy.value ? 1 : 2));
                uint city = 0;
                if (this.curProvincial != null)
                {
                    // Packs the region the same way HandleAfterOpenView splits it; the city id is
                    // taken modulo 10000 so that it stays in the low part.
                    city = this.curProvincial.id * 0x2710;
                    if (this.curCity != null)
                    {
                        city += this.curCity.id % 0x2710;
                    }
                    Singleton<CommunityControl>.Instance.SetCity(city);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("CommunitySettingView_300"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Receives the picker's result. Both fields and labels are updated, so OnSave, which reads
        /// the labels, sees the new values.
        /// </summary>
        private void SetDataCallBack(uint year, uint month, uint day)
        {
            this.year = year;
            this.month = month;
            this.day = day;
            this.labYear.text = year.ToString();
            this.labMonth.text = month.ToString();
            this.labDay.text = day.ToString();
        }

        /// <summary>
        /// Backspace for the active part. While the part's highlight is shown, a press clears the
        /// part to 0 with an empty label; otherwise it drops the last digit, so 198 becomes 19.
        /// </summary>
        private void OnDel(GameObject go)
        {
            if (this.isYear)
            {
                if (this.objYear.activeSelf)
                {
                    this.objYear.SetActive(false);
                    this.year = 0;
                    this.labYear.text = null;
                }
                else
                {
                    this.year = this.year / 10;
                    this.labYear.text = this.year.ToString();
                }
            }
            else if (this.isMonth)
            {
                if (this.objMonth.activeSelf)
                {
                    this.objMonth.SetActive(false);
                    this.month = 0;
                    this.labMonth.text = null;
                }
                else
                {
                    this.month = this.month / 10;
                    this.labMonth.text = this.month.ToString();
                }
            }
            else if (this.isDay)
            {
                if (this.objDay.activeSelf)
                {
                    this.objDay.SetActive(false);
                    this.day = 0;
                    this.labDay.text = null;
                }
                else
                {
                    this.day = this.day / 10;
                    this.labDay.text = this.day.ToString();
                }
            }
        }

        /// <summary>
        /// Confirms the digit pad: the active part is raised to its floor (year 1900, month 1, day
        /// 1) and its label updated. Then all three fields and flags are reset and the pad and
        /// highlights are hidden, so only the labels keep the entered value.
        /// </summary>
        private void OnOk(GameObject go)
        {
            if (this.isYear)
            {
                if (this.year < 0x76c)
                {
                    this.year = 0x76c;
                    this.labYear.text = this.year.ToString();
                }
            }
            else if (this.isMonth)
            {
                if (this.month < 1)
                {
                    this.month = 1;
                    this.labMonth.text = this.month.ToString();
                }
            }
            else if (this.isDay && (this.day < 1))
            {
                this.day = 1;
                this.labDay.text = this.day.ToString();
            }
            this.day = this.month = this.year = 0;
            this.isDay = this.isMonth = this.isYear = false;
            this.objTime.SetActive(false);
            this.objYear.SetActive(false);
            this.objMonth.SetActive(false);
            this.objDay.SetActive(false);
        }

        /// <summary>
        /// Appends a digit to the active part and caps it: year at nowYear, month at 12, day at 31.
        /// For example, month 1 followed by digit 5 gives 15, which is capped to 12. Typing also
        /// hides the part's highlight, which switches OnDel from clearing to trimming.
        /// </summary>
        private void OnNum(uint num)
        {
            if (this.isYear)
            {
                this.year = (this.year * 10) + num;
                if (this.year > this.nowYear)
                {
                    this.year = (uint) this.nowYear;
                }
                this.labYear.text = this.year.ToString();
                if (this.objYear.activeSelf)
                {
                    this.objYear.SetActive(false);
                }
            }
            else if (this.isMonth)
            {
                this.month = (this.month * 10) + num;
                if (this.month > 12)
                {
                    this.month = 12;
                }
                this.labMonth.text = this.month.ToString();
                if (this.objMonth.activeSelf)
                {
                    this.objMonth.SetActive(false);
                }
            }
            else if (this.isDay)
            {
                this.day = (this.day * 10) + num;
                if (this.day > 0x1f)
                {
                    this.day = 0x1f;
                }
                this.labDay.text = this.day.ToString();
                if (this.objDay.activeSelf)
                {
                    this.objDay.SetActive(false);
                }
            }
        }
    }
}
