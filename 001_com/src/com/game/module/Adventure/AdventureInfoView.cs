/*
 * Shows one adventure opponent's details and lets the player challenge it or sweep it, paying with
 * an item and, when that runs short, with diamonds. Init must run first: it looks up every label,
 * sprite and button, wires the buttons to OpenFire, OpenSDAll and OpenSDNow, and builds the four
 * trump containers. CurIndex should be set before PAdventureInfo, because the setter writes it
 * into the name text. HandleAfterOpenView loads the price record that both sweep handlers read, so
 * sweeping relies on the view having been opened first.
 */
using com.game.module.test;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Experience;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.vo;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Arena;
using com.game.utils;
using Com.Game.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.Game.Module.Adventure
{
    public class AdventureInfoView : BaseView<AdventureInfoView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }


        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        //---------------------------
        private GameObject _goSweep;

        private UISprite _head;

        private UISprite _icon1;
        private UISprite _icon2;

        private UILabel _guildName;
        private UILabel _name;
        private UILabel _num1;
        private UILabel _num2;
        private UILabel _noTrump;

        private UILabel _lvl;
        private UILabel _zhuan;
        public Button _btn_ks;

        public Button _btn_sdall;
        public Button _btn_sdnow;

        public PCustomDataType.PAdventureInfo PAdventureInfo
        {
            get { return _PAdventureInfo; }
            // Fills the whole view from the snapshot. A missing name is replaced by a generated
            // challenger name, which is stored back into the snapshot. CurIndex appears in the
            // title, so with CurIndex 5 the name reads "Name  (5/15)".
            set
            {
                _PAdventureInfo = value;
                
                if (string.IsNullOrEmpty(_PAdventureInfo.name))
                {
                    _PAdventureInfo.name = ArenaMode.GetChallengerName(_PAdventureInfo.sex, 0, string.Empty);
                }
                _name.text = _PAdventureInfo.name + "  (" + CurIndex + "/15)";
                _lvl.text = VoUtils.GetLevelString(_PAdventureInfo.level, true)[1];
                _zhuan.text = VoUtils.GetLevelString(_PAdventureInfo.level, true)[0];
                _guildName.text = LanguageManager.GetWord("AdventureInfoView_100");
                if (string.IsNullOrEmpty(_PAdventureInfo.guildName))
                {
                    _guildName.text += LanguageManager.GetWord("AdventureInfoView_200");
                }
                else
                {
                    _guildName.text += _PAdventureInfo.guildName;
                }
                // Status 2 shows the challenge button and the sweep group, and status 3 hides
                // both. Any other status leaves them as the previous snapshot set them.
                if (_PAdventureInfo.status == 2)
                {
                    _btn_ks.gameObject.SetActive(true);
                    _goSweep.SetActive(true);
                }
                else if (_PAdventureInfo.status == 3)
                {
                    _btn_ks.gameObject.SetActive(false);
                    _goSweep.SetActive(false);
                }
                _head.spriteName = _PAdventureInfo.job + "1";

                // All four containers are cleared first, so trumps from a previously shown
                // opponent never linger.
                foreach (var item in DefTrumpObjs)
                {
                    item.setTrumpVO(null);
                }

                // With 3 trumps, containers 0 to 2 are filled and shown and container 3 stays
                // cleared. With no trumps, every pass shows the no-trump label at a fixed position
                // and hides container 0 only.
                for (int i = 0; i < DefTrumpObjs.Count; i++)
                {
                    if (_PAdventureInfo.trumps.Count > 0)
                    {
                        if (_PAdventureInfo.trumps.Count > i)
                        {
                            DefTrumpObjs[i].gameObject.SetActive(true);
                            PCustomDataType.PTrumpSnapshot pTrumpMagic = _PAdventureInfo.trumps[i];

                            int index = i;
                            TrumpContainer container = DefTrumpObjs[index];
                            TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(pTrumpMagic.trumpId, pTrumpMagic.grade);
                            container.setTrumpVO(trumpVo, true);
                            NGUITools.SetActive(_noTrump, false);
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(_noTrump, true);
                        _noTrump.text = LanguageManager.GetWord("AdventureInfoView_400");

                        _noTrump.transform.localPosition = new Vector3(-185f, -10f, 0.0f);
                        DefTrumpObjs[0].gameObject.SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// Children are found by paths relative to this view. The font-size and dimension tweaks
        /// touch only the challenge and sweep-all buttons. The container order group1/1, group1/2,
        /// group2/1, group2/2 is the order in which the setter hands out trumps.
        /// </summary>
        public void Init()
        {
            _goSweep = FindChild("sweep");

            _name = this.FindInChild<UILabel>("name");
            _lvl = this.FindInChild<UILabel>("lvl");
            _zhuan = this.FindInChild<UILabel>("zhuan");
            _guildName = this.FindInChild<UILabel>("gonghui");

            _head = this.FindInChild<UISprite>("head");
            _icon1 = this.FindInChild<UISprite>("sweep/num1/icon");
            _icon2 = this.FindInChild<UISprite>("sweep/num2/icon");


            _num1 = this.FindInChild<UILabel>("sweep/num1");
            _num2 = this.FindInChild<UILabel>("sweep/num2");

            //开始挑战
            _btn_ks = this.FindInChild<Button>("btn_ks");
            _noTrump = this.FindInChild<UILabel>("group1/name");
            this.FindInChild<UILabel>("btn_ks/cZ").fontSize = 16;
            this.FindInChild<UISprite>("btn_ks/disable").SetDimensions(120, 38);
            _btn_ks.onClick = OpenFire;

            _btn_sdall = this.FindInChild<Button>("sweep/btn_sdall");
            this.FindInChild<UILabel>("sweep/btn_sdall/cZ").fontSize = 16;
            this.FindInChild<UISprite>("sweep/btn_sdall/disable").SetDimensions(120, 38);
            _btn_sdall.onClick = OpenSDAll;

            _btn_sdnow = this.FindInChild<Button>("sweep/btn_sdnow");
            _btn_sdnow.onClick = OpenSDNow;

            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
            {
                CloseView();
            };
            DefTrumpObjs = new List<TrumpContainer>();
            DefTrumpObjs.Add(FindChild("group1/1").AddMissingComponent<TrumpContainer>().initContainer());
            DefTrumpObjs.Add(FindChild("group1/2").AddMissingComponent<TrumpContainer>().initContainer());
            DefTrumpObjs.Add(FindChild("group2/1").AddMissingComponent<TrumpContainer>().initContainer());
            DefTrumpObjs.Add(FindChild("group2/2").AddMissingComponent<TrumpContainer>().initContainer());
            // The common icon atlas is applied at once to the head sprite and both cost icons.
            LoadPropIconAtlasCallBack(Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"));
        }

        /// <summary>
        /// Both sweep buttons follow the mode's CanMopUp flag. The all-cost is the unit price times
        /// (16 - CurIndex): with a unit of 10 and CurIndex 5 it shows 110, while the single cost
        /// shows 10.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            _btn_sdall.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;
            _btn_sdnow.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;

            priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4772u);
            _num1.text = (priceVo.diam[0] * (16 - CurIndex)).ToString();
            _num2.text = priceVo.diam[0].ToString();

        }


        /// <summary>
        /// Stored as given; nothing in this class bounds it.
        /// </summary>
        public int CurIndex
        {
            get
            {
                return _curIndex;
            }
            set { _curIndex = value; }
        }
        int _curIndex;


        /// <summary>
        /// Only these four references are cleared after the base teardown. The icons, counters and
        /// trump containers keep theirs.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            _name = null;
            _guildName = null;
            _head = null;
            _btn_ks = null;
        }

        private void LoadPropIconAtlasCallBack(UIAtlas atlas)
        {
            _head.atlas = atlas;
            _icon1.atlas = atlas;
            _icon2.atlas = atlas;
        }

        #region variable
        private PCustomDataType.PAdventureInfo _PAdventureInfo;

        private List<TrumpContainer> DefTrumpObjs;
        #endregion

        //开启战斗
        private void OpenFire(GameObject obj)
        {
            // When CheckShowQuitTips returns true, this method stops and the delegate carries the
            // flow instead. On that path the remaining-time check runs only after a pet group is
            // chosen, whereas the direct path below checks the time before the picker opens.
            if (ExperienceMode.CheckShowQuitTips(delegate
            {
                if (_PAdventureInfo == null)
                {
                    return;
                }
                Singleton<Com.Game.Module.Trump.TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG, delegate
                {
                    if (Singleton<AdventureMode>.Instance.RemainTime <= 0)
                    {
                        CloseView();
                        MessageManager.Show("AdventureInfoView_300");
                        return;
                    }
                    Singleton<AdventureMode>.Instance.ApplyAdventureDo((int)_PAdventureInfo.adventureId);
                    CloseView();
                });

            }))
            {
                return;
            }

            if (_PAdventureInfo == null)
            {
                return;
            }
            // With no remaining attempts, the view closes and a message is shown instead of
            // starting a fight.
            if (Singleton<AdventureMode>.Instance.RemainTime <= 0)
            {
                CloseView();
                MessageManager.Show("AdventureInfoView_300");
                return;
            }

            // The fight request is sent only once the pet selection for the DOU_ZHAN_FA_CHANG
            // group completes, and the view closes after sending it.
            Singleton<Com.Game.Module.Trump.TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG, delegate
            {
                Singleton<AdventureMode>.Instance.ApplyAdventureDo((int)_PAdventureInfo.adventureId);
                CloseView();
            });


        }
        SysPriceVo priceVo;

        //开启扫荡
        private void OpenSDAll(GameObject obj)
        {
            // Type 1 covers all remaining rounds, so the need is the unit price times (16 -
            // CurIndex), matching the figure shown in _num1.
            Sweep(1, priceVo.diam[0] * (16 - (uint)CurIndex));
        }

        private void OpenSDNow(GameObject obj)
        {
            // Type 0 covers a single round and needs one unit price.
            Sweep(0, priceVo.diam[0]);
        }

        /// <summary>
        /// Compares the bag count of item 100238 with needNum. On a shortfall, each missing unit is
        /// priced at the first diamond value of price record 1100: a need of 110, 30 on hand and a
        /// rate of 2 give 160 diamonds in the confirm text. The sweep is sent only if the player
        /// confirms.
        /// </summary>
        private void Sweep(byte type, uint needNum)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u) < needNum)
            {
                int diamond = (int)BaseDataMgr.instance.GetSysPriceVos(1100u).diam[0];
                ulong diamonds = (ulong)diamond * (needNum - (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u));

                ConfirmMgr.Instance.ShowCommonAlert2(
                    string.Format(LanguageManager.GetWord("FastFightView_700"), VoUtils.GetName(priceVo), diamonds),
                    "ADVENTURE_DAMIN_SD", delegate
                    {
                        Singleton<AdventureMode>.Instance.Sweep(type);
                    },
                    LanguageManager.GetWord("ConfirmView.Ok"), null,
                    LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                // Enough items are on hand, so the sweep is requested without a prompt.
                Singleton<AdventureMode>.Instance.Sweep(type);
            }
        }

    }
}
