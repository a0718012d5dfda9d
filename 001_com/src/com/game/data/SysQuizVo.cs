/*
 * Holds an id, a question string, two answer strings and an int bingo.
 */
using UnityEngine;
namespace com.game.data
{
	public class SysQuizVo
	{
		public uint unikey;
		public int id;
		public string question;
		public string answer_1;
		public string answer_2;
		public int bingo;
	}
}
