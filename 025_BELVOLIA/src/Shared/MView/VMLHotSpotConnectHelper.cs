/*
 * Decides, with questions to the user, whether the device may connect to the strongest nearby WLAN
 * hotspot, and reports the outcome as a result code plus the chosen hotspot. System queries such
 * as adapter, current connections, online state, stored credentials and nearest hotspot go through
 * IHSConnectSysInteraction, and dialogs go through IHSConnectUserInteraction, so either side can
 * be supplied by the caller. The standard factory wires in the real system side and
 * OutputHelper.WriteLine for debug output. The flow first checks the adapter and the hotspot, then
 * asks one of three questions depending on the connection state, and requires credentials last.
 */
using System;
using System.Collections.Generic;
using Welvetro.MSystemHlp;
using static Welvetro.MSystemHlp.OutputHelper;
using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using System.Windows;

namespace BELVOLIA.Shared.MView
{
	public class VMLHotSpotConnectHelper
	{
		/// <summary>
		/// Answer from a dialog; the connect flow treats anything other than Yes, including No and
		/// Cancel, as a cancel.
		/// </summary>
		public enum UserAnswer
		{
			Yes,
			No,
			Cancel
		}
		/// <summary>
		/// System queries the connect flow needs, kept apart from the user dialogs so tests or
		/// other callers can supply their own implementation.
		/// </summary>
		public interface IHSConnectSysInteraction
		{
			bool DoWeHaveAWlanAdapter();
			bool DoWeHaveAWlanConnection();

			List<CMIOB_Connection> GetCurrentWLANConnections();
			bool DisconnectWlans(List<CMIOB_Connection> con);
			bool AreWeOnline();
			CMIOB_Connection GetCurrentConnection();
			bool DoWeHaveCredentials();
			bool AreWeNearAHotSpot();
			CMIOB_WLanBssid GetNearestHotSpot();
		}

		/// <summary>
		/// Questions put to the user, each shown over the given owner window; which one is asked
		/// depends on whether a WLAN is connected, another connection is online, or neither.
		/// </summary>
		public interface IHSConnectUserInteraction
		{
			UserAnswer DisconnectExistingAndConnectToHS(Window parentWindow);
			UserAnswer AlreadyOnlineConnectToHSAnyway(CMIOB_Connection con, Window parentWindow);
			UserAnswer PossibilityToConnectExists(Window parentWindow);
		}

