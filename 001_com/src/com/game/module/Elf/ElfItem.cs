/*
 * Drives one elf slot widget. Assigning gameobject looks up every child widget, pads the star grid
 * to six stars, adds a click container and a box collider, and hides the selection, mask and text.
 * The Set methods then fill the slot from the elf config (SysElfVo), or from player elf or soul
 * data that also override stars and level; a null input hides the icon, frame, stars and level.
 * The marker, selection, mask and progress methods act on the children found in the setter, so
 * gameobject must be assigned before any of them.
 */
using com.game.vo;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace Com.Game.Module.Elf
{
    public class ElfItem
    {
        UnityEngine.GameObject _gameobject;
        /// <summary>
        /// 自身
        /// </summary>
        public UnityEngine.GameObject gameobject
        {
            get
            {
                return _gameobject;
            }
            set
            {
                _gameobject = value;
                spr_icon = NGUITools.FindInChild<UISprite>(_gameobject, "icon");
                m_StarGrid = NGUITools.FindInChild<UIGrid>(_gameobject, "stars");
                // The cell width is set before SetStar reads it.
                m_StarGrid.cellWidth = 15f;
                m_StarItem = NGUITools.FindChild(m_StarGrid.gameObject, "star");
                // Copies of the star template are added only past the current child count, so a
                // grid with one star gains five copies and ends with the six children SetStar
                // indexes.
                for (int i = 0; i < 6; i++)
                {
                    if (i >= m_StarGrid.transform.childCount)
                    {
                        NGUITools.AddChild(m_StarGrid.gameObject,m_StarItem);
                    }
                }
                m_MelmezaObj = NGUITools.FindChild(_gameobject, "melmeza");
                m_hhhdObj = NGUITools.FindChild(_gameobject, "hhhd");
                m_fulinObj = NGUITools.FindChild(_gameobject, "fulin");

                lab_lvl = NGUITools.FindInChild<UILabel>(_gameobject, "lvl");
                spr_Type = NGUITools.FindInChild<UISprite>(lab_lvl.gameObject, "type");
                spr_pzk = NGUITools.FindInChild<UISprite>(_gameobject, "pzk");
                // AddMissingComponent reuses components already present, so assigning gameobject
                // again adds no duplicates; the 80-unit box collider makes the slot clickable.
                m_button = NGUITools.AddMissingComponent<UIWidgetContainer>(_gameobject);
                UnityEngine.BoxCollider box = NGUITools.AddMissingComponent<UnityEngine.BoxCollider>(_gameobject);
                box.size = new UnityEngine.Vector3(80f,80f,80f);
                spr_select = NGUITools.FindInChild<UISprite>(_gameobject, "select");
                spr_zhezhao = NGUITools.FindInChild<UISprite>(_gameobject, "zhezhao");
                sli_num = NGUITools.FindInChild<UISlider>(_gameobject, "zhezhao/sli_num");
                lab_num = NGUITools.FindInChild<UILabel>(_gameobject, "zhezhao/lab_num");
                lab_txt = NGUITools.FindInChild<UILabel>(_gameobject, "lab_txt");
                // Going through the property, not the field, also hides the selection sprite.
                Select = false;

                SetZheZhao();
                SetTxt();
            }
        }
        /// <summary>
        /// icon
        /// </summary>
        public UISprite spr_icon;
        /// <summary>
        /// 类型
        /// </summary>
        public UISprite spr_Type;
        /// <summary>
        /// 品质框
        /// </summary>
        public UISprite spr_pzk;
        /// <summary>
        /// 选择
        /// </summary>
        public UISprite spr_select;
        /// <summary>
        /// 遮罩
        /// </summary>
        public UISprite spr_zhezhao;

        public UIGrid m_StarGrid;
        public UnityEngine.GameObject m_StarItem;
        public UnityEngine.GameObject m_MelmezaObj;
        public UnityEngine.GameObject m_hhhdObj;
        public UnityEngine.GameObject m_fulinObj;

        /// <summary>
        /// 级数
        /// </summary>
        public UILabel lab_lvl;
        public UILabel lab_num;
        public UILabel lab_txt;
        public UIWidgetContainer m_button;
        
        public SysElfVo m_SysElfVo;
        public PElf m_ElfVo;
        public PElfSoul m_ElfSoulVo;
        public UISlider sli_num;
        public void SetSysElfVo(uint id)
        {
            m_SysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(id);
            SetSysElfVo(m_SysElfVo);
        }
        public void SetSysElfVo(SysElfVo vo)
        {
            m_SysElfVo = vo;
            // InitInfo runs before the null check, so a null config still hides the level, stars,
            // frame and icon.
            InitInfo();
            if (vo == null) 
                return;
            spr_icon.SetItemIcon(vo.pic);
            // Stars start at the config's initial count, and the level label is cleared; the
            // player-data overloads override both afterward.
            SetStar((int)vo.initial);
            spr_pzk.spriteName = GetQltyName(vo.qlty);
            lab_lvl.text = string.Empty;
            spr_Type.spriteName = ElfMode.ElfTypeIconByType(vo.type);
        }

        public void SetPElfVo(PCustomDataType.PElf vo)
        {
            if (vo ==null)
            {
                m_ElfVo = vo;
                SetSysElfVo(null as SysElfVo);
            }
            else
            {
                m_ElfVo = vo;
                // SetSysElfVo resets the stars and the level, so SetStar and the level text must
                // come after it.
                m_SysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(vo.elfId);
                SetSysElfVo(m_SysElfVo);
                SetStar(vo.star);
                lab_lvl.text = vo.lvl.ToString();
            }
        }
        public void SetPElfVo(PCustomDataType.PElfSoul vo)
        {
            if (vo == null)
            {
                m_ElfSoulVo = vo;
                SetSysElfVo(null as SysElfVo);
            }
            else
            {
                m_ElfSoulVo = vo;
                m_SysElfVo = BaseDataMgr.instance.GetDataById<SysElfVo>(vo.elfId);
                SetSysElfVo(m_SysElfVo);
                SetStar(vo.star);
                lab_lvl.text = vo.lvl.ToString();
            }
        }

        /// <summary>
        /// Clears only the soul data and empties the slot; m_ElfVo is left as it was.
        /// </summary>
        public void SetPElfVo()
        {
            m_ElfSoulVo = null;
            SetSysElfVo(null as SysElfVo);
        }

        public void InitInfo()
        {
            var b = m_SysElfVo != null;
            lab_lvl.gameObject.SetActive(b);
            m_StarGrid.gameObject.SetActive(b);
            spr_pzk.gameObject.SetActive(b);
            spr_icon.gameObject.SetActive(b);
        }

        /// <summary>
        /// The parameter is a star count: children with an index below it get "star02" and the rest
        /// "star01". For example, 3 gives three "star02" and three "star01". A value of 0 or less
        /// sets all six to "star01", and 7 or more sets all six to "star02".
        /// </summary>
        public void SetStar(int qlty)
        {
            int cout = 0;
            float size = m_StarGrid.cellWidth;
            float x = size * (qlty - 1) / 2f;
            while (cout < 6)
            {
                UnityEngine.GameObject go = m_StarGrid.transform.GetChild(cout).gameObject;
                if (cout < qlty)
                { NGUITools.FindInChild<UISprite>(go).spriteName = "star02"; }
                else
                { NGUITools.FindInChild<UISprite>(go).spriteName = "star01"; }
                cout++;
            }
        }
        private bool _Select;
        /// <summary>
        /// 选择
        /// </summary>
        public bool Select
        {
            get
            {
                return _Select;
            }
            set
            {
                _Select = value;
                if (spr_select != null)
                {
                    spr_select.gameObject.SetActive(_Select);
                }
            }
        }
        /// <summary>
        /// 是否是加号
        /// </summary>
        public void MelmezaObj(bool v)
        {
            if (m_MelmezaObj != null)
            {
                m_MelmezaObj.SetActive(v);
            }
        }
        public void HHHD(bool v)
        {
            if (m_hhhdObj != null)
            {
                m_hhhdObj.SetActive(v);
            }
        }
        public void FuLin(bool v)
        {
            if (m_fulinObj != null)
            {
                m_fulinObj.SetActive(v);
            }
        }
        /// <summary>
        /// With the default false the mask is hidden, which is how the gameobject setter resets it.
        /// </summary>
        public void SetZheZhao(bool v = false)
        {
            if (spr_zhezhao != null)
            {
                spr_zhezhao.gameObject.SetActive(v);
            }
        }

        /// <summary>
        /// Quality 1 to 4 maps to frame colors 1, 3, 4 and 5; any other quality gives an empty
        /// sprite name.
        /// </summary>
        private static string GetQltyName(uint q)
        {
            switch (q)
            {
                case 1:
                    return com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(1);
                case 2:
                    return com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(3);
                case 3:
                    return com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(4);
                case 4:
                    return com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(5);
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// 显示碎片合成进度
        /// </summary>
        /// <param name="n">显示碎片数值</param>
        public void SetNum(int n)
        {
            if (sli_num != null)
            {
                // The ratio uses float division, so 3 fragments of 10 give 0.3 and the label
                // "3/10". m_SysElfVo must already be set, and a compound_soul of zero gives
                // infinity or NaN.
                sli_num.value = (float)n/(float)m_SysElfVo.compound_soul;
            }
            if (lab_num != null)
            {
                lab_num.text = string.Format("{0}/{1}", n, m_SysElfVo.compound_soul);
            }
            // The mask holding the slider and label is shown after both are filled.
            SetZheZhao(true);
        }
        public void SetTxt(bool v = false)
        {
            if (lab_txt != null)
            {
                NGUITools.SetActive(lab_txt, v);
                
            }
        }
    }
}
