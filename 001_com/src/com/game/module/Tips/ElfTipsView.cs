/*
 * Shows an elf's attributes in three blocks: level attributes, star attributes and attributes
 * summed from the elf's soul list. OpenView(uint) stores the elf id, and after opening the elf
 * record is looked up in ElfMode and UpdateInfo fills every block. Each block first empties its
 * label and then appends one colour-tagged "name:value" line per property, in the order the
 * property dictionary yields them. A click on the mask or on the close button closes the view, and
 * the update and data handlers are left empty.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Elf;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Tips
{
    [Hotfix(HotfixFlag.Stateless)]
    public class ElfTipsView : BaseView<ElfTipsView>
    {
        private UILabel m_title1;

        private UILabel m_text1;

        private UILabel m_title2;

        private UILabel m_text2;

        private UILabel m_title3;

        private UILabel m_text3;

        private UILabel m_text33;

        private uint ElfId;

        private PElf CurSelectPElfVo;

        private SysElfVo CurSelectElfVo;

        private ulong sumPoint;

        private ulong point;

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Tips/ElfTips/ElfTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            // A click on the background mask closes the view, just as the close button does.
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
            {
                CloseView();
            };
            this.FindInChild<Button>("close").onClick = delegate(GameObject e)
            {
                CloseView();
            };
            m_title1 = this.FindInChild<UILabel>("attr/lab_title1");
            m_text1 = this.FindInChild<UILabel>("attr/lab_text1");
            m_title2 = this.FindInChild<UILabel>("attr/lab_title2");
            m_text2 = this.FindInChild<UILabel>("attr/lab_text2");
            m_title3 = this.FindInChild<UILabel>("attr/lab_title3");
            m_text3 = this.FindInChild<UILabel>("attr/lab_text3");
            m_text33 = this.FindInChild<UILabel>("attr/lab_text33");
        }

        public void OpenView(uint ElfID)
        {
            ElfId = ElfID;
            OpenView();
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

        protected override void HandleAfterOpenView()
        {
            // The record is fetched again on each open, so the blocks always reflect the elf named
            // by the last OpenView(uint) call.
            CurSelectPElfVo = Singleton<ElfMode>.Instance.GetElfByID(ElfId);
            UpdateInfo();
        }

        /// <summary>
        /// Can be called again to refresh. Each block clears its own label first, so repeated calls
        /// replace the text instead of adding to it.
        /// </summary>
        public void UpdateInfo()
        {
            UpdateUpdateAttr();
            UpdateStarAttr();
            UpdateFuLinAttr();
        }

        private void UpdateUpdateAttr()
        {
            m_text1.text = string.Empty;
            Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
            dictionary = ElfMode.ClaceElfLvlProperty(CurSelectPElfVo);
            foreach (KeyValuePair<PropertyConst, int> item in dictionary)
            {
                // The [675446] and [291E1C] tags colour the name and the value, and [-] ends each
                // colour. The name comes from VoUtils.GetRoleAttr by the property's number, and
                // each entry ends with a newline.
                m_text1.text += string.Format("[675446]{0}:[-][291E1C]{1}[-]\n", VoUtils.GetRoleAttr((int)item.Key), item.Value);
            }
        }

        private void UpdateStarAttr()
        {
            m_text2.text = string.Empty;
            Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
            dictionary = ElfMode.ClaceElfStarProperty(CurSelectPElfVo);
            foreach (KeyValuePair<PropertyConst, int> item in dictionary)
            {
                // Same line format as the level block, filled from the star property dictionary.
                m_text2.text += string.Format("[675446]{0}:[-][291E1C]{1}[-]\n", VoUtils.GetRoleAttr((int)item.Key), item.Value);
            }
        }

        private void UpdateFuLinAttr()
        {
            // Both columns are cleared together, so an elf whose soul list is empty shows two
            // blank columns.
            m_text3.text = (m_text33.text = string.Empty);
            Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
            // For each soul entry, the elf with that id is looked up and its properties are merged
            // into one dictionary through ElfMode.AddProperty, so the block shows all souls
            // together rather than one line set per soul.
            foreach (PElfSoul item in CurSelectPElfVo.list)
            {
                Dictionary<PropertyConst, int> dictionary2 = ElfMode.ClaceElfProperty(Singleton<ElfMode>.Instance.GetElfByID(item.id));
                foreach (KeyValuePair<PropertyConst, int> item2 in dictionary2)
                {
                    ElfMode.AddProperty(dictionary, (uint)item2.Key, item2.Value);
                }
            }
            // Alternates entries between two columns. The first, third and fifth go to m_text3,
            // and the second and fourth go to m_text33, so five entries split 3 and 2.
            int num = 1;
            foreach (KeyValuePair<PropertyConst, int> item3 in dictionary)
            {
                if (num++ % 2 == 1)
                {
                    m_text3.text += string.Format("[675446]{0}:[-][291E1C]{1}[-]\n", VoUtils.GetRoleAttr((int)item3.Key), item3.Value);
                }
                else
                {
                    m_text33.text += string.Format("[675446]{0}:[-][291E1C]{1}[-]\n", VoUtils.GetRoleAttr((int)item3.Key), item3.Value);
                }
            }
        }
    }
}
