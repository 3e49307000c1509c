/*
 * Receives info signals, keep-alive requests, client commands and firmware upgrade progress
 * through IClientInfoCallback, and hands each one to AddToThread with an empty string. Signal
 * payloads travel with their SignalTyp, while the other calls go as a single object; commands and
 * upgrade data are first packed into small private argument classes. The two Send overloads do the
 * reverse, choosing the matching IClientInfoCallback method for a target client from the payload's
 * runtime type. Guids queued through AddToUnregister are dropped from Callbacks and from the
 * server signal registration when Unregister runs, both under m_objLock.
 */
using System;
using System.Collections.Generic;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using System.Diagnostics;

namespace MInfraIS2Mgmt
{
	public sealed partial class ClientInfoCallbackHandler : IClientInfoCallback
	{
		// ===========================================================
		// Difinitions
		// ===========================================================
		private string m_ShortSessionID;
		/// <summary>
		/// Client callbacks keyed by Guid; Unregister removes entries from it while holding
		/// m_objLock.
		/// </summary>
		public Dictionary<Guid,IClientInfoCallback> Callbacks = 
			new Dictionary<Guid,IClientInfoCallback>();
		private object m_objLock = new object();
		/// <summary>
		/// Guids waiting for removal, filled by AddToUnregister and emptied by Unregister, both
		/// under m_objLock.
		/// </summary>
		private List<Guid> m_lUnregister = new List<Guid>();
		private object m_objLockUnregister = new object();

		// ===========================================================
		// Functions
		// ===========================================================

		public ClientInfoCallbackHandler(string shortSessionID)
		{
			// Passed to every server UnRegister call and prefixed to each WL debug line.
			m_ShortSessionID = shortSessionID;
		}

		private void WriteDebug(Exception iex, string msg)
		{
		}

		private void AddToUnregister(Guid guid)
		{
			// Takes the same lock as Unregister, so a guid cannot be appended while that method
			// enumerates the list, which would make its foreach throw.
			lock (m_objLock)
			{
				m_lUnregister.Add(guid);
			}
		}

		/// <summary>
		/// Each queued guid leaves both the local Callbacks map and the server-side signal
		/// registration of this session. Removing a guid already absent from Callbacks does
		/// not throw, but a duplicate entry still reaches UnRegister again.
		/// </summary>
		private void Unregister()
		{
			lock (m_objLock)
			{
				foreach (Guid guid in m_lUnregister)
				{
					Callbacks.Remove(guid);
					Managers.SrvManagSignals.UnRegister(guid, this, m_ShortSessionID);
				}
				// Cleared inside the lock after the loop, so each queued guid is handled by
				// exactly one Unregister pass; guids queued afterwards wait for the next call.
				m_lUnregister.Clear();
			}
		}

		/// <summary>
		/// Checks run in this order and the first match wins, so a payload whose type derives from
		/// more than one listed class goes to the earliest method. A payload matching none of the
		/// types, or null, is dropped with no call and no error. A ServiceState on this path is
		/// delivered as InfoServiceState, together with its signal type.
		/// </summary>
		private void Send(IClientInfoCallback icbClient, SignalTyp Typ, CMIOB_BaseOb cmiobXY)
		{
			if (cmiobXY is CMIOB_Adapter)
				{ icbClient.InfoCMIOB_Adapter(Typ, cmiobXY as CMIOB_Adapter); return; }
			if (cmiobXY is CMIOB_IPMac)
				{ icbClient.InfoCMIOB_IPMac(Typ, cmiobXY as CMIOB_IPMac); return; }
			if (cmiobXY is CMIOB_ComputerExtended)
				{ icbClient.InfoCMIOB_ComputerExtended(Typ, cmiobXY as CMIOB_ComputerExtended); return; }
			if (cmiobXY is CMIOB_Connection)
				{ icbClient.InfoCMIOB_Connection(Typ, cmiobXY as CMIOB_Connection); return; }
			if (cmiobXY is CMIOB_TR64Router)
				{ icbClient.InfoCMIOB_TR64Router(Typ, cmiobXY as CMIOB_TR64Router); return; }
			if (cmiobXY is CMIOB_RASEntry)
				{ icbClient.InfoCMIOB_RASEntry(Typ, cmiobXY as CMIOB_RASEntry); return; }
			if (cmiobXY is CMIOB_WLanBssid)
				{ icbClient.InfoCMIOB_WLanBssid(Typ, cmiobXY as CMIOB_WLanBssid); return; }
			if (cmiobXY is CMIOB_WLanProfile)
				{ icbClient.InfoCMIOB_WLanProfile(Typ, cmiobXY as CMIOB_WLanProfile); return; }
			if (cmiobXY is CMIOB_UPnPDevice)
				{ icbClient.InfoCMIOB_UPnPDevice(Typ, cmiobXY as CMIOB_UPnPDevice); return; }
			if (cmiobXY is CMIOB_MedienCenter)
				{ icbClient.InfoCMIOB_MedienCenter(Typ, cmiobXY as CMIOB_MedienCenter); return; }
			if (cmiobXY is ServiceState)
				{ icbClient.InfoServiceState(Typ, cmiobXY as ServiceState); return; }
		}

