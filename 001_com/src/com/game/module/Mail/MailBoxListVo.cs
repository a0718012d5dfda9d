/*
 * Keeps a total count and a master list of mail summaries, and exposes two cached views of that
 * list filtered by the sort field (1 for ListMail, 3 for ListGuild). Each view's getter appends
 * matching entries it does not yet contain, so the caches only grow until Clear runs. Clear
 * empties one cache and drops entries of the given sort from the master list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.vo;

namespace com.game.module.Mail
{
    public class MailBoxListVo
    {
        private uint totalCount;

        public uint TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }

        private List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();

        public List<PCustomDataType.PMailBasicInfo> MailList
        {
            get { return mailList; }
            set { mailList = value; }
        }

        public void Clear(byte type)
        {
            // Any type other than 1 clears the sort-3 cache.
            if (type == 1)
            {
                listMail.Clear();
            }
            else
            {
                ListGuild.Clear();
            }
            // Walking backwards keeps RemoveAt from shifting entries not yet checked.
            for (int i = MailList.Count - 1; i >= 0; i--)
            {
                if (MailList[i].sort == type)
                {
                    MailList.RemoveAt(i);
                }
            }
        }

        private List<PCustomDataType.PMailBasicInfo> listMail = new List<PCustomDataType.PMailBasicInfo>();
        private List<PCustomDataType.PMailBasicInfo> listFlower = new List<PCustomDataType.PMailBasicInfo>();

        public List<PCustomDataType.PMailBasicInfo> ListMail
        {
            get
            {
                foreach (var t in MailList)
                {
                    // The Contains check stops repeated reads from adding the same entry twice.
                    if (t.sort == 1 && !listMail.Contains(t))
                    {
                        listMail.Add(t);
                    }
                }
                return listMail;
            }
            // A replaced list keeps its contents, and later reads append sort-1 entries to it.
            set { listMail = value; }
        }

        public List<PCustomDataType.PMailBasicInfo> ListGuild
        {
            get
            {
                foreach (var t in MailList)
                {
                    if (t.sort == 3 && !listFlower.Contains(t))
                    {
                        listFlower.Add(t);
                    }
                }
                return listFlower;
            }
            set { listFlower = value; }
        }
    }
}
