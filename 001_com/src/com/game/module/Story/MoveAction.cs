using System;
using UnityEngine;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// A role walks to a map cell at its speed (thousandths of a unit a second).
	/// </summary>
	public class MoveAction : BaseAction
	{
		private string createId;
		private float targetX;
		private float targetY;
		private float speed;
		private GameObject goBase;
		private Vector3 targetPos;

		public override bool CanInterrupt
		{
			get { return block || finished; }
		}

		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			targetX = Convert.ToSingle(node.GetValue("@targetX"));
			targetY = Convert.ToSingle(node.GetValue("@targetY"));
			speed = Convert.ToSingle(node.GetValue("@speed")) * 0.001f;
			block = Convert.ToBoolean(node.GetValue("@block"));
		}

		public override void Run()
		{
			ActionDisplay display = StoryMode.Instance.GetActionDisplay(createId);
			if (display == null || speed <= 0f)
			{
				Finish();
				return;
			}
			goBase = display.GoBase;
			// Map cells are turned into world units as the jump step does.
			targetPos = new Vector3((targetX + 0.5f) * 0.62225395f, goBase.transform.position.y, (targetY + 0.5f) * 0.62225395f);
		}

		public override void Update()
		{
			if (finished || goBase == null)
			{
				return;
			}
			goBase.transform.position = Vector3.MoveTowards(goBase.transform.position, targetPos, speed * Time.deltaTime);
			if (goBase.transform.position == targetPos)
			{
				Finish();
			}
		}
	}
}
