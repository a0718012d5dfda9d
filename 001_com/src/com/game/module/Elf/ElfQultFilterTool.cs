/*
 * Builds a quality dropdown inside a given NGUI object and passes the chosen quality code to
 * listeners. Everything is wired when the gameobject property is assigned: the option list is
 * hidden, the button is set to show it, and one option is filled for each entry of
 * ElfMode.m_filters. Existing children are reused for the options, and child 0 is cloned when more
 * are needed. Picking an option closes the list. Only when the picked code differs from the stored
 * filter does it update the button label, store the code and call the handlers registered through
 * OnChangeFilter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game.Module.Elf
{
    internal class ElfQultFilterTool
    {
        private UIGrid m_ListGrid;

        private GameObject m_ElfItemObj;
        private List<ElfItem> m_ElfItems;

        private Button pop_elftype;
        private GameObject btn_elftypeselect;

        /// <summary>
        /// Starts at 0, so picking the option whose code is 0 right after setup changes nothing and
        /// calls no handler.
        /// </summary>
        private int m_Curfilter = 0;
        public delegate void HandlerElfQultChange(int code);

        private HandlerElfQultChange handlList;

        private GameObject _gameobject;
        public GameObject gameobject
        {
            get
            {
                return _gameobject;
            }
            set
            {
                _gameobject = value;
				pop_elftype = NGUITools.FindInChild<Button>(_gameobject,"btn_elftype");

                btn_elftypeselect = NGUITools.FindChild(_gameobject, "btn_elftypeselect");
                btn_elftypeselect.SetActive(false);
                pop_elftype.onClick = (GameObject o) => 
                {
                    btn_elftypeselect.SetActive(true);
                };
                int index = 0;

                foreach (KeyValuePair<string, uint> fi in ElfMode.m_filters)
                {
                    GameObject t_item;
                    // Options are reused by position. Any filters beyond the existing children
                    // clone child 0, so the list must hold at least one template child.
                    if (index < btn_elftypeselect.transform.GetChildCount())
                    {
                        t_item = btn_elftypeselect.transform.GetChild(index).gameObject;
                    }
                    else
                    {
                        t_item = NGUITools.AddChild(btn_elftypeselect.gameObject, btn_elftypeselect.transform.GetChild(0).gameObject);
                    }
                    // The quality code is stored as the object's name, and the click handler reads
                    // it back from o.name with int.Parse.
                    t_item.name=fi.Value.ToString();

					NGUITools.FindInChild<UILabel>(t_item, null).text=ElfMode.GetElfQultColor(fi.Value)+fi.Key;
					NGUITools.FindInChild<UIWidgetContainer>(t_item,null).onClick= (GameObject o) =>
                    {
                        btn_elftypeselect.SetActive(false);

                        int choose=int.Parse(o.name);

                        if (m_Curfilter != choose)
                        {
                            // The button caption copies the option's label text, which already
                            // carries the colour prefix from GetElfQultColor.
                            pop_elftype.label.text = NGUITools.FindInChild<UILabel>(o, null).text;
                            m_Curfilter = choose;

                            handlList(m_Curfilter);
                        }

                       

                    };
                    index++;
                }
            }
        }
        
        public event HandlerElfQultChange OnChangeFilter
        {
            add
            {
                // Removing before adding keeps at most one copy of a delegate, so subscribing the
                // same handler twice still calls it only once per change.
                handlList -= value;
                handlList += value;
            }
            remove
            {
                handlList -= value;
            }
        }
    }
}
