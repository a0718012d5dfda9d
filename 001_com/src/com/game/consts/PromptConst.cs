/*
 * Instance fields fetch localized prompt texts by key whenever an object is constructed.
 */
namespace com.game.consts 
{
	public class PromptConst 
	{
		public readonly string BUY_VIGOUR_TIPS = LanguageManager.GetWord("PromptConst_100"); // val:您确定要花费%s来购买体力
		public readonly string VIGOUR_NOT_ENOUGH = LanguageManager.GetWord("PromptConst_200");// val:体力不足
	}
}
