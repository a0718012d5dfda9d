/*
 * Shows a speech bubble, with an optional animated emoticon, above a story actor's head. ParseNode
 * pulls the speaker id, text and delay from XML and splits off a leading emoticon code. Run finds
 * the speaker's display, attaches a HUD message item to its pivot and schedules Finish after the
 * delay, while skip, Clear and AfterPlayed destroy the bubble. In this class only that timer and
 * Clear call Finish, so with no positive delay the action keeps reporting that it cannot be
 * interrupted until Clear runs.
 */
using System;
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Chat;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    public class TalkHeadAction : BaseAction
    {
		protected string npcId;
		protected string words;
        private string emoji;
        private GameObject headMsg;
        protected float delay;
		
		public override bool CanInterrupt 
		{
			get 
			{
				return finished;
			}
		}

        public override void ParseNode(XMLNode node)
        {
            npcId = node.GetValue("@id");
            words = node.GetValue("@text");
            delay = Convert.ToSingle(node.GetValue("@delay"));
            // Text like "/012hello", whose three characters after the slash are a key in the chat
            // emoticon table, gives emoji "bq012" and words "hello". An unknown key leaves the
            // text unchanged.
            if (words.StartsWith("/"))
            {
                string key = words.Substring(1, 3);
                if (Singleton<ChatMode>.Instance.emoDic.ContainsKey(key))
                {
                    emoji = "bq" + key;
                    words = words.Substring(4);
                }
            }
            words = StoryConst.ConvertTalkString(words, string.Empty);
        }
		
        public override void Run()
        {
			
			GameObject pivot = null;
            com.u3d.bases.display.ActionDisplay actionDisplay = null;
            if ("-1" == npcId)
            {
                actionDisplay = AppMap.Instance.me;
            }
            else if ("-2" == npcId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                    return;

                actionDisplay = AppMap.Instance.me.StroyPetDisplay;
            }
            else
            {
                // A positive special-role id means the speaker is another player. Otherwise the id
                // names a created story unit, tried first as a monster and then, when not flagged
                // as a monster, as an NPC.
                ulong specialRoleId = Singleton<StoryMode>.Instance.GetSpecialRole(npcId);
                if (specialRoleId > 0)
                {
                    PlayerDisplay player = AppMap.Instance.GetPlayer(specialRoleId.ToString());
                    if (player != null)
                    {
                        actionDisplay = player;
                    }
                }
                else
                {
                    CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(npcId);
                    if (createAction != null)
                    {
                        com.u3d.bases.display.BaseDisplay display = AppMap.Instance.GetMonster(createAction.MonsterId);
                        if (!createAction.IsMonster && display == null)
                        {
                            display = AppMap.Instance.GetNpcDisplay(uint.Parse(createAction.MonsterId));
                        }
                        actionDisplay = display as com.u3d.bases.display.ActionDisplay;
                    }
                }
            }
            // Any failed lookup, like the missing pet above, ends Run without showing a bubble or
            // scheduling Finish.
            if (actionDisplay == null || !actionDisplay.Controller)
            {
                return;
            }

            pivot = NGUITools.FindChild(actionDisplay.Controller.gameObject, "pivot");
            if (pivot == null)
            {
                pivot = Singleton<MonsterMgr>.Instance.CreatePivot(actionDisplay);
            }
			
            if (pivot == null)
            {
                return;
            }
			this.headMsg = HudView.Instance.AddItem("msg", pivot.transform, HudView.Type.Monster, 18, default(Vector3));
			UILabel mesh = NGUITools.FindInChild<UILabel>(this.headMsg, "msg");
			if (mesh != null)
			{
				this.headMsg.SetActive(true);
                mesh.pivot = UIWidget.Pivot.TopLeft;
				mesh.text = this.words;
				Singleton<ChatView>.Instance.ShowEmotion(mesh, mesh.processedText, false, 14);
			}
			if (this.emoji != null)
			{
				UISprite sprite = NGUITools.FindInChild<UISprite>(this.headMsg, "emoji");
				sprite.enabled = true;
                // The sprite starts on the frame named with the " (1)" suffix, and the animation
                // then cycles the frames sharing the emoji prefix.
                sprite.spriteName = this.emoji + " (1)";
				sprite.MakePixelPerfect();
				UISpriteAnimation anime = NGUITools.FindInChild<UISpriteAnimation>(this.headMsg, "emoji");
				anime.namePrefix = this.emoji;
				anime.gameObject.SetActive(true);
			}
			if (this.delay > 0f)
			{
				vp_Timer.In(this.delay, new vp_Timer.Callback(this.Finish), 1, 0f, null);
			}
		}

        public override void Clear()
        {
            Finish();

            AfterPlayed();
        }

        public override void skip()
        {
            base.skip();
            AfterPlayed();
        }

        public override void AfterPlayed()
        {
            if (headMsg)
            {
                UnityEngine.Object.Destroy(headMsg);
            }
        }
    }
}
