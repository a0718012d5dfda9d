using System.Collections.Generic;
using System.Globalization;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The other players and the followers (type 405: fight spirits and the like, each with its
    /// master's id) on the current map: adding one shows it (DisplayCreater), removing one takes
    /// its display off AppMap.
    /// </summary>
    public class PlayerMgr
    {
        public static readonly PlayerMgr instance = new PlayerMgr();

        private readonly Dictionary<ulong, PlayerVo> _players = new Dictionary<ulong, PlayerVo>();
        private readonly List<PlayerVo> _follows = new List<PlayerVo>();

        /// <summary>The name over a player (his head, Hud/playerHead: his name, guild, vip and medal lines) and his hp bar.</summary>
        public static void InitPlayerHud(PlayerDisplay display)
        {
            if (display == null || display.Controller == null)
            {
                return;
            }
            GameObject name = display.InitNameObj();
            if (display.Controller.GoName == null && name != null)
            {
                PlayerVo vo = display.GetMeVoByType<PlayerVo>();
                display.Controller.GoName = HudView.Instance.AddItem("playerHead", name.transform, HudView.Type.Monster, 18, new Vector3());
                display.ResetName(vo.Name);
                (display.Controller as PlayerControler).ResetNameColor();
                display.SetGuildName(vo.guildName, vo.guildPosition);
                display.SetVip(vo.vip);
                display.SetMedal(vo.medalID);
                display.Controller.SetGoNameVisible(true);
            }
            if (display.Controller.GoHealth == null)
            {
                display.Controller.GoHealth = HudView.Instance.AddItem("health", display.Controller.transform, HudView.Type.Monster, 18, new Vector3());
            }
            display.InitHealthView();
        }

        public void addPlayer(PlayerVo vo)
        {
            if (vo == null)
            {
                return;
            }
            if (this._players.ContainsKey(vo.Id))
            {
                this.removePlayer(vo.Id, true, true);
            }
            this._players[vo.Id] = vo;
            vo.ModelLoadCallBack -= OnModelIn;
            vo.ModelLoadCallBack += OnModelIn;
            DisplayCreater.CreatePlayer(vo);
        }

        // His model is in, and with it his controllers: his name and hp bar hang over him, his elf and dancer come
        // beside him (50003, 500004: as the hero's), and the maker of a robot is told once (CreateCallBack: his AI and camp).
        private static void OnModelIn(BaseDisplay model)
        {
            PlayerDisplay display = model as PlayerDisplay;
            InitPlayerHud(display);
            PlayerVo vo = display == null ? null : display.GetMeVoByType<PlayerVo>();
            if (vo != null && vo.m_ElfVo != null)
            {
                vo.DataUpdate(50003);
            }
            if (vo != null && vo.dancerVo != null)
            {
                vo.DataUpdate(500004);
            }
            if (vo != null && vo.CreateCallBack != null)
            {
                System.Action<PlayerDisplay> created = vo.CreateCallBack;
                vo.CreateCallBack = null;
                created(display);
            }
        }

        public PlayerVo getPlayer(ulong id)
        {
            PlayerVo vo;
            return this._players.TryGetValue(id, out vo) ? vo : null;
        }

        /// <summary>Any one of the other players (the opponent on a duel map), or null.</summary>
        public PlayerVo getOnePlayer()
        {
            foreach (PlayerVo vo in this._players.Values)
            {
                return vo;
            }
            return null;
        }

        /// <summary>Takes the player off the map; his followers go with him unless keepFollows.</summary>
        public void removePlayer(ulong id, bool keepFollows, bool disposeCharacter)
        {
            this._players.Remove(id);
            if (!keepFollows)
            {
                this.removeFollowsByMaster(id);
            }
            PlayerDisplay display = AppMap.Instance.GetPlayer(id.ToString(CultureInfo.InvariantCulture));
            if (display != null && display != AppMap.Instance.me)
            {
                AppMap.Instance.remove(display, disposeCharacter);
            }
        }

        public void addFollow(PlayerVo vo)
        {
            if (vo == null)
            {
                return;
            }
            this._follows.Add(vo);
            DisplayCreater.CreateFollow(vo);
        }

        public List<PlayerVo> getFollowFromByMaster(ulong masterId)
        {
            return this._follows.FindAll(vo => vo.followMasterId == masterId);
        }

        public void removeFollow(ulong id, ulong masterId)
        {
            PlayerVo follow = this._follows.Find(vo => vo.Id == id && vo.followMasterId == masterId);
            if (follow == null)
            {
                return;
            }
            this._follows.Remove(follow);
            FollowDisplay display = AppMap.Instance.GetFollow(id.ToString(CultureInfo.InvariantCulture));
            if (display != null)
            {
                AppMap.Instance.remove(display, true);
            }
        }

        /// <summary>Removes the master's followers (onlySpirit: those that carry a fight spirit).</summary>
        public void removeFollowsByMaster(ulong masterId, bool onlySpirit = false)
        {
            foreach (PlayerVo vo in this.getFollowFromByMaster(masterId))
            {
                if (!onlySpirit || vo.FightSpirit != null)
                {
                    this.removeFollow(vo.Id, masterId);
                }
            }
        }
    }
}
