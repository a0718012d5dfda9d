using System;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// A role plays one of its actions (a skill's state) after a delay, once or over and over.
	/// </summary>
	public class SpellAction : BaseAction
	{
		protected string createId;
		protected int skill;
		protected bool repeat;
		protected float delay;

		public override bool CanInterrupt
		{
			get { return block || finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			skill = Convert.ToInt32(node.GetValue("@skill"));
			repeat = Convert.ToBoolean(node.GetValue("@repeat"));
			delay = Convert.ToSingle(node.GetValue("@delay"));
			block = Convert.ToBoolean(node.GetValue("@block"));
		}

		public override void Run()
		{
			if (delay > 0f)
			{
				vp_Timer.In(delay, Play);
			}
			else
			{
				Play();
			}
		}

		private void Play()
		{
			ActionDisplay display = StoryMode.Instance.GetActionDisplay(createId);
			if (display != null && display.Controller != null)
			{
				display.Controller.ACTControler.SetState(skill);
				// A repeated action is played again each second until the story clears it.
				if (repeat && !finished)
				{
					vp_Timer.In(1f, Play);
					return;
				}
			}
			Finish();
		}

		public override void Clear()
		{
			Finish();
		}
	}
}
