/*
 * Base for page factories: it creates an empty int-keyed page cache for derived factories, and its
 * SetFocus never takes focus.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace MVShared.View.BaseClasses
{
    public class VPageFactoryBase
    {
        protected Dictionary<int, Page> _cache;

        public VPageFactoryBase()
        { 
           _cache = new Dictionary<int, Page>();
        }

        /// <summary>The base factory sets no focus.</summary>
        public bool SetFocus()
        {
            return false;
        }

    }
}
