/*
 * Shows one role entry in the ZiFu lists and starts an attack on that role. The constructor finds
 * the child widgets and adds three reward slots and four pet slots. updateView copies a
 * PZifuAttack record into those widgets. A fight click checks the remaining attack count and then
 * opens pet selection. Its callback sends the attack request with the chosen pet group and the
 * roleId stored by updateView, so updateView must run before any fight click.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Trump;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.Public.Message;
using UnityEngine;
using com.game.module.RoleReborn;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuRoleItemView
    {
        public GameObject gameObject;

        private GameObject bottomGo;
        private GameObject cannotAttackGo;

        public Button btnFight;
        private UILabel txtName;
        private UILabel txtGuild;
        private UILabel txtPetFightVlue;
        private UILabel txtCanotAttack;
        private UISprite head;

        private List<ItemContainer> items;//列表奖励
        private List<TrumpContainer> pets;//列表宠物

        private ZifuRoleItemType viewType = ZifuRoleItemType.none;

        /// <summary>
        /// choiceTrumpBack reads roleId from here, so the field has to be filled before the fight
        /// button is used.
        /// </summary>
        private PCustomDataType.PZifuAttack data;//这个界面的数据，界面中的各种状态都要依据界面上存储的data数据来刷新

        public ZiFuRoleItemView(GameObject go, ZifuRoleItemType type)
        {
            viewType = type;
            // The lists must exist before init, because init appends the slots to them.
            items = new List<ItemContainer>();
            pets = new List<TrumpContainer>();
            gameObject = go;
            init();
        }

        public void init()
        {
            bottomGo = NGUITools.FindChild(gameObject, "bottom");
            cannotAttackGo = NGUITools.FindChild(gameObject, "canotAttack");

            btnFight = NGUITools.FindInChild<Button>(gameObject, "bottom/btn_fight");

            txtName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            txtCanotAttack = NGUITools.FindInChild<UILabel>(gameObject, "canotAttack/txt1");
            txtGuild = NGUITools.FindInChild<UILabel>(gameObject, "guild");
            txtPetFightVlue = NGUITools.FindInChild<UILabel>(gameObject, "petFightValue/txt");

            head = NGUITools.FindInChild<UISprite>(gameObject, "head");

            // The atlas is set once here, so the sprite names chosen in updateView must exist in
            // "CommonIcon".
            head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            // The slots are the children named "1" to "3" under bottom/items, so at most three
            // rewards can be shown.
            for (var index = 1; index <= 3; index++)
            {
                items.Add(NGUITools.FindChild(gameObject, "bottom/items/" + index).AddComponent<ItemContainer>().initContainer());
            }

            // There are four pet slots, named "1" to "4" under pets, and updateView fills only as
            // many pets as there are slots.
            for (var index = 1; index <= 4; index++)
            {
                pets.Add(NGUITools.FindChild(gameObject, "pets/" + index).AddComponent<TrumpContainer>().initContainer(0.5f));
            }

            btnFight.onClick = onFightClick;
        }

        public void updateView(PCustomDataType.PZifuAttack _data, ZifuRoleItemType type = ZifuRoleItemType.none)
        {
            gameObject.SetActive(true);
            data = _data;
            // Passing none keeps the current mode, so a caller can refresh the data without
            // switching the labels.
            if (type != ZifuRoleItemType.none)
            {
                viewType = type;
            }
            changeViewByType();

            txtName.text = data.name;
            RoleRebornControl.Instance.setLvView((int)(data.lvl), gameObject, "[5b3818]");

            if (string.IsNullOrEmpty(data.guildName))
            {
                txtGuild.text = string.Empty;
            }
            else
            {
                txtGuild.text = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuRoleItemView_100"), data.guildName));
            }
            
            head.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(data.job);

            // Exactly one of the two panels is shown. With two rewards the bottom panel and fight
            // button appear; with zero rewards only the cannot-attack panel appears.
            bottomGo.SetActive(data.reward.Count>0);
            cannotAttackGo.SetActive(data.reward.Count <= 0);
            for (var index = 0; index < items.Count; index++)
            {
                // Slots past the reward count are cleared and hidden. With two rewards, slots 0
                // and 1 are filled and slot 2 is cleared.
                if (index < data.reward.Count)
                {
                    items[index].SetActive(true);
                    items[index].setGoods(data.reward[index].id);
                    items[index].SetBind(data.reward[index].bind);
                    items[index].updateGoodsSprite(true);
                    items[index].setItemCount(data.reward[index].count, false, true);
                }
                else
                {
                    items[index].Clear();
                    items[index].SetActive(false);
                }
            }

            // The total covers only the pets placed in slots, so with pets worth 100 and 200 the
            // label shows 300. Pets past the fourth are not counted.
            var resultFightValue = (ulong)0;
            for (var index = 0; index < pets.Count; index++)
            {
                if (index < data.trumpList.Count)
                {
                    pets[index].setTrumpVO(TrumpLogic.CreateTrumpVo(data.trumpList[index].trumpId, data.trumpList[index].grade));
                    pets[index].setTipsData(data.trumpList[index]);
                    resultFightValue += data.trumpList[index].fightPoint;
                }
                else
                {
                    // A null value empties any slot left over from an earlier, longer pet list.
                    pets[index].setTrumpVO(null);
                }
            }

            txtPetFightVlue.text = string.Format(LanguageManager.GetWord("ZiFuRoleItemView_200"), resultFightValue);
        }

        private void onFightClick(GameObject go)
        {
            // When attackMax is 0 the limit check is skipped. Otherwise, with max 5 and num 5 the
            // remainder is 0, so the message shows and selection never opens.
            if (ZiFuMode.Instance.zifuAttackInfo.attackMax > 0 && (ZiFuMode.Instance.zifuAttackInfo.attackMax - ZiFuMode.Instance.zifuAttackInfo.attackNum) <= 0)//本次挑战结束
            {
                MessageManager.Show(LanguageManager.GetWord("ZiFuRoleItemView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            // choiceTrumpBack runs as the callback after the player confirms a pet group.
            TrumpListView.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuAttack, choiceTrumpBack);
        }

        private void choiceTrumpBack()
        {
            // This reads the group saved under the ZiFuAttack group type, which is the same type
            // the selection was opened with.
            var data_list = LingBaoGroupMode.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuAttack);
            ZiFuControl.Instance.RequestAttack(data.roleId, data_list);
        }

        private void changeViewByType()
        {
            // Attack mode sets only the button label, while the two log modes also set the
            // cannot-attack text. Any other value leaves both labels as they were.
            switch (viewType)
            {
                case ZifuRoleItemType.none:
                case ZifuRoleItemType.attack:
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_400");
                    break;
                case ZifuRoleItemType.attackLog:
                    txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_500");
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_600");
                    break;
                case ZifuRoleItemType.defenseLog:
                    txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_700");
                    btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_800");
                    break;
                default:
                    break;
            }
        }

        public void destroy()
        {
            // Only the references are dropped; the GameObject and its containers are not destroyed
            // here.
            items = null;
            pets = null;
            data = null;
        }
    }
}