		/// <summary>
		/// Standard system side: connection state comes from the client info object and credentials
		/// come from the configuration, both taken from the app model.
		/// </summary>
		public class HSConnectSysInteraction : IHSConnectSysInteraction
		{
			MVShared.Model.ITAHMAppModelMain _lorravexModelMain;
			MCommon.MInfraISClientInfoMain _mInfrasISClientInfoMain;
			VMLConnectionHelper _connectionHelper;
			IConfiguration _configuration;
			/// <summary>
			/// Private, so it is built only through CreateStandardSystemInteraction; null arguments
			/// and failures fetching the client info or configuration go to
			/// ParameterTester.generateApplicationException.
			/// </summary>
			HSConnectSysInteraction(ITAHMAppModelMain modelMain, VMLConnectionHelper connectionHelper)
			{
				try
				{
					ParameterTester.TestObjectArgumentsOnNull(modelMain, connectionHelper);
					_lorravexModelMain = modelMain;
					_mInfrasISClientInfoMain = modelMain.GetMInfraISClientInfoMain();
					_configuration = modelMain.GetIConfiguration();
					_connectionHelper = connectionHelper;
				}
				catch (Exception ex)
				{
					ParameterTester.generateApplicationException(ex, true, ex.Message);
				}
			}
			/// <summary>
			/// Each system interaction object gets its own new VMLConnectionHelper.
			/// </summary>
			public static HSConnectSysInteraction CreateStandardSystemInteraction(ITAHMAppModelMain modelMain)
			{
				VMLConnectionHelper connectionHelper = new VMLConnectionHelper();
				return new HSConnectSysInteraction(modelMain, connectionHelper);
			}
			public bool DoWeHaveAWlanAdapter()
			{
				return _mInfrasISClientInfoMain.WlanAdapterExists();
			}
			/// <summary>
			/// A hotspot counts as near when GetStrongestHotSpot returns an object; the flow then
			/// calls GetNearestHotSpot again for the value it actually returns.
			/// </summary>
			public bool AreWeNearAHotSpot()
			{
				return (GetNearestHotSpot() != null);
			}
			public CMIOB_WLanBssid GetNearestHotSpot()
			{
				return _mInfrasISClientInfoMain.GetStrongestHotSpot();
			}
			public bool DoWeHaveAWlanConnection()
			{
				return (_mInfrasISClientInfoMain.GetCurrentlyConnectedWLAN().Count > 0);
			}
			/// <summary>
			/// Returns null rather than an empty list when nothing is connected; the flow calls it
			/// only after DoWeHaveAWlanConnection has reported at least one connection.
			/// </summary>
			public List<CMIOB_Connection> GetCurrentWLANConnections()
			{
				List<CMIOB_Connection> connections = _mInfrasISClientInfoMain.GetCurrentlyConnectedWLAN();
				if (connections.Count == 0)
				{
					return null;
				}
				return connections;
			}
			public CMIOB_Connection GetCurrentConnection()
			{
				return _mInfrasISClientInfoMain.GetDefaultInetConnection();
			}
			/// <summary>
			/// Picks the name used for disconnecting: the WLAN profile if it is non-empty, else the
			/// SSID, and otherwise it throws. An empty SSID is replaced, so a profile "" with an
			/// SSID "" gives HiddenSsidSubst.
			/// </summary>
			string GetProfileName(CMIOB_Connection con)
			{
				string profileName = null;
				if (!string.IsNullOrEmpty(con.WLANProfile))
				{
					profileName = con.WLANProfile;
				}
				else if (con.WLANSSID != null)
				{
					profileName = con.WLANSSID;
				}
				else
				{
					throw new ApplicationException(WizAccessErrorTexts.GetTranslation(TransIDWizAccess.TransIDWizAccess_WrongConnection2));
				}
				if (profileName.Length == 0)
				{
					profileName = MCommon.Helper.WlanHelper.HiddenSsidSubst;
				}
				return profileName;
			}
			/// <summary>
			/// Stops at the first connection that fails to disconnect and returns false, and
			/// connections handled before it stay disconnected; an empty list returns true.
			/// </summary>
			public bool DisconnectWlans(List<CMIOB_Connection> connections)
			{
				foreach (CMIOB_Connection con in connections)
				{
					if (!_connectionHelper.DisconnectWLan(con.AdapterGUID, GetProfileName(con), true))
					{
						return false;
					}
				}
				return true;
			}
			/// <summary>
			/// IsINetAvailable may report an unknown state as null, and that counts as offline.
			/// </summary>
			public bool AreWeOnline()
			{
				bool? online;
				online = _lorravexModelMain.IsINetAvailable();
				return (online.HasValue && online.Value);
			}
			/// <summary>
			/// Credentials count as present only when both the e-mail password and the e-mail user
			/// name are non-empty.
			/// </summary>
			public bool DoWeHaveCredentials()
			{
				if (!string.IsNullOrEmpty(_configuration.EMailKennwort))
				{
					return !string.IsNullOrEmpty(_configuration.EMailUser);
				}
				return false;
			}
		}
		public enum ResultCode
		{
			Success,
			Error_NoWlanAdapter,
			Error_Undef,
			Error_CouldNotDisconnectWLANs,
			Error_Canceled,
			Error_NoHotSpotFound,
			Error_NoCredentials
		}
		/// <summary>
		/// A success result carries the nearest hotspot, while error results leave NearestHotSpot
		/// null; instances come only from the two static factories.
		/// </summary>
		public class HotspotConnectResult
		{
			public ResultCode ErrorCode { get; private set; }
			public bool Succeeded()
			{
				return (ErrorCode == ResultCode.Success);
			}
			public CMIOB_WLanBssid NearestHotSpot { get; private set; }
			HotspotConnectResult(ResultCode res)
			{
				this.ErrorCode = res;
			}
			/// <summary>
			/// A success result needs a hotspot; a null one is passed to ParameterTester.
			/// </summary>
			HotspotConnectResult(CMIOB_WLanBssid nearest)
			{
				ParameterTester.TestObjectArgumentsOnNull(nearest);
				this.ErrorCode = ResultCode.Success;
				this.NearestHotSpot = nearest;
			}
			public static HotspotConnectResult CreateResult(ResultCode res)
			{
				return new HotspotConnectResult(res);
			}
			public static HotspotConnectResult CreateSuccessResult(CMIOB_WLanBssid nearest)
			{
				return new HotspotConnectResult(nearest);
			}
		}
		IHSConnectSysInteraction _sysInteraction;
		IHSConnectUserInteraction _userInteraction;
		DebugOut _debugOut;
		/// <summary>
		/// Private; the static factories are the way in, and all three collaborators are checked
		/// for null.
		/// </summary>
		VMLHotSpotConnectHelper(IHSConnectSysInteraction sysInteraction, IHSConnectUserInteraction userInteraction, DebugOut debugOut)
		{
			ParameterTester.TestObjectArgumentsOnNull(new object[] { sysInteraction, userInteraction, debugOut });
			_sysInteraction = sysInteraction;
			_userInteraction = userInteraction;
			_debugOut = debugOut;
		}
		public static VMLHotSpotConnectHelper CreateHotSpotConnectObject(IHSConnectSysInteraction sysInteraction, IHSConnectUserInteraction userInteraction, DebugOut debugOut)
		{
			return new VMLHotSpotConnectHelper(sysInteraction, userInteraction, debugOut);
		}

