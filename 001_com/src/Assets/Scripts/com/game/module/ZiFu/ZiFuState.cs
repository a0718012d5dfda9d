/*
 * ZiFu states with implicit values: free 0, working 1, finished 2.
 */
namespace Assets.Scripts.com.game.module.ZiFu
{
	public enum ZiFuState
	{
		free,
		working,
		finished
	}
}