        /// <summary>
        /// On this untyped path a ServiceState becomes RequestAlive, not InfoServiceState. Any
        /// other object, including null, is ignored.
        /// </summary>
        private void Send(IClientInfoCallback icbClient, object data)
        {
			if (data is ServiceState)
			{
                icbClient.RequestAlive((ServiceState)data);
				return;
			}

			if (data is ClientCommandArgs)
			{
				ClientCommandArgs ccso = (data as ClientCommandArgs);
				icbClient.ClientCommand(ccso.ClientGuid,
					ccso.Command,ccso.Parameter1,ccso.Parameter2);
				return;
			}

			if (data is LeaUpgradeArgs)
			{
                LeaUpgradeArgs lsfuo = (data as LeaUpgradeArgs);
                icbClient.LEASpeedportFWUpgrade(lsfuo.Progress, lsfuo.ErrorCode, lsfuo.UpgradeResult, lsfuo.MacAddress);
                return;
            }

        }

		// ===========================================================
		// MIInfraIS
		// ===========================================================
		public void InfoCMIOB_Adapter(SignalTyp Typ,CMIOB_Adapter InfoCMIOB_Adapter)
		{
			// Each info callback forwards its payload with the signal type and an empty string.
			// The typed Send overload maps the payload type back to the method of the same name.
			AddToThread(Typ,InfoCMIOB_Adapter,"");
		}

		public void InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac InfoCMIOB_IPMac)
		{
			AddToThread(Typ,InfoCMIOB_IPMac,"");
		}

		public void InfoCMIOB_ComputerExtended(SignalTyp Typ,CMIOB_ComputerExtended CMIOB_ComputerExtended)
		{
			AddToThread(Typ,CMIOB_ComputerExtended,"");
		}

		public void InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection InfoCMIOB_Connection)
		{
			AddToThread(Typ,InfoCMIOB_Connection,"");
		}

		public void InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router InfoCMIOB_TR64Router)
		{
			AddToThread(Typ,InfoCMIOB_TR64Router,"");
		}

		public void InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry InfoCMIOB_RASEntry)
		{
			AddToThread(Typ,InfoCMIOB_RASEntry,"");
		}

		public void InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid InfoCMIOB_WLanBssid)
		{
			AddToThread(Typ,InfoCMIOB_WLanBssid,"");
		}

		public void InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile InfoCMIOB_WLanProfile)
		{
			AddToThread(Typ,InfoCMIOB_WLanProfile,"");
		}

		public void InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice InfoCMIOB_UPnPDevice)
		{
			AddToThread(Typ,InfoCMIOB_UPnPDevice,"");
		}

		public void InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter InfoCMIOB_MedienCenter)
		{
			AddToThread(Typ,InfoCMIOB_MedienCenter,"");
		}
							
		public void RequestAlive(ServiceState ServiceState)
		{
			// No SignalTyp is passed, so this state takes the object-only path, and Send delivers
			// it as RequestAlive.
			AddToThread(ServiceState,"");
		}

		public void InfoServiceState(SignalTyp Typ, ServiceState InfoServiceState)
		{
			AddToThread(Typ,InfoServiceState,"");
		}

		// ===========================================================
		// R_SrvManag
		// ===========================================================
		/// <summary>
		/// Send from R_SrvManag_Server to the client.
		/// </summary>
        public void ClientCommand(Guid guid, ClientCommand cmd, string Param1, string Param2)
		{
			// The four arguments are packed into one object so the command fits the single-object
			// AddToThread call; Send unpacks the same fields in the same order.
			ClientCommandArgs ccso = new ClientCommandArgs();
			ccso.ClientGuid = guid;
			ccso.Command = cmd;
			ccso.Parameter1 = Param1;
			ccso.Parameter2 = Param2;
			AddToThread(ccso,"");
		}

        public void LEASpeedportFWUpgrade(Welvetro.MSystemHlp.SELROLIA.Firmware.HomeplugUpgradeProgress progress, Welvetro.MSystemHlp.OS.SystemErrorCodes ec, Welvetro.MSystemHlp.SELROLIA.Firmware.LEAUpgradeResult res, Welvetro.MSystemHlp.Container.MACAddress mac)
        {
            // Packed the same way; Send passes the fields back to LEASpeedportFWUpgrade in the
            // original argument order.
            LeaUpgradeArgs lsfuo = new LeaUpgradeArgs();
            lsfuo.Progress = progress;
            lsfuo.ErrorCode = ec;
            lsfuo.UpgradeResult = res;
            lsfuo.MacAddress = mac;
            AddToThread(lsfuo, "");
        }

		// ===========================================================
		// Debug
		// ===========================================================
		[Conditional("EXTDEBUGOUT_CB")]
		private void WL(string text)
		{
			// Because of the Conditional attribute, calls to WL and the evaluation of their
			// arguments are removed unless EXTDEBUGOUT_CB is defined when the caller is compiled.
			Welvetro.MSystemHlp.OutputHelper.WriteLine(string.Format("CallbackHandler({0}):{1}",this.m_ShortSessionID, text));
		}

		/// <summary>
		/// Carries the ClientCommand arguments as one object between ClientCommand and the untyped
		/// Send overload.
		/// </summary>
		private sealed class ClientCommandArgs
		{
			public Guid ClientGuid;
			public ClientCommand Command;
			public string Parameter1;
			public string Parameter2;
		}

		/// <summary>
		/// Carries the firmware upgrade arguments as one object between LEASpeedportFWUpgrade and
		/// the untyped Send overload.
		/// </summary>
		private sealed class LeaUpgradeArgs
		{
			public Welvetro.MSystemHlp.SELROLIA.Firmware.HomeplugUpgradeProgress Progress;
			public Welvetro.MSystemHlp.OS.SystemErrorCodes ErrorCode;
			public Welvetro.MSystemHlp.SELROLIA.Firmware.LEAUpgradeResult UpgradeResult;
			public Welvetro.MSystemHlp.Container.MACAddress MacAddress;
		}
	}
}