		/// <summary>
		/// Standard wiring: the real system interaction built from the app model, the caller's
		/// dialogs, and OutputHelper.WriteLine as debug output.
		/// </summary>
		public static VMLHotSpotConnectHelper CreateStandardHotSpotConnectObject(ITAHMAppModelMain lorravexModelMain, IHSConnectUserInteraction question)
		{
			ParameterTester.TestObjectArgumentsOnNull(lorravexModelMain, question);
			HSConnectSysInteraction sysInteraction = HSConnectSysInteraction.CreateStandardSystemInteraction(lorravexModelMain);
			return CreateHotSpotConnectObject(sysInteraction, question, OutputHelper.WriteLine);
		}

		/// <summary>
		/// The order matters: adapter and hotspot are checked before any question, so the user is
		/// not asked when no hotspot can be used. Any exception goes to
		/// generateApplicationException, and if that returns, the result is null.
		/// </summary>
		public HotspotConnectResult GetNearestHotspotConnectionWithUserInteraction(Window owner)
		{
			try
			{
				if (!_sysInteraction.DoWeHaveAWlanAdapter())
				{
					return HotspotConnectResult.CreateResult(ResultCode.Error_NoWlanAdapter);
				}
				if (!_sysInteraction.AreWeNearAHotSpot())
				{
					return HotspotConnectResult.CreateResult(ResultCode.Error_NoHotSpotFound);
				}
				// Fetched again rather than reused from AreWeNearAHotSpot; this is the value
				// placed in a success result.
				CMIOB_WLanBssid nearestHotSpot = _sysInteraction.GetNearestHotSpot();

				// An existing WLAN has to be dropped first: the user must confirm, and then every
				// current WLAN connection is disconnected.
				if (_sysInteraction.DoWeHaveAWlanConnection())
				{

					// User decides
					if (_userInteraction.DisconnectExistingAndConnectToHS(owner) != UserAnswer.Yes)
					{
						return HotspotConnectResult.CreateResult(ResultCode.Error_Canceled);
					}
					if (!_sysInteraction.DisconnectWlans(_sysInteraction.GetCurrentWLANConnections()))
					{
						return HotspotConnectResult.CreateResult(ResultCode.Error_CouldNotDisconnectWLANs);
					}
				}
				else if (_sysInteraction.AreWeOnline())
				{
					// Online over a connection that is not WLAN: the user is shown that connection
					// and asked whether to switch anyway.
					if (_userInteraction.AlreadyOnlineConnectToHSAnyway(_sysInteraction.GetCurrentConnection(), owner) != UserAnswer.Yes)
					{
						return HotspotConnectResult.CreateResult(ResultCode.Error_Canceled);
					}
				}
				else
				{
					// User decides if suggested WLAN is to be connected
					if (_userInteraction.PossibilityToConnectExists(owner) != UserAnswer.Yes)
					{
						return HotspotConnectResult.CreateResult(ResultCode.Error_Canceled);
					}
				}
				// Checked only after the user agreed, so a user without stored e-mail credentials
				// can confirm and still get Error_NoCredentials.
				if (!_sysInteraction.DoWeHaveCredentials())
				{
					return HotspotConnectResult.CreateResult(ResultCode.Error_NoCredentials);
				}
				return HotspotConnectResult.CreateSuccessResult(nearestHotSpot);
			}
			catch (Exception ex)
			{
				ParameterTester.generateApplicationException(ex, true, "");
				return null;
			}
		}
	}
}
