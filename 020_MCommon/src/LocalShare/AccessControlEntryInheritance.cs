using System;

namespace MCommon.LocalShare
{
    /// <summary>
    /// ACE flags of a share's access entry (Win32_ACE.AceFlags).
    /// </summary>
    [Flags]
    public enum AccessControlEntryInheritance
    {
        None = 0,
        OBJECT_INHERIT_ACE = 0x1,
        CONTAINER_INHERIT_ACE = 0x2,
        NO_PROPAGATE_INHERIT_ACE = 0x4,
        INHERIT_ONLY_ACE = 0x8,
        INHERITED_ACE = 0x10
    }
}
