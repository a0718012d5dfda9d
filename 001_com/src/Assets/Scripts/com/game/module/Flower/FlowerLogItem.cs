/*
 * Builds one row of a flower log list by cloning a shared template object and filling its labels
 * and sprites from a PFlowerLog record. The static templateGo must be assigned before any instance
 * is constructed, because the constructor clones it straight away. SetItemInfo hides the row when
 * given null; otherwise it sets the head icon, the elapsed-time text and an alternating
 * background, and it replaces the click handlers. Layout and wording depend on both FlowerMode's
 * logType and the record's own type. The original positions of two labels are captured once, so a
 * shifted layout can be undone when the row is reused.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.TopList;

namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogItem
    {
        /// <summary>
        /// Shared by every item and cloned in Init; it is assigned in FlowerLogView.Init before any
        /// item is built, and Instantiate would fail if it were still null.
        /// </summary>
        public static GameObject templateGo;

        public GameObject gameObject;

        UILabel txtOne;
        UILabel txtTweo;
        UILabel txtThree;

        UILabel buttomName;
        UISprite spHead;

        PFlowerLog pflog;

        private Button flowerButton;

        /// <summary>
        /// Looked up on the same "name" child as txtOne, so clicking the player name opens that
        /// player's info view.
        /// </summary>
        UIWidgetContainer SeeOherInfo;

        // Background sprite
        private UISprite bg;

        // Stored original position of txtTweo and txtThree
        private Vector3 point2;

        private Vector3 point3;

        public FlowerLogItem()
        {
            Init();
        }

        void Init()
        {
            // Init is only called from the constructor, so a fresh instance always takes this
            // branch.
            if (gameObject == null)
            {
                gameObject = GameObject.Instantiate(templateGo);
                // The template is kept inactive, so the clone starts inactive and must be switched
                // on.
                gameObject.SetActive(true);

                spHead = NGUITools.FindInChild<UISprite>(gameObject, "headicon");
                txtOne = NGUITools.FindInChild<UILabel>(gameObject, "name");
                txtTweo = NGUITools.FindInChild<UILabel>(gameObject, "num");
                txtThree = NGUITools.FindInChild<UILabel>(gameObject, "time");
                bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
                flowerButton = NGUITools.FindInChild<Button>(gameObject, "flower");
                buttomName = NGUITools.FindInChild<UILabel>(gameObject, "flower/Label");
                SeeOherInfo = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "name");

                // Stored once so the offset applied when logType is 4 can be reverted when this
                // row later shows another log type.
                point2 = txtTweo.transform.localPosition;
                point3 = txtThree.transform.localPosition;
            }
        }

        /// <summary>
        /// num is the row index and only picks the background: even indices (0, 2, 4…) use
        /// liebiaodi1 and odd ones use liebiaodi2. A null record hides the row and leaves the field
        /// null.
        /// </summary>
        public void SetItemInfo(PFlowerLog pflog,int num=0)
        {
            this.pflog = pflog;
            if (pflog == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            setHeadIcon(spHead, pflog.player.job);
            txtThree.text = TimeUtil.GetElapesdTimeDesc(pflog.presentTime);
            if (num % 2 == 0)
            {
                bg.spriteName = "liebiaodi1";
            }
            else
            {
                bg.spriteName = "liebiaodi2";
            }
            // Reassigned on every call, and the lambda captures the parameter, so it follows the
            // record shown now; a roleId of 0 does nothing.
            SeeOherInfo.onClick = (go) =>
            {
                if (pflog.player.roleId > 0)
                {
                    Singleton<OtherInfoView>.Instance.OpenView(pflog.player.roleId);
                }
            };

            // When logType is 4, the labels move right by 70 and 50 from their stored positions
            // and the flower button is hidden.
            if (Singleton<FlowerMode>.Instance.logType == 4)
            {
                txtTweo.transform.localPosition = new Vector3(point2.x + 70, point2.y, point2.z);
                txtThree.transform.localPosition = new Vector3(point3.x + 50, point3.y, point3.z);
                flowerButton.SetActive(false);
                //FED600(255,214,0)
                if (pflog.type == 4)
                {
                    txtOne.text = string.Format(LanguageManager.GetWord("FlowerLogItem_300"), string.Format("[FED600]{0}[-]", pflog.player.name));
                    // The count suffix appears only above 1: num 3 gives "<flower name> X 3", and
                    // num 1 gives the bare name.
                    txtTweo.text = getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
                }
                else
                {
                    txtOne.text = LanguageManager.GetWord("FlowerLogItem_100") + string.Format("[FED600]{0}[-]", pflog.player.name);
                    txtTweo.text = getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
                }
            }
            else
            {
                // Restores the stored positions because this pooled row may have been shifted by
                // an earlier logType 4 display.
                txtTweo.transform.localPosition = point2;

                txtThree.transform.localPosition = point3;
                flowerButton.SetActive(true);
                flowerButton.onClick = openFlowerView;

                //FED600(255,214,0)
                txtOne.text = string.Format("[FED600]{0}[-]", "[u]" + pflog.player.name);
                // Record type 4 picks a different text prefix and button label key from every
                // other type.
                if (pflog.type == 4)
                {
                    txtTweo.text = LanguageManager.GetWord("FlowerLogItem_400") + getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
                    buttomName.text = LanguageManager.GetWord("FlowerLogItem_500");
                }
                else
                {
                    txtTweo.text = LanguageManager.GetWord("FlowerLogItem_200") + getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
                    buttomName.text = LanguageManager.GetWord("FlowerLogItem_600");
                }
            }
        }

        /// <summary>
        /// Reads the field rather than a captured value, so it acts on whatever record SetItemInfo
        /// set last.
        /// </summary>
        private void openFlowerView(GameObject go)
        {
            if (pflog.player.roleId > 0)
            {
                Singleton<FlowerView>.Instance.OpenView(pflog.player.roleId);
            }
        }

        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        /// <summary>
        /// Maps types 1–4 to item ids, and any other type falls back to the same id as type 1; the
        /// shown name is that item's name from the SysItemVo table.
        /// </summary>
        private string getFlowerName(byte type)
        {
            uint id = 0;
            switch (type)
            {
                case 1:
                    id = 100043;
                    break;
                case 2:
                    id = 100044;
                    break;
                case 3:
                    id = 100045;
                    break;
                case 4:
                    id = 100097;
                    break;
                default:
                    id = 100043;
                    break;
            }
            SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            return data.name;
        }
    }
}
