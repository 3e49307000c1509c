using Welvetro;
namespace MCommon.LocalShare
{
    /// <summary>
    /// Data holder for one access entry on a share, using this library's own enums.
    /// </summary>
    public class UserAccessRights4Share
    {
        #region Enums

        // folder    
        public AccessControlEntryPermissions _AccessMask { get; set; }     // The "typical"AccessMask for a file/Directory

        public AccessControlEntryInheritance _AceFlags { get; set; }       // Generic AceFlags

        public AccessControlEntryType _AceType { get; set; }               // Generic AceTyp

        #endregion Enums

        #region XmlElements

        public string _Pathname { get; set; }

        public string _Name { get; set; }                 //      "User Type" "User/Group"

        public string _Domain { get; set; }               //        Name of Computer or Domain

        /// <summary>
        /// Typed as object, so callers must cast it to the expected byte array themselves.
        /// </summary>
        public object _SID { get; set; }                   // byte[]  SID

        public string _UserType { get; set; }                    // Account type (e.g. domain user, local user)    

        public SecurityDescriptor_ControlFlags _SecDescontrolFlags { get; set; } // Descriptorcontrol flags

        #endregion XmlElements
    }
}
