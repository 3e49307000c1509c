/*
 * Wraps a RtrManagment worker in a bool-returning request API for detecting routers and for
 * reading or changing WLAN, VoIP, telephone-number, device, channel and traffic data, and offers
 * fourteen events for subscribers. The constructor only turns tracing on or off and builds a table
 * of model names and router types. Init must run next, because it creates the worker and the break
 * event that every other method uses. Each request method logs the request, checks a block guard
 * on the worker, brackets the worker call with doBlock and unBlock, and returns the worker's bool.
 * When the call is refused it returns false. Events are fired from outside through public Signal
 * methods that forward to protected raise_ methods, and Break signals the shared event and
 * forwards the stop to the worker.
 */
using System;
using System.Threading;
using RouterConfigs;
namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Sealed, so its protected members behave as private. The public Signal methods are the only
	/// way for code outside the class to fire its events.
	/// </summary>
	public sealed class TRtrAgent : IDisposable
	{
		/// <summary>
		/// Public and writable, so callers read it directly and could replace it. The constructor
		/// fills it, and several names map to the same router type; for example, indexes 1 and 2
		/// both give TR64_W502_VTA and indexes 7 and 8 both give TR64_W700_V. A lookup from type
		/// back to name is therefore not one-to-one.
		/// </summary>
		public TR64ModelNameListEntry[] m_TR64ModelNameList;
		/// <summary>
		/// Stays null until the first Init. Every request method and Break dereference it without a
		/// check, so calling any of them before Init throws.
		/// </summary>
		private RtrManagment m_Worker;
		/// <summary>
		/// False after construction and set true by the first Init. That makes later Init calls
		/// skip creating a second worker and a second break event.
		/// </summary>
		private bool m_Initialized;
		/// <summary>
		/// Created non-signalled by Init and handed to the worker through Set_BreakEvent, so the
		/// agent and the worker share this one instance. Break signals it.
		/// </summary>
		private ManualResetEvent m_BreakEvent;
		/// <summary>
		/// Cleared in Init and set in Break.
		/// </summary>
		private bool m_BreakRequested;

		/// <summary>
		/// Ouput.TraceOn is set through the type name, not an instance, so this setting applies to
		/// every user of Ouput and not just to this agent. The worker is not created here.
		/// </summary>
		public TRtrAgent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool traceOn)
		{
			Ouput.TraceOn = traceOn;
			this.m_Initialized = false;
			// The array length must equal the highest index plus one (32 + 1 = 33). Adding a model
			// means growing this size as well as adding an assignment.
			TR64ModelNameListEntry[] modelList = new TR64ModelNameListEntry[33];
			modelList[0] = new TR64ModelNameListEntry(ResourceStrings.ak(6850), MTOCFG_ROUTERTYP.TR64_W701_V);
			modelList[1] = new TR64ModelNameListEntry(ResourceStrings.ak(6883), MTOCFG_ROUTERTYP.TR64_W502_VTA);
			modelList[2] = new TR64ModelNameListEntry(ResourceStrings.ak(6902), MTOCFG_ROUTERTYP.TR64_W502_VTA);
			modelList[3] = new TR64ModelNameListEntry(ResourceStrings.ak(6947), MTOCFG_ROUTERTYP.TR64_W502_VTB);
			modelList[4] = new TR64ModelNameListEntry(ResourceStrings.ak(6958), MTOCFG_ROUTERTYP.TR64_W502_VTC);
			modelList[5] = new TR64ModelNameListEntry(ResourceStrings.ak(7003), MTOCFG_ROUTERTYP.TR64_W502_VTC);
			modelList[6] = new TR64ModelNameListEntry(ResourceStrings.ak(7048), MTOCFG_ROUTERTYP.TR64_W720_V);
			modelList[7] = new TR64ModelNameListEntry(ResourceStrings.ak(7067), MTOCFG_ROUTERTYP.TR64_W700_V);
			modelList[8] = new TR64ModelNameListEntry(ResourceStrings.ak(7086), MTOCFG_ROUTERTYP.TR64_W700_V);
			modelList[9] = new TR64ModelNameListEntry(ResourceStrings.ak(7117), MTOCFG_ROUTERTYP.TR64_W502_VTB);
			modelList[10] = new TR64ModelNameListEntry(ResourceStrings.ak(7164), MTOCFG_ROUTERTYP.TR64_W900_V);
			modelList[11] = new TR64ModelNameListEntry(ResourceStrings.ak(7197), MTOCFG_ROUTERTYP.TR64_AVM_7170);
			modelList[12] = new TR64ModelNameListEntry(ResourceStrings.ak(7244), MTOCFG_ROUTERTYP.TR64_W920_V);
			modelList[13] = new TR64ModelNameListEntry(ResourceStrings.ak(7277), MTOCFG_ROUTERTYP.TR64_W721_V);
			modelList[14] = new TR64ModelNameListEntry(ResourceStrings.ak(7310), MTOCFG_ROUTERTYP.TR64_W722_V);
			modelList[15] = new TR64ModelNameListEntry(ResourceStrings.ak(7343), MTOCFG_ROUTERTYP.TR64_W503_VTA);
			modelList[16] = new TR64ModelNameListEntry(ResourceStrings.ak(7376), MTOCFG_ROUTERTYP.TR64_W503_VTB);
			modelList[17] = new TR64ModelNameListEntry(ResourceStrings.ak(7421), MTOCFG_ROUTERTYP.TR64_W303_VTA);
			modelList[18] = new TR64ModelNameListEntry(ResourceStrings.ak(7466), MTOCFG_ROUTERTYP.TR64_W303_VTB);
			modelList[19] = new TR64ModelNameListEntry(ResourceStrings.ak(7511), MTOCFG_ROUTERTYP.TR64_W720_V);
			modelList[20] = new TR64ModelNameListEntry(ResourceStrings.ak(7542), MTOCFG_ROUTERTYP.TR64_W700_V);
			modelList[21] = new TR64ModelNameListEntry(ResourceStrings.ak(7575), MTOCFG_ROUTERTYP.TR64_W720_V);
			modelList[22] = new TR64ModelNameListEntry(ResourceStrings.ak(7608), MTOCFG_ROUTERTYP.TR64_W503_VTB);
			modelList[23] = new TR64ModelNameListEntry(ResourceStrings.ak(7625), MTOCFG_ROUTERTYP.TR64_W503_VTC);
			modelList[24] = new TR64ModelNameListEntry(ResourceStrings.ak(7670), MTOCFG_ROUTERTYP.TR64_W722_VTA);
			modelList[25] = new TR64ModelNameListEntry(ResourceStrings.ak(7715), MTOCFG_ROUTERTYP.TR64_W722_VTB);
			modelList[26] = new TR64ModelNameListEntry(ResourceStrings.ak(7746), MTOCFG_ROUTERTYP.TR64_W504_VTA);
			modelList[27] = new TR64ModelNameListEntry(ResourceStrings.ak(7791), MTOCFG_ROUTERTYP.TR64_W504_VTB);
			modelList[28] = new TR64ModelNameListEntry(ResourceStrings.ak(7824), MTOCFG_ROUTERTYP.TR64_W723_VTA);
			modelList[29] = new TR64ModelNameListEntry(ResourceStrings.ak(7841), MTOCFG_ROUTERTYP.TR64_W723_VTA);
			modelList[30] = new TR64ModelNameListEntry(ResourceStrings.ak(7886), MTOCFG_ROUTERTYP.TR64_W723_VTB);
			modelList[31] = new TR64ModelNameListEntry(ResourceStrings.ak(7931), MTOCFG_ROUTERTYP.TR64_W921_V);
			// The only entry whose type is MTOCFG_ROUTERTYP.UNKNOWN.
			modelList[32] = new TR64ModelNameListEntry("", MTOCFG_ROUTERTYP.UNKNOWN);
			this.m_TR64ModelNameList = modelList;
		}
		/// <summary>
		/// Declares one event per kind of worker result. Each declaration is followed by a
		/// protected raise_ method that fires it.
		/// </summary>
		public event TRtrAgent.TRtrAgentDetectionEventHandler m_TRtrAgentDetectionEventHandler;
		/// <summary>
		/// Copies the delegate into a local before the null check, so an unsubscribe on another
		/// thread between the check and the call cannot cause a null invocation. With no
		/// subscribers the notification is dropped.
		/// </summary>
		protected void raise_m_TRtrAgentDetectionEventHandler(object value0, TRtrAgentDetectionEventArgs value1)
		{
			TRtrAgent.TRtrAgentDetectionEventHandler handler = this.m_TRtrAgentDetectionEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// Same copy-then-invoke pattern as the detection raise method, for check-state results.
		/// </summary>
		public event TRtrAgent.TRtrAgentCheckStateEventHandler m_TRtrAgentCheckStateEventHandler;
		protected void raise_m_TRtrAgentCheckStateEventHandler(object value0, TRtrAgentCheckStateEventArgs value1)
		{
			TRtrAgent.TRtrAgentCheckStateEventHandler handler = this.m_TRtrAgentCheckStateEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// The event and raise names carry an extra RtrAgent. The matching Signal method has a
		/// shorter name, SignalTRtrAgentWLANGetInfoEventHandler.
		/// </summary>
		public event TRtrAgent.TRtrAgentRtrAgentWLANGetInfoEventHandler m_TRtrAgentRtrAgentWLANGetInfoEventHandler;
		protected void raise_m_TRtrAgentRtrAgentWLANGetInfoEventHandler(object value0, TRtrAgentWLANGetInfoEventArgs value1)
		{
			TRtrAgent.TRtrAgentRtrAgentWLANGetInfoEventHandler handler = this.m_TRtrAgentRtrAgentWLANGetInfoEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgentSetWLANConfigEventHandler m_TRtrAgentSetWLANConfigEventHandler;
		protected void raise_m_TRtrAgentSetWLANConfigEventHandler(object value0, TRtrAgentSetWLANConfigEventArgs value1)
		{
			TRtrAgent.TRtrAgentSetWLANConfigEventHandler handler = this.m_TRtrAgentSetWLANConfigEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// Uses TRtrAgentDoXXXEventArgs, the argument type it shares with the router-password,
		/// force-termination and request-connection events.
		/// </summary>
		public event TRtrAgent.TRtrAgentSetWLANChannelEventHandler m_TRtrAgentSetWLANChannelEventHandler;
		protected void raise_m_TRtrAgentSetWLANChannelEventHandler(object value0, TRtrAgentDoXXXEventArgs value1)
		{
			TRtrAgent.TRtrAgentSetWLANChannelEventHandler handler = this.m_TRtrAgentSetWLANChannelEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgentGetWLANConfigEventHandler m_TRtrAgentGetWLANConfigEventHandler;
		protected void raise_m_TRtrAgentGetWLANConfigEventHandler(object value0, TRtrAgentGetWLANConfigEventArgs value1)
		{
			TRtrAgent.TRtrAgentGetWLANConfigEventHandler handler = this.m_TRtrAgentGetWLANConfigEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// The VoIP data event has its own argument type, TRtrAgenTVoIPWANGetDataEventArgs, unlike
		/// the four events that share DoXXX arguments.
		/// </summary>
		public event TRtrAgent.TRtrAgenTVoIPWANGetDataEventHandler m_TRtrAgenTVoIPWANGetDataEventHandler;
		protected void raise_m_TRtrAgenTVoIPWANGetDataEventHandler(object value0, TRtrAgenTVoIPWANGetDataEventArgs value1)
		{
			TRtrAgent.TRtrAgenTVoIPWANGetDataEventHandler handler = this.m_TRtrAgenTVoIPWANGetDataEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgenTGetExistingTelefonNumbersEventHandler m_TRtrAgenTGetExistingTelefonNumbersEventHandler;
		protected void raise_m_TRtrAgenTGetExistingTelefonNumbersEventHandler(object value0, TRtrAgenTExistingTelefonNumbersEventArgs value1)
		{
			TRtrAgent.TRtrAgenTGetExistingTelefonNumbersEventHandler handler = this.m_TRtrAgenTGetExistingTelefonNumbersEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler;
		protected void raise_m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler(object value0, TRtrAgentDeviceInfoGetInfoEventArgs value1)
		{
			TRtrAgent.TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler handler = this.m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// One of four events that take TRtrAgentDoXXXEventArgs. Subscribers that need to know
		/// which operation finished must tell them apart by the event they subscribed to.
		/// </summary>
		public event TRtrAgent.TRtrAgentDoCheckRouterPWDEventHandler m_TRtrAgentDoCheckRouterPWDEventHandler;
		protected void raise_m_TRtrAgentDoCheckRouterPWDEventHandler(object value0, TRtrAgentDoXXXEventArgs value1)
		{
			TRtrAgent.TRtrAgentDoCheckRouterPWDEventHandler handler = this.m_TRtrAgentDoCheckRouterPWDEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgentDoForceTerminationEventHandler m_TRtrAgentDoForceTerminationEventHandler;
		protected void raise_m_TRtrAgentDoForceTerminationEventHandler(object value0, TRtrAgentDoXXXEventArgs value1)
		{
			TRtrAgent.TRtrAgentDoForceTerminationEventHandler handler = this.m_TRtrAgentDoForceTerminationEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public event TRtrAgent.TRtrAgentDoRequestConnectionEventHandler m_TRtrAgentDoRequestConnectionEventHandler;
		protected void raise_m_TRtrAgentDoRequestConnectionEventHandler(object value0, TRtrAgentDoXXXEventArgs value1)
		{
			TRtrAgent.TRtrAgentDoRequestConnectionEventHandler handler = this.m_TRtrAgentDoRequestConnectionEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// Channel-info results have their own argument type, separate from the DoXXX type used by
		/// the set-channel event.
		/// </summary>
		public event TRtrAgent.TRtrAgentWLANGetChannelInfoEventHandler m_TRtrAgentWLANGetChannelInfoEventHandler;
		protected void raise_m_TRtrAgentWLANGetChannelInfoEventHandler(object value0, TRtrAgentWLANGetChannelInfoEventArgs value1)
		{
			TRtrAgent.TRtrAgentWLANGetChannelInfoEventHandler handler = this.m_TRtrAgentWLANGetChannelInfoEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// As with the WLAN info event, the event name has an extra RtrAgent segment that the
		/// Signal method omits.
		/// </summary>
		public event TRtrAgent.TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler;
		protected void raise_m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler(object value0, TRtrAgentWANCommonGetTotalBytesEventArgs value1)
		{
			TRtrAgent.TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler handler = this.m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		/// <summary>
		/// Each Signal method passes sender and e through unchanged; it does not replace sender
		/// with this agent. Every one of the fourteen events has exactly one Signal method.
		/// </summary>
		public void SignalTRtrAgentDetectionEventHandler(object sender, TRtrAgentDetectionEventArgs e)
		{
			this.raise_m_TRtrAgentDetectionEventHandler(sender, e);
		}
		public void SignalTRtrAgentCheckStateEventHandler(object sender, TRtrAgentCheckStateEventArgs e)
		{
			this.raise_m_TRtrAgentCheckStateEventHandler(sender, e);
		}
		/// <summary>
		/// Forwards to raise_m_TRtrAgentRtrAgentWLANGetInfoEventHandler, so the public and
		/// protected names differ.
		/// </summary>
		public void SignalTRtrAgentWLANGetInfoEventHandler(object sender, TRtrAgentWLANGetInfoEventArgs e)
		{
			this.raise_m_TRtrAgentRtrAgentWLANGetInfoEventHandler(sender, e);
		}
		public void SignalTRtrAgentSetWLANConfigEventHandler(object sender, TRtrAgentSetWLANConfigEventArgs e)
		{
			this.raise_m_TRtrAgentSetWLANConfigEventHandler(sender, e);
		}
		public void SignalTRtrAgentGetWLANConfigEventHandler(object sender, TRtrAgentGetWLANConfigEventArgs e)
		{
			this.raise_m_TRtrAgentGetWLANConfigEventHandler(sender, e);
		}
		public void SignalTRtrAgenTVoIPWANGetDataEventHandler(object sender, TRtrAgenTVoIPWANGetDataEventArgs e)
		{
			this.raise_m_TRtrAgenTVoIPWANGetDataEventHandler(sender, e);
		}
		public void SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(object sender, TRtrAgenTExistingTelefonNumbersEventArgs e)
		{
			this.raise_m_TRtrAgenTGetExistingTelefonNumbersEventHandler(sender, e);
		}
		/// <summary>
		/// Forwards to the DeviceInfo raise method that carries the extra RtrAgent segment in its
		/// name.
		/// </summary>
		public void SignalTRtrAgentDeviceInfoGetInfoEventHandler(object sender, TRtrAgentDeviceInfoGetInfoEventArgs e)
		{
			this.raise_m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler(sender, e);
		}
		public void SignalTRtrAgentDoCheckRouterPWDEventHandler(object sender, TRtrAgentDoXXXEventArgs e)
		{
			this.raise_m_TRtrAgentDoCheckRouterPWDEventHandler(sender, e);
		}
		public void SignalTRtrAgentDoForceTerminationEventHandler(object sender, TRtrAgentDoXXXEventArgs e)
		{
			this.raise_m_TRtrAgentDoForceTerminationEventHandler(sender, e);
		}
		public void SignalTRtrAgentDoRequestConnectionEventHandler(object sender, TRtrAgentDoXXXEventArgs e)
		{
			this.raise_m_TRtrAgentDoRequestConnectionEventHandler(sender, e);
		}
		/// <summary>
		/// Listed after the request-connection Signal method, but it fires the set-channel event
		/// declared earlier in the class.
		/// </summary>
		public void SignalTRtrAgentSetWLANChannelEventHandler(object sender, TRtrAgentDoXXXEventArgs e)
		{
			this.raise_m_TRtrAgentSetWLANChannelEventHandler(sender, e);
		}
		public void SignalTRtrAgentWLANGetChannelInfoEventHandler(object sender, TRtrAgentWLANGetChannelInfoEventArgs e)
		{
			this.raise_m_TRtrAgentWLANGetChannelInfoEventHandler(sender, e);
		}
		/// <summary>
		/// Forwards to the WANCommon raise method whose name carries the extra RtrAgent segment.
		/// </summary>
		public void SignalTRtrAgentWANCommonGetTotalBytesEventHandler(object sender, TRtrAgentWANCommonGetTotalBytesEventArgs e)
		{
			this.raise_m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler(sender, e);
		}
		/// <summary>
		/// U1 marshals the bool as a single byte when it crosses an interop boundary. The same
		/// attribute appears on every bool parameter and return in this class.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool StartDetect(string strGatewayIP, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bOnlyTR064Detect, int Refer, int duration)
		{
			// This uses the agent-wide guard (isBlocked, then doBlock and unBlock around the call) rather than the
			// per-MAC guard used by the WLAN and telephony calls. When isBlocked reports true, nothing is
			// sent, a message is logged and false is returned.
			bool result = false;
			// num is only a copy used to turn duration into text for the log. The worker receives
			// the original duration.
			int num = duration;
			// Logging happens before the guard check, so refused requests still appear in the
			// trace, with Refer and the gateway.
			Ouput.WriteLine(string.Format(ResourceStrings.ak(4158), Refer, strGatewayIP, num.ToString()));
			if (this.m_Worker.isBlocked())
			{
				object[] noArgs = new object[0];
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4241), noArgs));
			}
			else
			{
				// doBlock and unBlock bracket the worker call in this order. Any early return or new
				// exception path between them would leave unBlock unrun.
				this.m_Worker.doBlock();
				result = this.m_Worker.Detect(strGatewayIP, bOnlyTR064Detect, Refer, duration);
				this.m_Worker.unBlock();
			}
			return result;
		}
		/// <summary>
		/// Same agent-wide guard and bracketing as StartDetect, but it also passes the adapter's
		/// device ID through to DetectEx.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool StartDetectEx(string strGatewayIP, string strDeviceIDAdapter, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bOnlyTR064Detect, int Refer, int duration)
		{
			bool result = false;
			// Four items, in the order the format string's placeholders take them: Refer, gateway,
			// adapter ID and duration as text.
			object[] logArgs = new object[4];
			logArgs[0] = Refer;
			logArgs[1] = strGatewayIP;
			logArgs[2] = strDeviceIDAdapter;
			int num = duration;
			logArgs[3] = num.ToString();
			Ouput.WriteLine(string.Format(ResourceStrings.ak(4312), logArgs));
			if (this.m_Worker.isBlocked())
			{
				object[] noArgs = new object[0];
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4421), noArgs));
			}
			else
			{
				this.m_Worker.doBlock();
				// When the guard refuses, this line is skipped and false comes back. The caller
				// cannot tell a refusal from a failed detection.
				result = this.m_Worker.DetectEx(strGatewayIP, strDeviceIDAdapter, bOnlyTR064Detect, Refer, duration);
				this.m_Worker.unBlock();
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool StartRtrState(MacAddress mac, int Refer)
		{
			// This is the per-MAC guard. When isBlocked(mac) is true the request is skipped, a message is
			// logged and false is returned. Otherwise doBlock(mac) and unBlock(mac) bracket the call for
			// that MAC, so calls for different MAC addresses do not go through the agent-wide isBlocked
			// check.
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(4496), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				// Keep doBlock before the worker call and unBlock after it. Inserting a return between them
				// would leave unBlock unrun for this MAC.
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetRtrState(mac, Refer);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4571), mac.ToString()));
			}
			return result;
		}
		/// <summary>
		/// Uses the per-MAC guard, so a WLAN info request is refused only while that same MAC is
		/// blocked.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetWLANGetInfo(MacAddress mac, string strGatewayIP, int Refer)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(4666), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetWLANGetInfo(mac, strGatewayIP, Refer);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4743), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool DoWLANConfigSet(MacAddress mac, string strGatewayIP, int Refer, TWLANTransferConfigData pWLANConfigSet)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(4840), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.DoWLANSetConfig(mac, strGatewayIP, Refer, pWLANConfigSet);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4919), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetWLANConfigData(MacAddress mac, string strGatewayIP, int Refer, string routerpwd)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5018), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetWLANConfigData(mac, strGatewayIP, Refer, routerpwd);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5101), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetVoIPData(MacAddress mac, string strGatewayIP, int Refer, string routerpwd)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5204), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetVoIPData(mac, strGatewayIP, Refer, routerpwd);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5275), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetExistingTelefonNumbers(MacAddress mac, string strGatewayIP, int Refer)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5366), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetExistingTelefonNumbers(mac, strGatewayIP, Refer);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5465), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool DoSetWLANChannel(MacAddress mac, string strGatewayIP, int Refer, TSetWLANChannelData pWLANSetWLANChannel)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5584), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.DoSetWLANChannel(mac, strGatewayIP, Refer, pWLANSetWLANChannel);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(4919), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetDeviceInfoGetInfo(MacAddress mac, string strGatewayIP, int Refer)
		{
			// Although it takes a MAC, this call uses the agent-wide guard, so it is refused while
			// isBlocked reports true, whatever the MAC.
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5659), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked())
			{
				this.m_Worker.doBlock();
				result = this.m_Worker.GetDeviceInfoGetInfo(mac, strGatewayIP, Refer);
				this.m_Worker.unBlock();
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5748), mac.ToString()));
			}
			return result;
		}
		/// <summary>
		/// Always returns true. The comparison runs the setup only while m_Initialized is false, so
		/// only the first call builds the worker and the break event. Later calls change nothing
		/// but Ouput.TraceOn.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Init([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool traceOn)
		{
			bool result = true;
			Ouput.TraceOn = traceOn;
			if (result != this.m_Initialized)
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5857), traceOn));
				// The worker gets a reference back to this agent, so it holds the agent for as
				// long as it lives.
				this.m_Worker = new RtrManagment(this);
				this.m_BreakRequested = false;
				this.m_BreakEvent = new ManualResetEvent(false);
				// The event must exist before it is handed over. Creating a new one later would
				// not reach a worker that already holds this one.
				this.m_Worker.Set_BreakEvent(this.m_BreakEvent);
				this.m_Initialized = true;
			}
			return true;
		}
		/// <summary>
		/// Calling Break before Init throws, because both m_BreakEvent and m_Worker are still null.
		/// </summary>
		public void Break()
		{
			this.m_BreakRequested = true;
			// A ManualResetEvent stays signalled until it is reset. This class never resets it,
			// and Init does not replace it after the first call, so the event stays signalled once
			// Break has run. The bool that Set returns is not used.
			bool flag = this.m_BreakEvent.Set();
			// The worker is told to stop after the shared event is already signalled, so anything
			// waiting on the event wakes before this call.
			this.m_Worker.Break();
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool CheckRouterPWD(MacAddress mac, string strGatewayIP, int Refer, string routerpwd)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(5918), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked())
			{
				this.m_Worker.doBlock();
				result = this.m_Worker.DoCheckRouterPWD(mac, strGatewayIP, Refer, routerpwd);
				this.m_Worker.unBlock();
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(5995), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool ForceTermiation(MacAddress mac, string strGatewayIP, int Refer, string routerpwd)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(6092), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked())
			{
				this.m_Worker.doBlock();
				result = this.m_Worker.DoForceTermiation(mac, strGatewayIP, Refer, routerpwd);
				this.m_Worker.unBlock();
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(6171), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool RequestConnection(MacAddress mac, string strGatewayIP, int Refer, string routerpwd)
		{
			// Uses the agent-wide guard. doBlock and unBlock bracket DoRequestConnection in this order.
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(6270), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked())
			{
				this.m_Worker.doBlock();
				result = this.m_Worker.DoRequestConnection(mac, strGatewayIP, Refer, routerpwd);
				this.m_Worker.unBlock();
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(6353), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetWLANChannelInfo(MacAddress mac, string strGatewayIP, int Refer)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(6456), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetWLANChannelInfo(mac, strGatewayIP, Refer);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(6539), mac.ToString()));
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetWANCommonTotalBytes(MacAddress mac, string strGatewayIP, int Refer)
		{
			bool result = false;
			Ouput.WriteLine(string.Format(ResourceStrings.ak(6644), Refer, mac.ToString()));
			if (!this.m_Worker.isBlocked(mac))
			{
				this.m_Worker.doBlock(mac);
				result = this.m_Worker.GetWANCommonGetTotalBytes(mac, strGatewayIP, Refer);
				this.m_Worker.unBlock(mac);
			}
			else
			{
				Ouput.WriteLine(string.Format(ResourceStrings.ak(6737), mac.ToString()));
			}
			return result;
		}
		/// <summary>
		/// Has an empty body, so the disposing path releases nothing held by this class.
		/// </summary>
		private void ReleaseResources()
		{
		}
		/// <summary>
		/// Follows the usual dispose pattern: work is done only when disposing is true. A false
		/// argument does nothing.
		/// </summary>
		protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}
		/// <summary>
		/// Calls Dispose(true), then tells the garbage collector not to run a finalizer for this
		/// object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Nested delegate types, one per event, each taking the sender and that event's argument
		/// type. Four of them share TRtrAgentDoXXXEventArgs.
		/// </summary>
		public delegate void TRtrAgenTGetExistingTelefonNumbersEventHandler(object sender, TRtrAgenTExistingTelefonNumbersEventArgs e);
		public delegate void TRtrAgenTVoIPWANGetDataEventHandler(object sender, TRtrAgenTVoIPWANGetDataEventArgs e);
		public delegate void TRtrAgentCheckStateEventHandler(object sender, TRtrAgentCheckStateEventArgs e);
		public delegate void TRtrAgentDetectionEventHandler(object sender, TRtrAgentDetectionEventArgs e);
		public delegate void TRtrAgentDoCheckRouterPWDEventHandler(object sender, TRtrAgentDoXXXEventArgs e);
		public delegate void TRtrAgentDoForceTerminationEventHandler(object sender, TRtrAgentDoXXXEventArgs e);
		public delegate void TRtrAgentDoRequestConnectionEventHandler(object sender, TRtrAgentDoXXXEventArgs e);
		public delegate void TRtrAgentGetWLANConfigEventHandler(object sender, TRtrAgentGetWLANConfigEventArgs e);
		public delegate void TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler(object sender, TRtrAgentDeviceInfoGetInfoEventArgs e);
		public delegate void TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler(object sender, TRtrAgentWANCommonGetTotalBytesEventArgs e);
		public delegate void TRtrAgentRtrAgentWLANGetInfoEventHandler(object sender, TRtrAgentWLANGetInfoEventArgs e);
		public delegate void TRtrAgentSetWLANChannelEventHandler(object sender, TRtrAgentDoXXXEventArgs e);
		public delegate void TRtrAgentSetWLANConfigEventHandler(object sender, TRtrAgentSetWLANConfigEventArgs e);
		public delegate void TRtrAgentWLANGetChannelInfoEventHandler(object sender, TRtrAgentWLANGetChannelInfoEventArgs e);
	}
}
