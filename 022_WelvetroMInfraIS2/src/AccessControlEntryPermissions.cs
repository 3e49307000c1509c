using System;

namespace Welvetro
{
    /// <summary>
    /// Access rights of a share (Windows file access mask: generic read, write, execute, delete, add file/subdirectory).
    /// </summary>
    [Flags]
    public enum AccessControlEntryPermissions
    {
        None = 0,
        FilePermission_READ = 0x120089,
        ACE_DIR_READ = FilePermission_READ,
        FilePermission_WRITE = 0x120116,
        ACE_DIR_UPDATE = FilePermission_WRITE,
        ACE_DIR_CREATE = 0x6,
        FilePermission_EXECUTE = 0x1200A0,
        FilePermission_DELETE = 0x10000,
        ACE_DIR_DELETE = FilePermission_DELETE,
    }
}
