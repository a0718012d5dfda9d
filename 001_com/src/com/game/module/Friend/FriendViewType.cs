/*
 * Friend view kinds with implicit values: MyFriend 0, FriendRecommend 1, FriendApply 2.
 */
namespace Com.Game.Module.Friend
{
	public enum FriendViewType
	{
		MyFriend,
		FriendRecommend,
		FriendApply
	}
}
