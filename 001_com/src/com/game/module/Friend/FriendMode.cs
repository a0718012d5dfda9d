/*
 * Holds the relation lists that FriendControl fills from module 7 messages and that views read
 * directly through public fields. Whole-list updates store the caller's list; single changes find
 * the entry by roleId, edit it in place and raise the matching code. Accepting a friend also
 * clears that role's pending request, so the two lists stay apart.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// Friends (module 7): the friend and black lists, the friend requests, the players near by,
    /// the search results and the revenge list. Update codes the views listen for: 1 friend list
    /// rebuilt, 3 near-by list, 4 request list, 6 search results, 7 revenge list rebuilt, 8 revenge
    /// list changed in place, 9 a friend went on or off line, 10 a friend's data changed, 11 the
    /// first friend list arrived, 12 a closeness changed.
    /// </summary>
    public class FriendMode : BaseMode<FriendMode>
    {
        public List<PRelationInfo> friendsList = new List<PRelationInfo>();
        public List<PRelationInfo> blackList = new List<PRelationInfo>();
        public List<PRelationApply> askList = new List<PRelationApply>();
        /// <summary>
        /// Stays null until the first near-by reply, unlike the other lists.
        /// </summary>
        public List<PRelationNear> nearByList;
        public List<PRelationNear> searchResultList = new List<PRelationNear>();
        public List<PRelationEnemy> revengeList = new List<PRelationEnemy>();
        /// <summary>
        /// Set by the first relation list, so code 11 fires only once.
        /// </summary>
        public bool IsFriendListInit;

        public PRelationInfo findFriend(ulong roleId)
        {
            return friendsList.Find(o => o.roleId == roleId);
        }

        public PRelationApply findApplyList(ulong roleId)
        {
            return askList.Find(o => o.roleId == roleId);
        }

        public PRelationNear findSearchResult(ulong roleId)
        {
            return searchResultList.Find(o => o.roleId == roleId);
        }

        public void UpdateRelationInfo(List<PRelationInfo> friends, List<PRelationInfo> blacks)
        {
            // The message's lists are stored by reference, not copied.
            friendsList = friends;
            blackList = blacks;
            bool first = !IsFriendListInit;
            IsFriendListInit = true;
            DataUpdate(1);
            if (first)
            {
                // Code 1 comes before 11, so listeners for both see the new lists either way.
                DataUpdate(11);
            }
        }

        /// <summary>A friend joined (a request answered yes) or changed: replaced where present.</summary>
        public void AddOrUpdateFriend(PRelationInfo info, bool added)
        {
            // Matching by roleId replaces an existing entry, so the list never holds a role twice.
            int index = friendsList.FindIndex(o => o.roleId == info.roleId);
            if (index >= 0)
            {
                friendsList[index] = info;
            }
            else
            {
                friendsList.Add(info);
            }
            // Any pending request from the role is dropped once it becomes a friend.
            askList.RemoveAll(o => o.roleId == info.roleId);
            DataUpdate(added ? 1 : 10);
        }

        public void RemoveFriend(ulong roleId)
        {
            friendsList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(1);
        }

        public void SetFriendOnline(ulong roleId, byte isOnline)
        {
            // Changes for a role not in the friend list are ignored and raise no code.
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                info.isOnline = isOnline;
                DataUpdate(9);
            }
        }

        public void SetFriendLvl(ulong roleId, ushort lvl)
        {
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                info.lvl = lvl;
                DataUpdate(10);
            }
        }

        public void SetIntimate(ulong roleId, uint intimate)
        {
            PRelationInfo info = findFriend(roleId);
            if (info != null)
            {
                info.intimate = intimate;
                DataUpdate(10);
                // A closeness change raises both the general friend-data code and its own code 12.
                DataUpdate(12);
            }
        }

        public void UpdateAskList(List<PRelationApply> list)
        {
            askList = list;
            DataUpdate(4);
        }

        public void AddAsk(PRelationApply apply)
        {
            // The earlier request from the same role is dropped, so the new one moves to the end.
            askList.RemoveAll(o => o.roleId == apply.roleId);
            askList.Add(apply);
            DataUpdate(4);
        }

        public void RemoveAsk(ulong roleId)
        {
            askList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(4);
        }

        public void UpdateNearBy(List<PRelationNear> list)
        {
            nearByList = list;
            DataUpdate(3);
        }

        public void UpdateSearchResult(List<PRelationNear> list)
        {
            searchResultList = list;
            DataUpdate(6);
        }

        public void UpdateRevenge(bool isUpdate, List<PRelationEnemy> list)
        {
            if (isUpdate)
            {
                foreach (PRelationEnemy enemy in list)
                {
                    // Each incoming enemy replaces its old entry and moves to the end. Example:
                    // list A, B, C updated with B gives A, C, B.
                    revengeList.RemoveAll(o => o.roleId == enemy.roleId);
                    revengeList.Add(enemy);
                }
                DataUpdate(8);
            }
            else
            {
                // A full list replaces the old one, including its order.
                revengeList = list;
                DataUpdate(7);
            }
        }

        public void RemoveRevenge(ulong roleId)
        {
            revengeList.RemoveAll(o => o.roleId == roleId);
            DataUpdate(8);
        }

        public void SetHate(ulong roleId, uint hate)
        {
            // Hate changes for roles not in the revenge list are ignored.
            PRelationEnemy enemy = revengeList.Find(o => o.roleId == roleId);
            if (enemy != null)
            {
                enemy.hate = hate;
                DataUpdate(8);
            }
        }
    }
}
