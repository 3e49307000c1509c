using System;
using System.Collections.Generic;

namespace NotificationSystem
{
    /// <summary>
    /// Items kept in lists per group, the groups in the order they were first used.
    /// </summary>
    public class GroupedList<TGroup, TItem>
    {
        readonly List<TGroup> _groups = new List<TGroup>();
        readonly Dictionary<TGroup, List<TItem>> _lists = new Dictionary<TGroup, List<TItem>>();

        public void Add(TGroup group, TItem item)
        {
            List<TItem> list;
            if (!_lists.TryGetValue(group, out list))
            {
                list = new List<TItem>();
                _lists[group] = list;
                _groups.Add(group);
            }
            list.Add(item);
        }

        public List<TGroup> GetGroups()
        {
            return new List<TGroup>(_groups);
        }

        /// <summary>
        /// A copy of the group's items; empty for an unknown group.
        /// </summary>
        public List<TItem> GetList(TGroup group)
        {
            List<TItem> list;
            return _lists.TryGetValue(group, out list) ? new List<TItem>(list) : new List<TItem>();
        }

        public List<TItem> Remove(TGroup group)
        {
            List<TItem> list = GetList(group);
            _lists.Remove(group);
            _groups.Remove(group);
            return list;
        }

        public void Clear()
        {
            _lists.Clear();
            _groups.Clear();
        }

        public GroupedList<TGroup, TItem> Copy()
        {
            GroupedList<TGroup, TItem> copy = new GroupedList<TGroup, TItem>();
            foreach (TGroup group in _groups)
                foreach (TItem item in _lists[group])
                    copy.Add(group, item);
            return copy;
        }
    }
}
