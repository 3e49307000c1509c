using System;

namespace MCommon.LocalShare
{
    /// <summary>
    /// Control flags of a security descriptor (Win32_SecurityDescriptor.ControlFlags).
    /// </summary>
    [Flags]
    public enum SecurityDescriptor_ControlFlags
    {
        None = 0,
        SE_OWNER_DEFAULTED = 0x1,
        SE_GROUP_DEFAULTED = 0x2,
        SE_DACL_PRESENT = 0x4,
        SE_DACL_DEFAULTED = 0x8,
        SE_SACL_PRESENT = 0x10,
        SE_SACL_DEFAULTED = 0x20,
        SE_DACL_AUTO_INHERITED = 0x400,
        SE_SACL_AUTO_INHERITED = 0x800,
        SE_DACL_PROTECTED = 0x1000,
        SE_SACL_PROTECTED = 0x2000,
        SE_SELF_RELATIVE = 0x8000
    }
}
