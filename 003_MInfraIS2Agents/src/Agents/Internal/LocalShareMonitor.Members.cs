using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using Welvetro;
using Welvetro.MInfraIS2.Info;

namespace Agents.Internal {
  /// <summary>
  /// The share watcher: one thread reads the local shares from WMI (Win32_Share) at once, every
  /// timer interval and on demand, and hands each list to SharesChanged. A failed read is tried
  /// again after the waits in waitIntervalls, at most maxTries times.
  /// </summary>
  internal static partial class LocalShareMonitor {
    const int StopIndex = 0;
    const int OnDemandIndex = 1;
    static readonly object watcherLock = new object();
    static int watchIntervall;

    internal static void StartWatcher(AgentDatabaseBridge bridge, int timerIntervall) {
      lock (watcherLock) {
        databaseBridge = bridge;
        watchIntervall = timerIntervall > 0 ? timerIntervall : Timeout.Infinite;
        if (watcherActive)
          return;
        onDemandEvent = new AutoResetEvent(false);
        eventCheckList = new AutoResetEvent[] { new AutoResetEvent(false), onDemandEvent };
        watcherThreadDone = new AutoResetEvent(false);
        Interlocked.Exchange(ref watcherThreadSignal, 0);
        processorThread = new Thread(WatchShares);
        processorThread.Name = "LocalShareMonitor";
        processorThread.IsBackground = true;
        watcherActive = true;
        processorThread.Start();
      }
    }

    internal static void StopWatcher(int timeout) {
      lock (watcherLock) {
        if (!watcherActive)
          return;
        Interlocked.Exchange(ref watcherThreadSignal, 1);
        eventCheckList[StopIndex].Set();
        watcherThreadDone.WaitOne(timeout, false);
        watcherActive = false;
        processorThread = null;
        databaseBridge = null;
      }
    }

    internal static void RequestRefresh() {
      AutoResetEvent demand = onDemandEvent;
      if (watcherActive && demand != null)
        demand.Set();
    }

    static void WatchShares() {
      AutoResetEvent[] events = eventCheckList;
      try {
        do {
          ReadWithRetries(events[StopIndex]);
        } while (0 == watcherThreadSignal && StopIndex != WaitHandle.WaitAny(events, watchIntervall, false));
      } finally {
        watcherThreadDone.Set();
      }
    }

    static void ReadWithRetries(AutoResetEvent stop) {
      for (int tries = 0; tries < maxTries && 0 == watcherThreadSignal; tries++) {
        if (tries > 0 && stop.WaitOne(waitIntervalls[Math.Min(tries, waitIntervalls.Length - 1)], false)) {
          stop.Set();
          return;
        }
        try {
          List<Local_Share> shares = ReadShares();
          GenericHandlerInvoke(shares);
          return;
        } catch (ManagementException) {
        } catch (COMException) {
        } catch (UnauthorizedAccessException) {
        } catch (NotImplementedException) {
          // no WMI (Mono)
        }
      }
    }

    static void GenericHandlerInvoke(List<Local_Share> shares) {
      Welvetro.MSystemHlp.GenericEventHandler<LocalSharesEventArgs> handler = ShareChangedData;
      if (handler != null)
        handler(new LocalSharesEventArgs(shares));
    }

    /// <summary>
    /// One Local_Share per Win32_Share instance; disk shares also say whether their path is there
    /// and how much room it has.
    /// </summary>
    internal static List<Local_Share> ReadShares() {
      List<Local_Share> shares = new List<Local_Share>();
      using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query)) {
        foreach (ManagementBaseObject share in searcher.Get()) {
          Local_Share entry = new Local_Share();
          entry.Name = Convert.ToString(share["Name"]);
          entry.Path = Convert.ToString(share["Path"]);
          entry.Description = Convert.ToString(share["Description"]);
          entry.Status = Convert.ToString(share["Status"]);
          entry.AllowMaximum = Convert.ToBoolean(share["AllowMaximum"]);
          entry.MaximumAllowed = Convert.ToString(share["MaximumAllowed"]);
          entry.Type = (ShareType)Convert.ToUInt32(share["Type"]);
          if (ShareType.Disk == entry.Type && !string.IsNullOrEmpty(entry.Path)) {
            entry.Path_accessible = Directory.Exists(entry.Path);
            if (entry.Path_accessible) {
              DriveInfo drive = new DriveInfo(Path.GetPathRoot(entry.Path));
              if (drive.IsReady) {
                entry.iFreeSpace = (ulong)drive.AvailableFreeSpace;
                entry.iSize = (ulong)drive.TotalSize;
                entry.FreeSpace = entry.iFreeSpace.ToString();
                entry.Size = entry.iSize.ToString();
              }
            }
          }
          shares.Add(entry);
        }
      }
      return shares;
    }
  }
}
