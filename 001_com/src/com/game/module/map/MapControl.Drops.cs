using System.Collections;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.fight.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using Assets.Scripts.com.game.utils.Tile;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// What the map does with the displays: drops (shown where they land, picked up by the hero),
    /// a pet's death, the UI camera's input, and going through a transfer point.
    /// </summary>
    public partial class MapControl
    {
        /// <summary>The goods id of gold (the coin model DisplayCreater.CreateMoneyDrop shows).</summary>
        public const uint GOLD_GOODS_ID = 900002;

        /// <summary>How far from the monster its hurt drops land.</summary>
        public const float DROP_RADIUS = 1.2f;

        /// <summary>count places around (x, z) where drops land, spread on a circle, walkable ones only.</summary>
        public List<Vector3> GetDropHurtPoints(float x, float z, int count)
        {
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < count; i++)
            {
                float angle = (360f / Mathf.Max(1, count) * i + Random.Range(0f, 30f)) * Mathf.Deg2Rad;
                float px = x + Mathf.Cos(angle) * DROP_RADIUS;
                float pz = z + Mathf.Sin(angle) * DROP_RADIUS;
                if (MapParser.Instance.isCanMove(px, pz))
                {
                    points.Add(new Vector3(px, 0f, pz));
                }
            }
            return points;
        }

        /// <summary>
        /// A drop of num goodsId at (posX, posZ), flying there from (x, y) when those are given.
        /// playerPickItemFly: the hero's pick-up goes to the server (a synced drop), else the goods
        /// are counted here when the drop reaches him.
        /// </summary>
        public BaseDisplay CreateDrop(uint goodsId, float posX, float posZ, bool playerPickItemFly = true, float x = 0f, float y = 0f, int num = 1)
        {
            int kind = goodsId == GOLD_GOODS_ID ? (int) DropType.Gold : GoodsConst.IsEquip(goodsId) ? (int) DropType.Equip : (int) DropType.Item;
            Vector3 from = x == 0f && y == 0f ? new Vector3(posX, 0f, posZ) : new Vector3(x, 0f, y);
            Vector3 to = new Vector3(posX, 0f, posZ);
            DisplayVo vo = new DisplayVo
            {
                Type = kind,
                Name = kind + "-" + goodsId + "-" + num,
                X = posX,
                Y = posZ,
                ModelLoadCallBack = delegate(BaseDisplay display) { this.CreateDropCallBack(display, from, to, playerPickItemFly); }
            };
            return DisplayCreater.CreateDrop(vo);
        }

        /// <summary>
        /// Once the drop's model is in: its root is named after it (kind-goods-amount, which the
        /// drop's controller reads), the controller is added and the drop moves from where it
        /// fell to where it lands.
        /// </summary>
        public void CreateDropCallBack(BaseDisplay display, Vector3 from, Vector3 to, bool synced = false)
        {
            if (display == null || display.GoBase == null)
            {
                return;
            }
            display.GoBase.name = display.GetVo().Name;
            DropGoodsController controller = synced ? display.GoBase.AddComponent<DropItemController>() : display.GoBase.AddComponent<DropGoodsController>();
            controller.Me = display;
            controller.StartCoroutine(Fall(display.GoBase.transform, from, to));
        }

        /// <summary>How long a drop takes to fall from where it was dropped to where it lands.</summary>
        public const float DROP_FALL_TIME = 0.3f;

        private static IEnumerator Fall(Transform drop, Vector3 from, Vector3 to)
        {
            float start = Time.time;
            while (drop != null && Time.time - start < DROP_FALL_TIME)
            {
                drop.position = Vector3.Lerp(from, to, (Time.time - start) / DROP_FALL_TIME);
                yield return null;
            }
            if (drop != null)
            {
                drop.position = to;
            }
        }

        /// <summary>The hero asks the server for the drop he has reached.</summary>
        public void RequestPickItem(uint dropId)
        {
            AppNet.gameNet.send(Module_8.write_8_59(new List<uint> { dropId }));
        }

        /// <summary>The hero has reached a buff lying on the map (an element trap): he asks the server for it.</summary>
        public void PickElemBuff(ulong elemId)
        {
            AppNet.gameNet.send(Module_4.write_4_28((uint) elemId));
        }

        /// <summary>A pet whose hp is gone plays its death before anything else it was to do.</summary>
        public void DoPetDeath(PetDisplay pet)
        {
            if (pet == null || pet.Controller == null || pet.Controller.AttackController == null)
            {
                return;
            }
            pet.Controller.AttackController.AddAttackList(new ActionVo { ActionType = "death" }, true);
        }

        /// <summary>Lets the UI camera take input or not (a count-down keeps the hands off).</summary>
        public void doUICamera(bool enable)
        {
            Camera camera = this.MyCamera == null ? null : this.MyCamera.UiCamera;
            UICamera input = camera == null ? null : camera.GetComponent<UICamera>();
            if (input != null)
            {
                input.enabled = enable;
            }
        }

        /// <summary>Goes through a transfer point to the map and place it leads to.</summary>
        public void changeSceneByTransPoint(MapTransferVo transferVo)
        {
            if (transferVo == null)
            {
                return;
            }
            this.FlyToMap2((uint) transferVo.tar_Map, (ushort) transferVo.tar_tx, (ushort) transferVo.tar_ty, false);
        }
    }
}
