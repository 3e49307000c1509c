/*
 * Watches IP/MAC change events from the client info callback and turns each change into network
 * notifications for a newly detected device, printer share or file share. A notification is raised
 * only when the detection bit is set in the change flags and the item had been undetected for at
 * least 28 days. Both dependencies are required at construction. Dispose unhooks the event handler
 * and drops them.
 */
using System;

using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using MCommon;
using MCommon.Helper;

using NotificationSystem;

using MVShared.Model;
using BELVOLIA.Shared.Model;


using DlgManagerNS;



namespace BELVOLIA.Shared.Model
{
	public class NetworkNotificationCreator : IDisposable
	{
		private MInfraISClientInfoCBImpl m_clientInfoCallback;
		private INSManager4AppX m_notifSystemManager;

		public NetworkNotificationCreator(
			MInfraISClientInfoCBImpl clientInfoCallback,
			INSManager4AppX notifSystemManager)
		{
			if (null == clientInfoCallback ||
				null == notifSystemManager)
			{
				// Null dependencies are rejected by throwing a NullReferenceException with a fixed
				// code string, instead of failing later inside an event handler.
				throw new NullReferenceException("KT26460");
			}
			this.m_clientInfoCallback = clientInfoCallback;
			this.m_notifSystemManager = notifSystemManager;

			// This subscription keeps the instance reachable from the callback until Dispose(true)
			// removes it.
			this.m_clientInfoCallback.InfoCMIOB_IPMac_Changed +=
				new EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>>(m_clientInfoCallback_InfoCMIOB_IPMac_Changed);
		}

		#region Static Data

		/// <summary>
		/// Applies to devices and shares alike. An item lost at day 0 and seen again at day 30
		/// gives a gap of 30 days, which is at least 28, so it is notified. Seen again at day 10,
		/// it is not.
		/// </summary>
		static TimeSpan m_signalRedetectedDeviceThreshold = new TimeSpan(28, 0, 0, 0);	// 4 weeks

		/// <summary>
		/// The device flag is tested against the node's Changes value, and the share flag against
		/// each share's Changes value.
		/// </summary>
		const UInt32 m_deviceDetectionFlag = 0x40000000;
		const UInt32 m_shareDetectionFlag = 0x00000100;

		#endregion

		#region Destructor/Disposing
		~NetworkNotificationCreator()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.m_disposed)
			{
				return;
			}

			// On the finalizer path only the disposed flag is set. The event is unhooked only on
			// an explicit Dispose. Removing a newly created delegate works because delegates
			// compare equal by target and method.
			if (disposing)
			{
				// We clean up something, if we are disposing and not closing.
				this.m_clientInfoCallback.InfoCMIOB_IPMac_Changed -= new EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>>(m_clientInfoCallback_InfoCMIOB_IPMac_Changed);
				this.m_clientInfoCallback = null;
				this.m_notifSystemManager = null;
			}

			this.m_disposed = true;
		}
		private Boolean m_disposed = false;
		#endregion

		#region m_clientInfoCallback Events

		private void m_clientInfoCallback_InfoCMIOB_IPMac_Changed(object sender, MISCBCustomEventArgs<CMIOB_IPMac> e)
		{
			// Events without data are ignored.
			if (null != e &&
				null != e.Data)
			{
				CreateNetworkNotifications(e.Data);
			}
		}

		#endregion

		#region Create network Notification
		private void CreateNetworkNotifications(CMIOB_IPMac cMIOB_IPMac)
		{
			//// Devices
			CreateDeviceNotifications(cMIOB_IPMac);

			//// Printers
			CreatePrinterNotifications(cMIOB_IPMac);

			//// NBShareList
			CreateShareNotifications(cMIOB_IPMac);
		}

		private void CreateDeviceNotifications(CMIOB_IPMac cMIOB_IPMac)
		{
			// Nodes of type hasTransferRate never create device notifications, and at least one
			// adapter reference must be detected.
			if (cMIOB_IPMac.isSignaled &&
				IPMacType.hasTransferRate != cMIOB_IPMac.NodeTyp &&
				IPMacHelper.IsMinOneAdapterRefDetected(cMIOB_IPMac.Adapter_RefList))
			{
				// Is it a new-detection
				if (m_deviceDetectionFlag == ((UInt32)cMIOB_IPMac.Changes & m_deviceDetectionFlag))
				{
					// Check that it isn't a signal-state before
					if ((cMIOB_IPMac.LastChangeToDetected - cMIOB_IPMac.LastActiveChangeToNotDetected) >= m_signalRedetectedDeviceThreshold)
					{
						//// Create notifications
						m_notifSystemManager.AddNetworkNotification(NotificationCreator.CreateNetworkNotification(
							NetworkNotificationType.Device,
							cMIOB_IPMac.ID,
							null));
					}
				}
			}
		}
		private void CreatePrinterNotifications(CMIOB_IPMac cMIOB_IPMac)
		{
			if (cMIOB_IPMac.isSignaled &&
				IPMacHelper.IsMinOneAdapterRefDetected(cMIOB_IPMac.Adapter_RefList) &&
				null != cMIOB_IPMac.NBPrinter)
			{
				// Each printer share is checked on its own, so one node can raise several printer
				// notifications, each carrying the share name.
				if (null != cMIOB_IPMac.NBPrinter.SharesEx)
				{
					foreach (NBShare share in cMIOB_IPMac.NBPrinter.SharesEx)
					{
						if (null != share &&
							share.IsSeen &&
							// Is it a new-detection
							(m_shareDetectionFlag == ((UInt32)share.Changes & m_shareDetectionFlag)) &&
							// Is it signal-state before too
							(share.LastChangeToDetected - share.LastActiveChangeToNotDetected) >= m_signalRedetectedDeviceThreshold)
						{
							// Create notification
							m_notifSystemManager.AddNetworkNotification(NotificationCreator.CreateNetworkNotification(
								NetworkNotificationType.Printer,
								cMIOB_IPMac.ID,
								share.Name));
						}
					}
				}
			}
		}
		private void CreateShareNotifications(CMIOB_IPMac cMIOB_IPMac)
		{
			if (cMIOB_IPMac.isSignaled &&
				IPMacHelper.IsMinOneAdapterRefDetected(cMIOB_IPMac.Adapter_RefList) &&
				null != cMIOB_IPMac.NBShareList &&
				null != cMIOB_IPMac.NBShareList.SharesEx)
			{
				foreach (NBShare share in cMIOB_IPMac.NBShareList.SharesEx)
				{
					// Hidden printer shares, as judged by LocalShareHelper, are skipped, so they
					// are not reported again as plain shares.
					if (null != share &&
						false == MCommon.LocalShare.LocalShareHelper.IsHiddenPrinterShare(share.Name) &&
						share.IsSeen &&
						// Is it a new-detection
						(m_shareDetectionFlag == ((UInt32)share.Changes & m_shareDetectionFlag)) &&
						// Is it signal-state before too
						(share.LastChangeToDetected - share.LastActiveChangeToNotDetected) >= m_signalRedetectedDeviceThreshold)
					{
						// Create notification
						m_notifSystemManager.AddNetworkNotification(NotificationCreator.CreateNetworkNotification(
							NetworkNotificationType.Share,
							cMIOB_IPMac.ID,
							share.Name));
					}
				}
			}
		}

		#endregion
	}
}
