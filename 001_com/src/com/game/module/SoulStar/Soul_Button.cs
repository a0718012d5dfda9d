/*
 * Places a draggable soul icon on one of a level-specific set of slots, snaps it to a slot when
 * dropped, and shows a colour effect on it. Init must run first. It finds the icon sprite and
 * fetches, for the level a subclass set before calling it, the slot coordinates (v2) and the grid
 * cells each slot needs (grids). setPos and onDropItem both index these arrays with a 1-based slot
 * number. setEffect loads an effect asynchronously and replaces the previous one, tracking the
 * requested id in _effectId.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.SoulStar{

    public class Soul_Button : Button
    {
        /// <summary>
        /// 1-based slot number; slot n sits at v2[n-1].
        /// </summary>
        public int pos;
        public uint id;

        /// <summary>
        /// grids[i] lists the tile ids that must all be present for slot i+1 to accept a drop.
        /// </summary>
        public int[][] grids;

        public Vector2[] v2;

        protected UISprite icon;

        /// <summary>
        /// Set by each subclass before base Init, which reads it to pick the slot layout and grids.
        /// </summary>
        protected int level;

        /// <summary>
        /// Largest distance, in local units, between the dropped position and a slot centre for
        /// that slot to be considered.
        /// </summary>
        public const int radius = 35;

        /// <summary>
        /// Id of the effect last requested, so setEffect can skip reloading when the colour has not
        /// changed.
        /// </summary>
        private string _effectId = string.Empty;
        private GameObject effect;


        public int getLevel(){
            return level;
        }

        public virtual void Init(){
            icon = NGUITools.FindInChild<UISprite>(gameObject);
            grids = Singleton<SoulStarMode>.Instance.getSoulGridByLevel(level);
            v2 = Singleton<SoulStarMode>.Instance.getPos(level);
        }

        public void setPos(int pos){
            this.pos = pos;
            // pos must be in 1..v2.Length, otherwise the index is out of range.
            var v = v2[pos-1];
            this.gameObject.transform.localPosition = new Vector3(v.x,v.y,0);
        }

        public void setIcon(string iconName){
            icon.spriteName = iconName;
        }

        /// <summary>
        /// Snaps the button after a drag. It scans slots in order and takes the first one within
        /// radius whose needed cells are all in tiles; otherwise it moves back to its current slot.
        /// It returns the new 1-based slot only if that slot differs from the old one, else -1.
        /// Example: the button sits at slot 1 and is dropped 20 units from v2[2], with all of that
        /// slot's cells present; it moves to pos 3 and returns 3.
        /// </summary>
        public int onDropItem(List<int> tiles){
            var pos = gameObject.transform.localPosition;
            var onKam = -1;
            for (int i = 0; i < v2.Length; i++)
            {
                var v = v2[i];
                if(Vector2.Distance(v,new Vector2(pos.x,pos.y))<=radius){
                    var grid = grids[i];//获取该该点坐标所需的网格
                    var tag = true;
                    foreach (var item in grid)
                    {
                        if(tiles.IndexOf(item) == -1){//判断是否网格都存在
                            tag = false;//如果不存在，则不在该点吸附
                        }
                    }
                    if(tag){
                        // Stored 1-based to match pos and setPos.
                        onKam = i+1;
                        break;
                    }
                }
            }
            var orignPos = this.pos;//原始位置
            if(onKam == -1){//如果未吸附到新点，则还原
                setPos(this.pos);
            }else{
                setPos(onKam);
            }
            if(onKam != orignPos){//判断是否在新点吸附，吸附到新点则返回新点位置，否则-1
                return onKam;
            }else{
                return -1;
            }
        }

        /// <summary>
        /// Colours 1 to 4 each map to an effect id; any other value clears the effect.
        /// </summary>
        public void setEffect(byte color){
            string effectId;
            switch (color)
            {
                case 1:
                    effectId = "30045";
                    break;
                case 2:
                    effectId = "30046";
                    break;
                case 3:
                    effectId = "30047";
                    break;
                case 4:
                    effectId = "30048";
                    break;
                default:
                    effectId = string.Empty;
                    break;
            }

            // The same id as before means nothing to do, including repeated calls with an unknown
            // colour.
            if (_effectId == effectId) return;

            clearEffect();
            _effectId = effectId;

            if (!string.IsNullOrEmpty(effectId))
            {
                string url = UrlUtils.GetUIEffectUrl(effectId);
                // The load is asynchronous, so the callback may run later; if the button is no
                // longer active in the hierarchy by then, the callback builds nothing.
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj)
                {
                    if (obj != null)
                    {
                        if (!this.gameObject.activeInHierarchy)
                            return;
                        this.effect = GameObject.Instantiate(obj) as GameObject;
                        CommonEffectControler.DoGameObject(effect, url);

                        // Effects under an NGUI-layer button go to the Viewport layer, all others
                        // to TopUI.
                        switch (LayerMask.LayerToName(this.gameObject.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        // Kept inactive while it is parented and placed under the button, then
                        // shown.
                        effect.SetActive(false);
                        effect.name = "effect";
                        effect.transform.parent = this.transform;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = new Vector3(.7f, .7f, .7f);
                        effect.transform.localEulerAngles = Vector3.zero;
                        effect.SetActive(true);

                        UISprite uiSprite = effect.GetComponentInChildren<UISprite>();
                        if (uiSprite != null)
                        {
                            // Raises the effect's sprite above every active sprite under the
                            // button, the effect's own sprites included. With depths 3 and 5 it
                            // gets 6; if all depths are below zero it stays at 0.
                            int depth = 0;
                            var sprites = this.GetComponentsInChildren<UISprite>();
                            foreach (var item in sprites)
                            {
                                if (depth <= item.depth)
                                {
                                    depth = item.depth + 1;
                                }
                            }
                            uiSprite.depth = depth;
                        }
                    }
                }, null, true, true, false);
            }
            else
            {
                clearEffect();
            }
        }

        /// <summary>
        /// Destroys the shown effect and resets _effectId; does nothing when no effect exists.
        /// </summary>
        private void clearEffect()
        {
            if (this.effect != null)
            {
                GameObject.Destroy(this.effect);
                this.effect = null;
                _effectId = string.Empty;
            }
        }
    }
}
