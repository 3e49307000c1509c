/*
 * Receives scan-related signals keyed by a caller Guid, defines a sink for agent manager state,
 * and tears the agent manager down on dispose. Each signal logs first, checks the shared SrvManag
 * held by MInfraIS2Server, copies its arguments into a closure object and runs that closure on a
 * new background thread, so the caller returns without waiting. StartScan, SetUserProxy and
 * StopScan share the scanInstances map as a count of distinct callers, and the scanner is stopped
 * only when the last registered id is removed.
 */
namespace AgentHosting
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using Welvetro.MInfraIS2;
  using Welvetro.MInfraIS2.Info;
  using Welvetro.MSystemHlp;
  using Welvetro.MSystemHlp.Web;

  /// <summary>
  /// Lets the agent manager report each state transition and query status text and scan state, or
  /// switch itself on and off, through one implementer.
  /// </summary>
  internal interface IManagerStateSink
  {
    void OnStateChanged(AgentManager.MngState oldState, AgentManager.MngState newState);

    string GetStatusText();

    ServiceScanState GetScanState();

    void SetEnabled(bool enabled);
  }

  internal sealed partial class ServiceSignalHandler : ISrvManagSignals
  {
    public void StartScan(Guid id, int Prio, StartScanParams StartScanParams)
    {
      // Arguments go into a closure so the background thread still holds them after this call
      // returns.
      ScanClosure closure = new ScanClosure();
      closure.priority = Prio;
      closure.scanParams = StartScanParams;
      closure.handler = this;
      if (closure.scanParams != null)
      {
        this.Log("StartScan: " + closure.priority.ToString() + "; Proxy: " + (closure.scanParams.UserProxySettings != null ? closure.scanParams.UserProxySettings.ToString() : "NULL") + "; Inst.: " + instanceCounter.ToString());
      }
      else
      {
        this.Log("StartScan: " + closure.priority.ToString() + "; Id: " + id.ToString());
      }
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      // Only the first StartScan per id is recorded, and a repeat keeps the earlier proxy value.
      // For example, two starts from A and one from B leave two entries.
      if (!this.scanInstances.ContainsKey(id))
        this.scanInstances.Add(id, closure.scanParams != null ? closure.scanParams.UserProxySettings : null);
      // A worker thread starts on every call, repeats included, even though the map records each
      // id once.
      Thread thread = new Thread(closure.Run);
      thread.Name = "Sig_StartScan#";
      thread.IsBackground = true;
      thread.Start();
    }

    public void StopScan(Guid id)
    {
      this.Log("StopScan; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      // An unknown id is only logged, so a repeated StopScan cannot lower the count. With A and B
      // registered, StopScan(A) leaves one entry and logs it, and StopScan(B) leaves zero and
      // starts StopScanWorker.
      if (this.scanInstances.ContainsKey(id))
      {
        this.scanInstances.Remove(id);
        if (this.scanInstances.Count > 0)
        {
          this.Log("Not stopping scanner, remaining scanner instances: " + this.scanInstances.Count.ToString());
        }
        else
        {
          Thread thread = new Thread(this.StopScanWorker);
          thread.Name = "Sig_StopScan#";
          thread.IsBackground = true;
          thread.Start();
        }
      }
      else
        this.Log("Instance " + id.ToString() + " is not registered");
    }

    public void ChangePrio(Guid id, int prio)
    {
      this.Log("ChangePrio; Inst: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      // Unlike most signals, this runs on the caller's thread and ignores the id.
      SrvManager.MInfraIS2Server.SrvManag.SetPriority(prio);
    }

    public void AutoScan(Guid id, bool On)
    {
      this.Log("AutoScan; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      SrvManager.MInfraIS2Server.SrvManag.SetAutoScan(On);
    }

    public void SetUserInfos(Guid id, Guid BaseObID, CMIOBObjectType Type, UserInfo UserInfo)
    {
      UserInfoClosure closure = new UserInfoClosure();
      closure.id = id;
      closure.baseObId = BaseObID;
      closure.objectType = Type;
      closure.userInfo = UserInfo;
      closure.handler = this;
      this.Log("SetUserInfos; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag != null)
      {
        Thread thread = new Thread(closure.Run);
        thread.Name = "Sig_SetUserInfos#";
        thread.IsBackground = true;
        thread.Start();
      }
    }

    public void SetMedienCenterInfos(string userName, WebDAVDriveInfo info)
    {
      MediaCenterClosure closure = new MediaCenterClosure();
      closure.userName = userName;
      closure.info = info;
      closure.handler = this;
      this.Log("SetMedienCenterInfos; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag != null)
      {
        Thread thread = new Thread(closure.Run);
        thread.Name = "Sig_SetMedienCenterInfos#";
        thread.IsBackground = true;
        thread.Start();
      }
    }

    public void SetUserProxy(Guid id, InternetProxySettings UserProxySettings)
    {
      UserProxyClosure closure = new UserProxyClosure();
      closure.proxySettings = UserProxySettings;
      closure.handler = this;
      this.Log("SetUserProxy; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      // This also registers the id as a scan instance, so a later StopScan for it counts toward
      // the remaining total.
      if (!this.scanInstances.ContainsKey(id))
        this.scanInstances[id] = closure.proxySettings;
      Thread thread = new Thread(closure.Run);
      thread.Name = "Sig_SetUserProxy#";
      thread.IsBackground = true;
      thread.Start();
    }

    public void SetOnlineCheckParams(Guid id, string onlineCheckURI, int onlineCheckInterval)
    {
      OnlineCheckClosure closure = new OnlineCheckClosure();
      closure.uri = onlineCheckURI;
      closure.interval = onlineCheckInterval;
      closure.handler = this;
      this.Log("SetOnlineCheckParams; Inst.: " + instanceCounter.ToString());
      // When no server is available the closure is dropped and nothing is applied.
      if (SrvManager.MInfraIS2Server.SrvManag != null)
      {
        Thread thread = new Thread(closure.Run);
        thread.Name = "Sig_UpdateOfflineCheck#";
        thread.IsBackground = true;
        thread.Start();
      }
    }

    public void SetUserRasPhonebook(Guid id, string User, string PhonebookPath)
    {
      RasPhonebookClosure closure = new RasPhonebookClosure();
      closure.id = id;
      closure.user = User;
      closure.phonebookPath = PhonebookPath;
      closure.handler = this;
      this.Log("SetUserRasPhonebook; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag != null)
      {
        Thread thread = new Thread(closure.Run);
        thread.Name = "Sig_SetUserRasPhonebook#";
        thread.IsBackground = true;
        thread.Start();
      }
    }

    public void SetHotspotSsids(Guid id, Dictionary<string, List<string>> HotspotSsidsWhispr, Dictionary<string, List<string>> HotspotSsidsManual)
    {
      HotspotSsidsClosure closure = new HotspotSsidsClosure();
      closure.whisprSsids = HotspotSsidsWhispr;
      closure.manualSsids = HotspotSsidsManual;
      closure.handler = this;
      this.Log("SetHotspotSsids; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      Thread thread = new Thread(closure.Run);
      thread.Name = "Sig_SetHotspotSsids#";
      thread.IsBackground = true;
      thread.Start();
    }

    public void IsAlive(Guid id)
    {
      this.Log("IsAlive; Inst.: " + instanceCounter.ToString());
      if (SrvManager.MInfraIS2Server.SrvManag == null)
        return;
      // IsAliveWorker runs on its own background thread, like the other deferred signals.
      Thread thread = new Thread(IsAliveWorker);
      thread.Name = "Sig_IssAlive#";
      thread.IsBackground = true;
      thread.Start();
    }
  }

  internal sealed partial class AgentManager : IStateChangeListener, IDisposable
  {
    public void Dispose()
    {
      // The stop flag is set before any resource is released.
      this.stopRequested = true;
      this.Log("Beginning to dispose instance: " + this.GetHashCode().ToString());
      if (this.internetMonitor != null)
      {
        this.internetMonitor.Dispose();
        // The field is cleared after release, so a second Dispose skips it. Every call still
        // resets the state and notifies.
        this.internetMonitor = null;
      }
      if (this.stopEvent != null)
      {
        this.stopEvent.Close();
        this.stopEvent = null;
      }
      // The manager is forced back to NotInit before listeners are told.
      this.state = AgentManager.MngState.NotInit;
      this.NotifyStateChanged();
    }
  }

  internal interface IStateChangeListener
  {
    void OnScanStateChange(StateChange change);
  }
}
