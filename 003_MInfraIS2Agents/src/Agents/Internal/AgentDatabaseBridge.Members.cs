using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace Agents.Internal {
  /// <summary>
  /// The computer agent's work: while watching, every share list of LocalShareMonitor and every
  /// read of the mapped network drives (WMI Win32_LogicalDisk, DriveType 4) is written into the
  /// computer's CMIOB_ComputerExtended record, signalled to the database, and reported to the
  /// clients with Finished.
  /// </summary>
  internal sealed partial class AgentDatabaseBridge {
    /// <summary>
    /// The one record of this computer.
    /// </summary>
    internal static readonly Guid LocalComputerGuid = Guid.Empty;
    const int StopTimeout = 5000;
    static readonly ObjectQuery drivesQuery = new ObjectQuery("SELECT * FROM Win32_LogicalDisk WHERE DriveType = 4");
    readonly FootprintMethodes footprints = new FootprintMethodes();
    bool watching;

    internal AgentReturn Init() {
      managImpl.StartManagMIOBs(string.Format("CompExt-WrkDbs[{0}]", agentShortID));
      EventHandlerCMIOB = managImpl.InfoCMIOB_ComputerExtendedChange;
      parentAgentRef.SetState(AgentState.Init);
      return AgentReturn.OK;
    }

    internal AgentReturn Cleanup() {
      StopWatching();
      managImpl.StopManagMIOBs();
      parentAgentRef.SetState(AgentState.Stopped);
      return AgentReturn.OK;
    }

    internal AgentReturn Pause() {
      StopWatching();
      parentAgentRef.SetState(AgentState.Paused);
      return AgentReturn.OK;
    }

    internal AgentReturn Resume() {
      Watch();
      parentAgentRef.SetState(AgentState.Running);
      return AgentReturn.OK;
    }

    internal AgentReturn Abort() {
      StopWatching();
      parentAgentRef.SetState(AgentState.Init);
      return AgentReturn.OK;
    }

    internal void ChangePrio(AgentPrio prio) {
      parentAgentRef.SetPrioSuccess(prio);
    }

    internal Footprint GetFootprintTable(int label) {
      return footprints.GetCompleteFootprint(label);
    }

    internal StateChange GetAlive(bool WithCallback) {
      if (WithCallback)
        parentAgentRef.GetCallbackInstance().IsAlive();
      return parentAgentRef.GetState();
    }

    internal AgentReturn StartWatching(int TimerIntervall) {
      timerIntervall = TimerIntervall;
      Watch();
      parentAgentRef.SetState(AgentState.Running);
      return AgentReturn.OK;
    }

    internal void ForceShareListRefresh() {
      LocalShareMonitor.RequestRefresh();
    }

    internal void ForceDrivesListRefresh() {
      List<Local_Mapped_Drive> drives;
      try {
        drives = ReadMappedDrives();
      } catch (ManagementException) {
        return;
      } catch (COMException) {
        return;
      }
      UpdateRecord(delegate(CMIOB_ComputerExtended record) {
        record.LocDriveList.LocalDrives = drives.ToArray();
      });
    }

    void Watch() {
      if (!watching) {
        LocalShareMonitor.SharesChanged += OnSharesChanged;
        watching = true;
      }
      LocalShareMonitor.StartWatcher(this, timerIntervall);
    }

    void StopWatching() {
      if (watching) {
        LocalShareMonitor.SharesChanged -= OnSharesChanged;
        watching = false;
      }
      LocalShareMonitor.StopWatcher(StopTimeout);
    }

    void OnSharesChanged(LocalShareMonitor.LocalSharesEventArgs e) {
      List<string> names = new List<string>();
      foreach (Local_Share share in e.shares)
        names.Add(share.Name);
      UpdateRecord(delegate(CMIOB_ComputerExtended record) {
        record.LocShareList.LocalShares = e.shares.ToArray();
        record.Wind32_ShareList = names.ToArray();
      });
    }

    /// <summary>
    /// Changes the computer's record under the table lock, hands it to the database and tells the
    /// clients.
    /// </summary>
    void UpdateRecord(Action<CMIOB_ComputerExtended> change) {
      using (DBCMIOBTransactions<CMIOB_ComputerExtended>.LockTable(agentShortID)) {
        CMIOB_ComputerExtended record = iManag.GetOrCreateCMIOB_ComputerExtended(LocalComputerGuid);
        if (record == null)
          record = new CMIOB_ComputerExtended(LocalComputerGuid);
        if (record.LocShareList == null)
          record.LocShareList = new Local_Share_List();
        if (record.LocDriveList == null)
          record.LocDriveList = new Local_Mapped_Drive_List();
        record.MachineName = Environment.MachineName;
        record.User = Environment.UserName;
        record.WorkGroupOrDomain = Environment.UserDomainName;
        record.Visibility = Visibility.Detected;
        change(record);
        DBCMIOBWorker.RefCMIOBChanged<CMIOB_ComputerExtended> handler = EventHandlerCMIOB;
        if (handler != null)
          handler(record);
      }
      parentAgentRef.GetCallbackInstance().Finished();
    }

    static List<Local_Mapped_Drive> ReadMappedDrives() {
      List<Local_Mapped_Drive> drives = new List<Local_Mapped_Drive>();
      using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ManagementScope(@"\\.\root\CIMV2"), drivesQuery)) {
        foreach (ManagementBaseObject disk in searcher.Get()) {
          Local_Mapped_Drive drive = new Local_Mapped_Drive();
          drive.DeviceID = Convert.ToString(disk["DeviceID"]);
          drive.Name = Convert.ToString(disk["Name"]);
          drive.Providername = Convert.ToString(disk["ProviderName"]);
          drive.DriveType = (LogicalDiskInfo_DiskType)Convert.ToInt32(disk["DriveType"]);
          drive.Description = Convert.ToString(disk["Description"]);
          drive.FileSystem = Convert.ToString(disk["FileSystem"]);
          drive.VolumeSerialNumber = Convert.ToString(disk["VolumeSerialNumber"]);
          drive.VolumeName = Convert.ToString(disk["VolumeName"]);
          drive.FreeSpaceBytes = Convert.ToUInt64(disk["FreeSpace"]);
          drive.SizeBytes = Convert.ToUInt64(disk["Size"]);
          drive.FreeSpace = drive.FreeSpaceBytes.ToString();
          drive.Size = drive.SizeBytes.ToString();
          drives.Add(drive);
        }
      }
      return drives;
    }
  }
}
