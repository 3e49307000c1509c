/*
 * Computes three directory paths once and caches them in static fields under one shared lock: the
 * entry assembly's folder, a ManagSrv folder under the common application data folder, and
 * SrvManagData beneath that. The two data folders are created on first read when missing. Once a
 * value is cached, its getter returns it without taking the lock.
 */
using System;
using System.IO;
using System.Reflection;

namespace AgentHosting
{
  internal sealed class AppPaths
  {
    public AppPaths ( )
    {

    }

    #region Properties

    static object syncRoot = new Object ( );
    static String entryDirectory = null;
    static String commonDataDirectory = null;
    static String appDataDirectory = null;

    public static String EntryDirectory
    {
      get
      {
        if ( entryDirectory != null )
        {
          return entryDirectory;
        }
        lock ( syncRoot )
        {
          Assembly entryAssembly;

          entryAssembly = Assembly.GetEntryAssembly ( );
          // With no entry assembly the empty string is returned but not cached, so the next read
          // tries again.
          if ( entryAssembly == null ) return String.Empty;

          var directory = Path.GetDirectoryName (
                        entryAssembly.Location );

          // The path is lowercased, forward slashes become backslashes and a trailing backslash is
          // added, so C:/App/Bin becomes c:\app\bin\.
          entryDirectory = directory.ToLower ( ).Replace ( '/', '\\' );
          if ( !entryDirectory.EndsWith ( "\\" ) ) entryDirectory += "\\";
          return entryDirectory;
        }
      }
    }

    /// <summary>
    /// The path of the data directory. This is a directory under the commom application data directory
    /// </summary>
    public static String CommonDataDirectory
    {
      get
      {
        if ( commonDataDirectory != null )
        {
          return commonDataDirectory;
        }
        lock ( syncRoot )
        {
          String commonAppData;
          // Checked again under the lock, so a thread that waited for the lock does not repeat the
          // work.
          if ( commonDataDirectory != null )
          {
            return commonDataDirectory;
          }
          commonAppData = System.Environment.GetFolderPath (
                         System.Environment.SpecialFolder.
                                 CommonApplicationData );

          commonDataDirectory = commonAppData + "\\ManagSrv";
          commonDataDirectory = commonDataDirectory.ToLower ( ).Replace ( '/', '\\' );

          if ( !System.IO.Directory.Exists ( commonDataDirectory ) )
          {
            System.IO.DirectoryInfo di;
            di = System.IO.Directory.CreateDirectory ( commonDataDirectory );
          }
          return commonDataDirectory;
        }
      }
    }

    /// <summary>
    /// Holds the path of the folders, that contains information like settings files etc.
    /// </summary>
    public static String AppDataDirectory
    {
      get
      {
        if ( appDataDirectory != null )
        {
          return appDataDirectory;
        }
        lock ( syncRoot )
        {
          String baseDirectory;
          if ( appDataDirectory != null )
          {
            return appDataDirectory;
          }
          // Reading CommonDataDirectory here takes syncRoot again on the same thread, which a C#
          // lock allows.
          baseDirectory = CommonDataDirectory;
          // CommonDataDirectory has no trailing backslash, so one is added before the subfolder
          // name.
          appDataDirectory = baseDirectory + "\\SrvManagData";

          if ( !System.IO.Directory.Exists ( appDataDirectory ) )
          {
            var di = System.IO.Directory.CreateDirectory ( appDataDirectory );
          }
          return appDataDirectory;
        }
      }
    }

    #endregion
  }


}
