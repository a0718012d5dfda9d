/*
 * Adds an emotion sprite to a talk step. After the base talk runs, one of two story view sprites
 * gets the chat atlas and a sprite name built from the key. Finish, Clear and AfterPlayed all hide
 * it again.
 */
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 说话的一段文字，简单的剧情是通过这样多个表情加文字进行之间的转换完成流程的控制的
	/// </summary>
	public class EmotionAction : TalkAction
	{
		private string key;
		private UISprite sprEmotion;
		
		public override void ParseNode(XMLNode node)
		{
			base.ParseNode(node);
			key = node.GetValue("@key");
		}
		
		public override void Run()
		{
			base.Run();
			
			// Ids -1 and -2 use the left sprite; every other id uses the right one.
			if ("-1" == npcId || "-2" == npcId)
			{
				sprEmotion = Singleton<StoryView>.Instance.LeftEmotionSprite;
			}
			else
			{
				sprEmotion = Singleton<StoryView>.Instance.RightEmotionSprite;
			}
			
			sprEmotion.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
			sprEmotion.spriteName = "bq" + key + " (1)";
			sprEmotion.gameObject.SetActive(true);
		}
		
		public override void Clear()
		{
			Finish();
		}
		
		protected override void Finish()
		{
			base.Finish();
			
			sprEmotion.gameObject.SetActive(false);
		}

		public override void AfterPlayed()
		{
			base.AfterPlayed();
			
			sprEmotion.gameObject.SetActive(false);
		}
	}
}
