#define DEBUGOUT
#pragma warning disable 1591

namespace NMInfraIS2Svc
{
    using System;
    using System.Diagnostics;
    using System.ServiceProcess;
    using System.Timers;
    using System.ComponentModel;

    public class WinSrvHost : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set only in start(), and only ever to true. Messages written before that, including the
        /// one in the constructor, are dropped.
        /// </summary>
        private bool OutDb;

        public WinSrvHost()
        {
            this.WriteEventLog(" starting...");
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Without CanHandlePowerEvent, OnPowerEvent is never called.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanHandlePowerEvent = true;         
            this.ServiceName = "Netzmanager_Service";
        }

        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            switch(powerStatus)
            {
                case PowerBroadcastStatus.ResumeAutomatic:
                    WriteEventLog("This event occurs when the computer has woken up automatically to handle an event,\r\n when no user is present to resume the computer manually.\r\n The system has resumed operation after being suspended.");
                    break;
                case PowerBroadcastStatus.QuerySuspend:
                    WriteEventLog("Indicates a request for permission to suspend the computer.");
                    break;
                case PowerBroadcastStatus.QuerySuspendFailed:
                    WriteEventLog("Notifies applications of a suspension attempt (PBT_APMQUERYSUSPEND) that was denied.");
                    break;
                case PowerBroadcastStatus.Suspend:
                    DateTime tmeSusp = DateTime.Now;
                    WriteEventLog("The computer is about to enter a suspended state. " + tmeSusp.ToLongTimeString());
                    
                    // Exceptions are swallowed so the suspend still reaches base.OnPowerEvent. The
                    // elapsed time is logged only when stopping the scan succeeds.
                    try
                    {
                        // Stop processing and akt agents-
                        SrvManager.MInfraIS2Server.SrvManag.StopScanOnPowerSusped(tmeSusp);

                        TimeSpan res = DateTime.Now - tmeSusp;
                        WriteEventLog("Power event suspand processing complete. " + DateTime.Now.ToLongTimeString() + " Wait = " + res.ToString());
                    }
                    catch (Exception)
                    {
                    }                  
                    break;
                case PowerBroadcastStatus.ResumeCritical:
                    WriteEventLog("The system has resumed operation. This event can indicate some or all applications did not respond to the PBT_APMQUERYSUSPEND event.\r\nThis event can also indicate that the system woke unexpectedly due to hardware failure or low battery.");
                    break;
                case PowerBroadcastStatus.ResumeSuspend:
                    WriteEventLog("The system has resumed operation after being suspended.");
                    break;
                case PowerBroadcastStatus.BatteryLow:
                    WriteEventLog("The APM BIOS has signaled the system battery is low.");
                    break;
                case PowerBroadcastStatus.PowerStatusChange:
                    WriteEventLog("A change in the power status of the computer is detected");
                    break;
                case PowerBroadcastStatus.OemEvent:
                    WriteEventLog("APM BIOS generated an APM event which was not recognized by Win 9x.");
                    break;
            }

            // The base implementation returns true, which grants a suspend query.
            return base.OnPowerEvent(powerStatus);
        }

        protected override void OnStart(string[] args)
        {
            this.start();
            base.OnStart(args);
        }

        private void start()
        {
            // A failure here is only traced, and OnStart still returns normally. The service then
            // reports running without a server, and no Faulted handler is attached.
            try
            {
                SrvManager.MInfraIS2Server.SrvManag.Init("8732");

                if (SrvManager.MInfraIS2Server.SrvManag.IsOutActive == true)
                    OutDb = true;

                SrvManager.MInfraIS2Server.SrvManag.Start();
                // Subscribed after Start(), so a fault raised during Start() is not seen here.
                SrvManager.MInfraIS2Server.SrvManag.Faulted += new EventHandler(SrvManag_Faulted);
            }
            catch (Exception fault)
            {
                WriteEventLog("Error start service. " + fault.ToString());

                if (fault.InnerException != null)
                    WriteEventLog("Error InnerException service. " + fault.InnerException.ToString());
            }
        }

        private void StartTcpHost()
        {
            WriteEventLog("OnCustomCommand...");
            SrvManager.MInfraIS2Server.SrvManag.StartTCPHost();
        }

        private void SrvManag_Faulted(object sender, EventArgs e)
        {
            WriteEventLog("Faulted thread... ");
            // Stop() runs OnStop, which detaches this handler and calls Cleanup.
            Stop();
        }

        protected override void OnStop()
        {
            try
            {
                WriteEventLog("Stoping service. OnStop...");
                
                // Removal works with a new delegate because delegates compare equal by target and
                // method.
                SrvManager.MInfraIS2Server.SrvManag.Faulted -= new EventHandler(SrvManag_Faulted);
                SrvManager.MInfraIS2Server.SrvManag.Cleanup();
            }
            catch (Exception fault)
            {
                WriteEventLog("OnStop Error : " + fault.ToString());
            }

            base.OnStop();
        }

        /// <summary>
        /// Calls to this overload are removed at compile time unless DEBUGOUT is defined, which the
        /// #define at the top of the file does. Even when compiled in, nothing is traced until
        /// OutDb is true.
        /// </summary>
        [Conditional("DEBUGOUT")]
        void WriteEventLog(string message)
        {
            if (OutDb == false) return;

            Trace.WriteLine("Netzmanager service event: " + message);
        }
        private void WriteEventLog(string message, EventLogEntryType type, int id, short taskId)
        {
            // The source is the service name, so an event source with that name must exist or be
            // creatable.
            EventLog.Log = "Application";
            EventLog.Source = ServiceName;
            EventLog.WriteEntry(message, type, id, taskId);
        }

        private static DateTime GetFirstStartedProcess(string processName)
        {
            // If no process has the given name, the current time is returned.
            DateTime first = DateTime.Now;

            Process[] processList = Process.GetProcessesByName(processName);

            if (processList.Length > 0)
            {
                foreach (Process proc in processList)
                {
                    if (proc.StartTime < first)
                    {
                        first = proc.StartTime;
                        break;
                    }
                }
            }

            return first;
        }

        /// <summary>
        /// Custom commands use the range 128–255. 128 is accepted and ignored, 164 starts the TCP
        /// host, and any other value only reaches the base call.
        /// </summary>
        protected override void OnCustomCommand(int command)
        {
            this.WriteEventLog("OnCustomCommand:");

            switch (command)
            {
                case 128:
                    break;

                case 164:
                    this.StartTcpHost();
                    break;
            }

            base.OnCustomCommand(command);
        }
    }
}
