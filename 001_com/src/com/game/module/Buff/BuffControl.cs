/*
 * Connects buff messages from the game server to BuffMode and sends buff requests back.
 * NetListener registers three incoming handlers and loads BuffMode's config. Each handler decodes
 * one message from the stream and passes it straight to the BuffMode singleton: the local player's
 * buff list, a state flag update, or a buff applied to a pet. Each outgoing method builds one
 * packet with a Module_* writer and sends it on AppNet.gameNet. No state is kept here.
 */
namespace Com.Game.Module.Buff {
    using System;
    using System.IO;
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using Proto;
    using UnityEngine;

    public class BuffControl : BaseControl<BuffControl> {
        public const byte UPDATE_ADD_HP = 1;
        public const byte UPDATE_REDUCE_HP = 2;

        public BuffControl() {
        }

        protected override void NetListener() {
            AppNet.main.addCMD(770, new NetMsgCallback(this.ReceiveMeBuffInfo));
            AppNet.main.addCMD(0x2305, new NetMsgCallback(this.BuffUpdateState));
            AppNet.main.addCMD(0xd0e, new NetMsgCallback(this.AddBuffForPet));
            // BuffMode's config is loaded inside NetListener, so this one setup call readies both
            // the handlers and the buff tables.
            Singleton<BuffMode>.Instance.InitConfig();
        }

        private void ReceiveMeBuffInfo(INetData data) {
            RoleListMsg_3_2 msg_2 = new RoleListMsg_3_2();
            msg_2.read(data.GetMemoryStream());
            // RoleListMsg_3_2 is the reply format that matches Module_3.write_3_2, which
            // RequestBuffList sends.
            Singleton<BuffMode>.Instance.SetMeBuff(msg_2.list);
        }

        private void BuffUpdateState(INetData data) {
            BuffUpdateStateMsg_35_5 msg_5 = new BuffUpdateStateMsg_35_5();
            msg_5.read(data.GetMemoryStream());
            // All three values go to BuffMode unchanged; this class does not read them.
            Singleton<BuffMode>.Instance.UpdateStateFlag(msg_5.type, msg_5.objectId, msg_5.state);
        }

        public void AddBuffForPet(INetData data) {
            SkillPetBuffMsg_13_14 msg_2 = new SkillPetBuffMsg_13_14();
            msg_2.read(data.GetMemoryStream());
            // If the pet is not on the map the message is dropped, and no attacker is looked up.
            PetDisplay playByPlayID = AppMap.Instance.GetPetByPlayID(msg_2.actorId);
            if (playByPlayID != null) {
                BaseDisplay attacker = null;
                // actorType chooses the lookup table: 1 is a monster, 2 a player, 3 a pet. Any
                // other value leaves attacker null, and the buff is still added.
                switch (msg_2.actorType) {
                    case 1:
                        attacker = AppMap.Instance.GetMonster(msg_2.actorId.ToString());
                        break;

                    case 2:
                        attacker = AppMap.Instance.GetPlayer(msg_2.actorId.ToString());
                        break;

                    case 3:
                        attacker = AppMap.Instance.GetPet(msg_2.actorId.ToString());
                        break;
                }
                // petStar is carried into BuffMode as petEvolution. The buff level is widened to
                // uint for AddBuff.
                BuffParm parm = new BuffParm {
                    petEvolution = msg_2.petStar
                };
                Singleton<BuffMode>.Instance.AddBuff(msg_2.buffId, (uint) msg_2.level, playByPlayID, false, attacker, 0, parm);
            }
        }

        public void AddBuff(byte obj_type, ulong objId, uint buffid, uint lvl, uint skillId, byte actorType, ulong actorId) {
            // lvl is cast to ushort for the packet, so only its low 16 bits are sent.
            MemoryStream ms = Module_35.write_35_2(obj_type, objId, buffid, (ushort) lvl, skillId, actorType, actorId);
            AppNet.gameNet.send(ms);
        }

        public void RemoveBuff(byte obj_type, ulong objId, uint buffid) {
            MemoryStream ms = Module_35.write_35_4(obj_type, objId, buffid);
            AppNet.gameNet.send(ms);
        }

        /// <summary>The hp of the local player (BuffUpdateHpMp's type 2), and a buff's loss as the reason (its opt 2).</summary>
        public enum HPMP_TYPE : byte { HP_TYPE = 2 }
        public enum HPMP_REASON : byte { BUFF = 2 }

        public void BuffUpdateHpMp(byte type, uint petId, byte opt, ulong diff) {
            MemoryStream ms = Module_35.write_35_7(type, petId, opt, diff);
            AppNet.gameNet.send(ms);
        }

        public void SendPetBuff(uint petId, ulong rid, uint buffId, uint buffLevel, BaseDisplay attDisplay) {
            // The codes mirror AddBuffForPet's actorType values. An attacker type that matches no
            // case is sent as 2.
            byte num = 2;
            switch (attDisplay.Type) {
                case EntityType.ET_MONSTER:
                    num = 1;
                    break;

                case EntityType.ET_PLAYER:
                    num = 2;
                    break;

                case EntityType.ET_PET:
                    num = 3;
                    break;
            }
            MemoryStream stream = null;
            // A pet attacker sends its master's id as the actor, plus its own id narrowed to uint.
            // Any other attacker sends its own id and 0.
            if (num == 3) {
                stream = Module_13.write_13_14(rid, buffId, (ushort) buffLevel, num, attDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id, (uint) attDisplay.GetVo().Id);
            } else {
                stream = Module_13.write_13_14(rid, buffId, (ushort) buffLevel, num, attDisplay.GetVo().Id, 0);
            }
            AppNet.gameNet.send(stream);
        }

        public void RequestBuffList() {
            MemoryStream ms = Module_3.write_3_2();
            AppNet.gameNet.send(ms);
        }
    }
}
