using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// A role's words in the story's talk window: its name and the text, until the player goes on.
	/// </summary>
	public class TalkAction : BaseAction
	{
		protected string npcId;
		protected string words;

		public override bool CanInterrupt
		{
			get { return finished; }
		}

		/// <summary>The player goes on by hand.</summary>
		public override bool MannualSwitch
		{
			get { return true; }
		}

		public override bool CanMannualSwitch
		{
			get { return !finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			npcId = node.GetValue("@id");
			words = StoryConst.ConvertTalkString(node.GetValue("@text"), string.Empty);
		}

		public override void Run()
		{
			StoryView view = Singleton<StoryView>.Instance;
			ActionDisplay speaker = StoryMode.Instance.GetActionDisplay(npcId);
			view.TalkName.text = speaker != null ? speaker.GetVo().Name : MeVo.instance.Name;
			view.TalkText.text = words;
			view.TalkWindow.SetActive(true);
		}

		protected override void Finish()
		{
			base.Finish();
			Singleton<StoryView>.Instance.TalkWindow.SetActive(false);
		}

		public override void skip()
		{
			base.skip();
			Finish();
		}
	}
}
