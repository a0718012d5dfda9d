/*
 * Manages the two-group battle pet panel. Init builds a 2x2 grid of BattlePetItemView slots,
 * UpdateGroup fills them from LingBaoGroupMode.PetGroup and marks the active group, and per-pet
 * HP, death and relive calls are routed to a slot by pet id. Group switching is gated by a
 * 30-second cooldown kept in lastChangeTime, which Update writes into each visible switch label
 * once per second. currGroup is 1-based, matching the group numbers passed by the background click
 * handlers. UpdateGroup must run before the per-pet routes can find anything, since slots start
 * with no TrumpVo bound.
 */
using Com.Game.Module.Trump;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.Public.Message;
using com.game;
using com.game.data;
using Com.Game.Module.Manager;

namespace com.game.module.battle
{
    public class BattlePetView : SimpleView
    {
        private UISprite[] chuzhanArr;
        private UILabel[] qiehuanLab;

        /// <summary>
        /// Indexed [group-1][slot-1]; Init puts exactly two slots in each inner list.
        /// </summary>
        public List<List<BattlePetItemView>> ItemList = new List<List<BattlePetItemView>>();
        public List<BattlePetItemView> currSelectGroup;
        /// <summary>
        /// True for a group with no pets; such groups are hidden and OnChangeSelect refuses them.
        /// </summary>
        public bool[] IsNullGroup = new bool[2];
        /// <summary>
        /// Starts one cooldown in the past, so the first switch passes: at realtimeSinceStartup 5,
        /// diff is 35, which is above 30.
        /// </summary>
        public float lastChangeTime = -ChangeCD;
        public const float ChangeCD = 30;
        protected override void Init()
        {
            UISprite chuzhan1 = FindInChild<UISprite>("group1/chuzhan");
            UISprite chuzhan2 = FindInChild<UISprite>("group2/chuzhan");
            chuzhanArr = new UISprite[] { chuzhan1, chuzhan2 };

            UILabel lab1 = FindInChild<UILabel>("group1/lab_qiehuan");
            UILabel lab2 = FindInChild<UILabel>("group2/lab_qiehuan");
            qiehuanLab = new UILabel[] { lab1, lab2 };

            FindInChild<UIWidgetContainer>("group1/bg").onClick = (GameObject g) => { OnChangeSelect(1); };
            FindInChild<UIWidgetContainer>("group2/bg").onClick = (GameObject g) => { OnChangeSelect(2); };

            for (int i = 1; i <= 2; i++)
            {
                ItemList.Add(new List<BattlePetItemView>());
                for (int j = 1; j <= 2; j++)
                {
                    // Child paths run group1/item1 to group2/item2; buildView attaches each slot
                    // view to its object.
                    var go = FindChild(string.Format("group{0}/item{1}", i, j));
                    BattlePetItemView view = new BattlePetItemView();
                    view.buildView(go);
                    ItemList[i - 1].Add(view);
                }
            }

        }

        protected override void OnRegiest()
        {
            // Added in OnRegiest and removed in OnRemove so the subscription ends with the view.
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += OnDataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= OnDataUpdated;
        }

        void OnDataUpdated(object sender, int code)
        {

        }



        public void OnChangeSelect(int group)
        {
            // Picking the current group does nothing. The checks below run in order, and the first
            // one that fails shows a message and stops.
            if (currGroup != group)
            {
                if (IsNullGroup[group - 1])
                {
                    return;
                }
                if (MeVo.instance.ChangedBody)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_100"), MessageManager.ShowType.NORMAL);
                    return;
                }
                SysMapVo map = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
                // A group whose pets are all dead or null can only be picked on maps whose
                // pet_revive value is nonzero.
                if (IsGroupDead(group) && (map.pet_revive == 0))
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
                float curTime = Time.realtimeSinceStartup;
                float diff = curTime - lastChangeTime;
                // Example: last change at 100 s and now 112 s gives diff 12, which is not above
                // 30, so the message starts with 18 and the timestamp is kept.
                if (diff > ChangeCD)
                {
                    // The timestamp moves only once the cooldown has fully passed.
                    lastChangeTime = curTime;
                }
                else
                {
                    MessageManager.Show((int)(ChangeCD - diff) + LanguageManager.GetWord("BattlePetView_300"), MessageManager.ShowType.NORMAL);
                    return;
                }




            }
        }

        private bool IsGroupDead(int group)
        {
            List<TrumpVo> trumpList = Singleton<LingBaoGroupMode>.Instance.PetGroup[group - 1];
            bool dead = true;
            foreach (var trump in trumpList)
            {
                // Null entries count as dead, and an empty list also returns true.
                dead = dead && (trump == null || trump.CurHp == 0);
            }
            return dead;
        }

