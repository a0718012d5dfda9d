/*
 * Shows a pop-up card for one guild vault boss. OpenView stores the rewards, monster id, target
 * map, boss snapshot and an allow flag, looks up the monster config, then opens the view, and the
 * after-open hook fills in the card. Init binds the widgets and the close and go buttons.
 * updateInfo reads the remaining attempts from the shared GuildTreasureMode singleton to set the
 * count text and the button sprite, and lays out the items from reward_public. The go button
 * enters the boss map through MapMode only while attempts remain; otherwise it shows a message.
 */
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Utils;
using com.game.manager;
using com.game.module.map;
using com.game.data;
using com.game.data;





namespace Com.Game.Module.Guild
{
    public class GuildTreasureBossTipsView : BaseView<GuildTreasureBossTipsView>
    {
        /// <summary>
        /// Boss snapshot passed to OpenView. Its lvl, hp and hpFull drive the level text, the
        /// health bar and which action widget shows.
        /// </summary>
        private PCustomDataType.PGuildVaultBoss boss;
        /// <summary>
        /// Reward rows, each read in updateInfo as [goods id, item count].
        /// </summary>
        private uint[][] reward_public;
        private uint monster;
        private UILabel lab_name;
        private UILabel lab_lvl;
        private UISlider HpSlider;
        private SysMonsterVo monsterVo;
        private MonsterContainer monsterContainer;
        private GameObject btn_bg;
        private Button btn_go;
        private uint map;
        private GameObject itemMode;
        private UIGrid reward;
        private ItemContainer item;
        private UISprite btn_UISprite;
        private UILabel count;
        private UILabel lab_slider;
        private UILabel lab_desc;
        /// <summary>
        /// When false, lab_desc is shown and both action widgets are hidden.
        /// </summary>
        private bool IsCan;
        /// <summary>
        ///界面资源名称
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/GuildTreasure/GuildTreasureBossTipsView.assetbundle";
            }
        }



        /// <summary>
        /// 界面层级   LowUILayer   MiddleUILayer   TopUILabyer
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("close").onClick = (o) =>
            {
                CloseView();
            };
            GameObject Head = FindChild("Head");
            // The Head node gets a MonsterContainer only if it lacks one. Its icon sprite is
            // pointed at the monster head atlas before setMonster draws into it.
            monsterContainer = Head.AddMissingComponent<MonsterContainer>();
            monsterContainer.Init(true);
            UIAtlas atl = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            UISprite monsterKuang = monsterContainer.FindInChild<UISprite>("icon");
            monsterKuang.atlas = atl;
            lab_name = FindInChild<UILabel>("lab_name");
            lab_lvl = FindInChild<UILabel>("lab_lvl");
            HpSlider = FindInChild<UISlider>("lab_Hp/sli_lvl");
            btn_bg = FindChild("btn_bg");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = StartOnClick;
            lab_desc = FindInChild<UILabel>("lab_desc");
            btn_UISprite = FindInChild<UISprite>("btn_go/anniu");
            reward = FindInChild<UIGrid>("lab_reward/reward");
            itemMode = FindChild("lab_reward/reward/Head1");
            count = FindInChild<UILabel>("count");
            lab_slider = FindInChild<UILabel>("lab_Hp/lab_slider");

        }
        /// <summary>
        /// monsterVo is fetched here, before the view opens, because updateInfo reads its name from
        /// the after-open hook.
        /// </summary>
        public void OpenView(uint[][] reward_public, uint monster,uint map, PCustomDataType.PGuildVaultBoss boss, bool isCan = true)
        {
            IsCan = isCan;
            this.boss = boss;
            this.reward_public = reward_public;
            this.monster = monster;
            this.map = map;
            monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monster);

            OpenView();
        }

        private void updateInfo()
        {
            GameObject tempGO;

            monsterContainer.setMonster(
                 monster,
                 ViewLayer.TopUILabyer,
                 false,
                 true);
            lab_name.text = monsterVo.name;
            lab_lvl.text = "Lv." + boss.lvl;
            count.text = string.Format(LanguageManager.GetWord("GuildTreasureBossTipsView_100"), Singleton<GuildTreasureMode>.Instance.m_count);
            // The sprite under the go button is shown only when no attempts remain (m_count is 0).
            if (Singleton<GuildTreasureMode>.Instance.m_count <= 0)
            {
                btn_UISprite.SetActive(true);
            }
            else
            {
                btn_UISprite.SetActive(false);
            }
            // The health fraction is computed in double. For example, hp 250 of hpFull 1000 gives
            // 0.25, which is formatted below as 25.0%.
            HpSlider.value = (float)((double)boss.hp / boss.hpFull);
            // At exactly full health the percent label is not written, so it keeps its existing
            // text.
            if (HpSlider.value != 1f)
            {
                lab_slider.text = string.Format("{0:N1}%", HpSlider.value * 100f);

            }
            // When IsCan is true, exactly one of these two shows: btn_bg once the boss has no
            // health left, btn_go while it still has some.
            btn_bg.SetActive(boss.hp <= 0 && IsCan);
            btn_go.SetActive(boss.hp > 0 && IsCan);
            lab_desc.SetActive(!IsCan);

            // For each reward, if the grid already has more than j children the itemMode template
            // object itself is used. Otherwise a copy of the template is added to the grid at 0.8
            // scale. The goods id and count are then set on an ItemContainer.
            for (int j = 0; j < reward_public.Length; j++)
            {
                if (reward.transform.childCount > j)
                {
                    tempGO = itemMode;
                }
                else
                {
                    tempGO = NGUITools.AddChild(reward.gameObject, itemMode);
                    tempGO.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                item = tempGO.AddComponent<ItemContainer>();
                item.initContainer();
                item.setGoods(reward_public[j][0]);
                item.setItemCount(reward_public[j][1]);
                item.updateGoodsSprite();
            }
            // Lays out the grid once, after all reward items are filled.
            reward.Reposition();
        }

        void StartOnClick(GameObject go)
        {
            // m_count is read again at click time, so a value that OnInfo updated after the view
            // opened is the one checked.
            if (Singleton<GuildTreasureMode>.Instance.m_count > 0)
            {
                Singleton<MapMode>.Instance.changeScene(map, true, 5f, 1.5f, 0u, null);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildTreasureBossTipsView_200"), MessageManager.ShowType.NORMAL);
            }
        }

        protected override void HandleAfterOpenView()
        {

            updateInfo();


        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {

        }

        public override void CancelUpdateHandler()
        {

        }

        public override void DataUpdated(object sender, int code)
        {

        }
    }

}
