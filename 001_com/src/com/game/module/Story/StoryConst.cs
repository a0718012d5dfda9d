using com.game.vo;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// The story scripts' text conventions.
	/// </summary>
	public class StoryConst
	{
		/// <summary>
		/// A line of a script as shown: "{name}" stands for the given name, or the player's own
		/// name when none is given, and "\n" for a line break.
		/// </summary>
		public static string ConvertTalkString(string text, string name)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			return text.Replace("{name}", string.IsNullOrEmpty(name) ? MeVo.instance.Name : name).Replace("\\n", "\n");
		}
	}
}
