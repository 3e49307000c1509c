using System.Collections;
using System.Collections.Generic;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Back-stack information a page manager hands to the navigation views, entries in the order
    /// they were pushed.
    /// </summary>
    public class VPageBackStackInfoStack : IEnumerable<VPageBackStackInfo>
    {
        private List<VPageBackStackInfo> _entries = new List<VPageBackStackInfo>();

        public bool Push(int? pageID, string title)
        {
            _entries.Add(new VPageBackStackInfo() { PageID = pageID, Title = title });
            return true;
        }

        public IEnumerator<VPageBackStackInfo> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
