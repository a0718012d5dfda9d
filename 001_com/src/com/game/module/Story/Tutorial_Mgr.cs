/*
 * Two parameterless void delegates, one for tutorial callbacks and one for action-data loading.
 */
namespace Com.Game.Module.Story
{
	public delegate void Callback();
	public delegate void LoadActionData();
}
