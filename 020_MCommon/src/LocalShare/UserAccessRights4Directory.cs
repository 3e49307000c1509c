/*
 * Plain data holder for one access rule on a directory. It uses the System.Security.AccessControl
 * enums for rights, allow or deny, inheritance and propagation, plus the identity as text and the
 * path.
 */
using System.Security.AccessControl;

namespace MCommon.LocalShare
{

    public class UserAccessRights4Directory
    {
        #region Enums

        public AccessControlType _AccessControlType { get; set; }

        public FileSystemRights _FileSystemRights { get; set; }     

        public string _IdentityReference { get; set; }             

        public InheritanceFlags _InheritanceFlags { get; set; }

        public bool _IsInherited { get; set; }

        public PropagationFlags _PropagationFlags { get; set; }

        #endregion Enums

        #region XmlElements

        public string _Pathname { get; set; }

        #endregion XmlElements
    }
}