        /// <summary>
        /// 1-based active group taken from GetActiveTrumpSet; stays -1 until the first UpdateGroup.
        /// </summary>
        public int currGroup = -1;
        public void UpdateGroup()
        {
            int activeindex = Singleton<LingBaoGroupMode>.Instance.GetActiveTrumpSet();
            // Skips the rebuild when the active set is unchanged, so HP and overlay state already
            // on the slots persist.
            if (currGroup == activeindex)
            {
                return;
            }
            currGroup = activeindex;
            // Unbinds every slot first, so slots beyond a shorter pet list stay empty.
            ClearPetList();
            List<List<TrumpVo>> group = Singleton<LingBaoGroupMode>.Instance.PetGroup;
            for (int i = 0; i < chuzhanArr.Length; i++)
            {
                var temp = chuzhanArr[i];
                NGUITools.SetActive(temp, false);
                IsNullGroup[i] = true;
                // A group missing from PetGroup stays marked null and is hidden below.
                if (group.Count > i)
                {
                    List<TrumpVo> petList = group[i];
                    bool isnull = true;
                    // Each pet list can hold at most two entries, the number of slots per group in
                    // ItemList.
                    for (int j = 0; j < petList.Count; j++)
                    {
                        BattlePetItemView view = ItemList[i][j];
                        TrumpVo trump = petList[j];
                        isnull = trump == null && isnull;
                        view.setInfo(trump);
                        // Only the active group's slots are selected and clickable; the other
                        // group's slots turn gray.
                        if (i == (currGroup - 1))
                        {
                            view.select = true;
                        }
                        else
                        {
                            view.select = false;
                        }

                    }
                    // isnull stays true only if every entry in the list was null.
                    IsNullGroup[i] = isnull;
                }
                UILabel lab = qiehuanLab[i];
                NGUITools.SetActive(lab, !IsNullGroup[i]);
                FindChild("group" + (i + 1)).SetActive(!IsNullGroup[i]);
            }
            // Requires currGroup to be 1 or 2. The active group shows its chuzhan marker and hides
            // its own switch label.
            NGUITools.SetActive(chuzhanArr[currGroup - 1], true);
            NGUITools.SetActive(qiehuanLab[currGroup - 1], false);
            // Makes the next Update refresh the labels at once instead of waiting up to a second.
            lastUpdateTime = 0;
        }


        private float lastUpdateTime = 0;
        public void Update()
        {
            float now = Time.realtimeSinceStartup;
            float diff = now - lastChangeTime;
            // Throttles label text updates to at most once per second.
            if (now - lastUpdateTime > 1)
            {

                for (int i = 0; i < qiehuanLab.Length; i++)
                {
                    var lab = qiehuanLab[i];
                    if (lab.gameObject.activeSelf)
                    {
                        // Only labels left active by UpdateGroup are rewritten: those of non-empty
                        // groups other than the active one.
                        if (diff >= ChangeCD)
                        {
                            lab.text = LanguageManager.GetWord("BattlePetView_400");
                        }
                        else
                        {
                            // Shows remaining whole seconds; for example, diff 12.7 gives
                            // (int)17.3, which is 17.
                            lab.text = (int)(ChangeCD - diff) + LanguageManager.GetWord("BattlePetView_500");
                        }
                    }

                }
                lastUpdateTime = now;
            }
        }


        public void UpdateHP()
        {
            List<PetDisplay> petList = AppMap.Instance.me.PetList;
            for (int i = 0; i < petList.Count; ++i)
            {
                PetDisplay pet = petList[i];
                // Reads each live pet's TrumpVo and passes it to the slot bound to the same id;
                // pets with no slot are skipped.
                TrumpVo trumpVo = pet.GetMeVoByType<TrumpVo>();
                BattlePetItemView view = GetPetById((uint)trumpVo.Id);
                if (view != null)
                {
                    view.UpdateHp(trumpVo);
                }
            }

        }
        public void ShowPetDead(uint id, int count)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.ShowPetDead(count);
            }
        }

        public void HidePetDead(uint id)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.HidePetDead();
            }
        }

        public void UpdatePetRelive(uint id, float percent, int count)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.UpdatePetRelive(percent, count);
            }
        }

        private BattlePetItemView GetPetById(uint id)
        {
            foreach (var itemlist in ItemList)
            {
                foreach (var p in itemlist)
                {
                    // Returns the first match across both groups, or null if no slot holds that
                    // id.
                    if (p.vo != null && (uint)p.vo.Id == id)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        private void ClearPetList()
        {
            foreach (var itemlist in ItemList)
            {
                foreach (var p in itemlist)
                {
                    p.setInfo(null);
                }
            }
        }
    }
}
