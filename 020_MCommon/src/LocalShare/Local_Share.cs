/*
 * Plain data holder describing one share on the local machine: name, path, description, type,
 * status, install date, access permissions, connection limit, sizes and current user. It holds no
 * logic. The connection limit, free space and total size are kept as text, and _Path_accessible
 * records a flag for the path.
 */
using System;
using Welvetro;

namespace MCommon.LocalShare
{
    public class Local_Share  
    {
        #region Atributes

        public AccessControlEntryPermissions _Access { get; set; }  // netshare              (Win32_LogicalShareSecuritySetting)

        public bool _AllowMaximum { get; set; }

        public string _sDescription { get; set; }

        public DateTime _InstallDate { get; set; }  

        public string _MaximumAllowed { get; set; } // Column "maximum connection"

        public string _sName { get; set; }

        public string _sPath { get; set; }          // Path column.

        public string _sStatus { get; set; }

        public bool _Path_accessible { get; set; }

        public ShareType _Type { get; set; }        // Resource Type to share

        public string _sFreeSpace { get; set; }

        public string _sSize { get; set; }          // Column "total space"
    
        public string _sCurrentConnectedUser { get; set; }

        #endregion Atributes
    }
}
