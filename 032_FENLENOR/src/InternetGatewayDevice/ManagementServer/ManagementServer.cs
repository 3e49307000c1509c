/*
 * Wraps the ManagementServer:1 actions of a device as synchronous SOAP calls and packages their
 * results. Each action method builds two parallel StringCollections, argument names and values
 * matched by position, and hands them to httpsoapproxy.InvokeSOAPMessage together with the control
 * URL and service type stored by the constructor. Input arguments go in the first pair of
 * collections. Actions that read data pass their expected output names in the last pair and read
 * the values back from it by index. Booleans travel as the first entry of
 * scPositiveBooleanEquivalents or scNegativeBooleanEquivalents, and any exception inside an action
 * becomes an ACTIONRESULT_CLIENTEXCEPTION result instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace FENLENOR.InternetGatewayDevice.ManagementServer
{
	/// <summary>
	/// GetInfo action information for the ManagementServer:1 service.
	/// </summary>
	public sealed class CInfo: IDisposable
	{
		/// <summary>
		/// These fields hold the nine output arguments of GetInfo; they keep the type defaults
		/// (null, false, 0) until GetInfo fills a new instance from a successful response.
		/// </summary>
		private string					_strNewURL;
		private bool					_bNewPeriodicInformEnable;
		/// <summary>
		/// GetInfo fills this with Convert.ToUInt32, so it can only hold 0 to 4294967295.
		/// </summary>
		private uint					_unNewPeriodicInformInterval;
		private string					_strNewPeriodicInformTime;
		private string					_strNewParameterKey;
		private string					_strNewParameterHash;
		private string					_strNewConnectionRequestURL;
		private string					_strNewConnectionRequestUsername;
		private bool					_bNewUpgradesManaged;

		public CInfo()
		{
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewURL
		{
			get
			{
				return _strNewURL;
			}
			set
			{
				_strNewURL = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public bool NewPeriodicInformEnable
		{
			get
			{
				return _bNewPeriodicInformEnable;
			}
			set
			{
				_bNewPeriodicInformEnable = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public uint NewPeriodicInformInterval
		{
			get
			{
				return _unNewPeriodicInformInterval;
			}
			set
			{
				_unNewPeriodicInformInterval = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewPeriodicInformTime
		{
			get
			{
				return _strNewPeriodicInformTime;
			}
			set
			{
				_strNewPeriodicInformTime = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewParameterKey
		{
			get
			{
				return _strNewParameterKey;
			}
			set
			{
				_strNewParameterKey = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewParameterHash
		{
			get
			{
				return _strNewParameterHash;
			}
			set
			{
				_strNewParameterHash = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewConnectionRequestURL
		{
			get
			{
				return _strNewConnectionRequestURL;
			}
			set
			{
				_strNewConnectionRequestURL = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public string NewConnectionRequestUsername
		{
			get
			{
				return _strNewConnectionRequestUsername;
			}
			set
			{
				_strNewConnectionRequestUsername = value;
			}
		}

		[Category("NewInfo"),DefaultValue("")]
		public bool NewUpgradesManaged
		{
			get
			{
				return _bNewUpgradesManaged;
			}
			set
			{
				_bNewUpgradesManaged = value;
			}
		}

		#region IDispose members

		/// <summary>
		/// The class holds no resources, so disposing only suppresses finalization; calling Dispose
		/// is optional and repeated calls have no further effect.
		/// </summary>
		protected void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

	/// <summary>
	/// ManagementServer:1 service.
	/// </summary>
	public sealed partial class CManagementServer : CDeviceService
	{
		/// <param name='pstrServiceType'>service type</param>
		/// <param name='pstrControlURL'>URL the service can be found at</param>
		/// <param name='phttpsoapproxy'>Configured http proxy object to use with the service</param>
		public CManagementServer(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy):base(phttpsoapproxy)
		{
			// The flag turns true only after both fields are assigned; if anything before that
			// throws, the finally block releases what the base constructor set up before the
			// exception leaves.
			bool										bSuccesfullyConstructed = false;
			try
			{
				// Both values are passed to every InvokeSOAPMessage call below, so every action
				// depends on them being set here.
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;

				bSuccesfullyConstructed = true;
			}
			finally
			{
				if(bSuccesfullyConstructed == false)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Clean-up in addition to base.Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// There is nothing of its own to release; both branches forward the same disposing
			// flag to the base class, and the try/finally keeps base.Dispose(true) running.
			if(disposing == true)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <param name='cInfo'>Structure filled with the response arguments</param>
		public CTOTR64ActionResult GetInfo(
			[In,Out]ref CInfo										cInfo)
		{
			StringCollection										scParameterNames;
			StringCollection										scParameterValues;
			CTOTR64ActionResult										sreturn = null;

			try
			{
				// The names are inserted by ascending index into positions 0 to 8, and the parsing
				// below reads values at the same positions, so moving a name here needs the
				// matching index change below.
				scParameterNames = new StringCollection();
				scParameterNames.Insert(0, "NewURL");
				scParameterNames.Insert(1, "NewPeriodicInformEnable");
				scParameterNames.Insert(2, "NewPeriodicInformInterval");
				scParameterNames.Insert(3, "NewPeriodicInformTime");
				scParameterNames.Insert(4, "NewParameterKey");
				scParameterNames.Insert(5, "NewParameterHash");
				scParameterNames.Insert(6, "NewConnectionRequestURL");
				scParameterNames.Insert(7, "NewConnectionRequestUsername");
				scParameterNames.Insert(8, "NewUpgradesManaged");

				// This starts empty and is passed as the output-value collection; the code reads
				// it by position after the call, so a response with fewer than nine values makes
				// an index throw, which the catch reports as a client exception.
				scParameterValues = new StringCollection();

				// The two fresh empty collections are the input arguments, since GetInfo sends
				// none.
				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"GetInfo",
					new StringCollection(),
					new StringCollection(),
					scParameterNames,
					scParameterValues);

				// The caller's reference is replaced with a new CInfo only on ACTIONRESULT_OK; on
				// any other result, or an exception, the object passed in is left untouched. A
				// null sreturn would throw on eResult and be reported through the catch.
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==sreturn.eResult)
				{
					cInfo = new CInfo();
					cInfo.NewURL = scParameterValues[0];
					// The value is false only when the text equals the first negative equivalent
					// exactly (ordinal, case-sensitive String.Equals). Any other text, including
					// another spelling of false, yields true.
					cInfo.NewPeriodicInformEnable = ((scParameterValues[1].Equals((string)this.scNegativeBooleanEquivalents[0]))?false:true);
					// Convert.ToUInt32 returns 0 for a null string. It throws FormatException for
					// non-numeric text and OverflowException for values outside the uint range,
					// and both exceptions are caught below.
					cInfo.NewPeriodicInformInterval = Convert.ToUInt32(scParameterValues[2]);
					cInfo.NewPeriodicInformTime = scParameterValues[3];
					cInfo.NewParameterKey = scParameterValues[4];
					cInfo.NewParameterHash = scParameterValues[5];
					cInfo.NewConnectionRequestURL = scParameterValues[6];
					cInfo.NewConnectionRequestUsername = scParameterValues[7];
					cInfo.NewUpgradesManaged = (scParameterValues[8].Equals((string)this.scNegativeBooleanEquivalents[0]))?false:true;
				}
			}
			catch(Exception e)
			{
				// This replaces whatever the proxy returned, so the caller gets a uniform failure
				// result with the full exception text, stack trace included, in
				// strSOAPFaultstring.
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='strNewURL'>Change the cnofigured HTTP URL to use.</param>
		public CTOTR64ActionResult SetManagementServerURL(
			[In]string												strNewURL)
		{
			CTOTR64ActionResult										sreturn = null;
			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// The action has a single input argument and no outputs, so the two output
				// collections passed below are empty.
				scParameterNames.Insert(0, "NewURL");

				scParameterValues = new StringCollection();
				scParameterValues.Insert(0, strNewURL);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetManagementServerURL",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='strNewPassword'>Change the configured TCP Cleartext password to use.</param>
		public CTOTR64ActionResult SetManagementServerPassword(
			[In]string												strNewPassword)
		{
			CTOTR64ActionResult										sreturn = null;
			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// The password goes out as given, in the same single-argument pattern as
				// SetManagementServerURL.
				scParameterNames.Insert(0, "NewPassword");

				scParameterValues = new StringCollection();
				scParameterValues.Insert(0, strNewPassword);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetManagementServerPassword",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='pSetPeriodicInformArgs'>Set configured periodic inform arguments to use.</param>
		public CTOTR64ActionResult SetPeriodicInform(
			[In]SetPeriodicInformArgs									pSetPeriodicInformArgs)
		{
			StringCollection										scParameterNames;
			StringCollection										scParameterValues;
			CTOTR64ActionResult										sreturn = null;

			try
			{
				scParameterNames = new StringCollection();
				scParameterNames.Insert(0, "NewPeriodicInformEnable");
				scParameterNames.Insert(1, "NewPeriodicInformInterval");
				scParameterNames.Insert(2, "NewPeriodicInformTime");

				scParameterValues = new StringCollection();
				// true maps to the first positive equivalent and false to the first negative one,
				// the same entry GetInfo compares against when reading. A null
				// pSetPeriodicInformArgs throws NullReferenceException here, which is reported as
				// a client exception.
				scParameterValues.Insert(0, (pSetPeriodicInformArgs.NewPeriodicInformEnable == true)?(string)this.scPositiveBooleanEquivalents[0]:(string)this.scNegativeBooleanEquivalents[0]);
				// The interval is sent as decimal text, so 300 becomes "300".
				scParameterValues.Insert(1, Convert.ToString(pSetPeriodicInformArgs.NewPeriodicInformInterval));
				// The time string is passed through without parsing or formatting.
				scParameterValues.Insert(2, pSetPeriodicInformArgs.NewPeriodicInformTime);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetPeriodicInform",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='strNewRequestUsername'>Change the configured TCP username to use.</param>
		/// <param name='strNewConnectionRequestPassword'>Change the configured TCP Cleartext password to use.</param>
		public CTOTR64ActionResult SetConnectionRequestAuthentication(
			[In]string												strNewRequestUsername,
			[In]string												strNewConnectionRequestPassword)
		{
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// Each Insert at index 0 shifts the earlier entry to position 1. Because the
				// values are inserted in the same order, each name stays paired with its value:
				// the password at position 0 and the username at position 1.
				scParameterNames.Insert(0, "NewConnectionRequestUsername");
				scParameterNames.Insert(0, "NewConnectionRequestPassword");

				scParameterValues = new StringCollection();
				scParameterValues.Insert(0, strNewRequestUsername);
				scParameterValues.Insert(0, strNewConnectionRequestPassword);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetConnectionRequestAuthentication",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;

		}

		public CTOTR64ActionResult SetUpgradeManagement(
			[In]bool												bNewUpgradesManaged)
		{
			// Comparing with bvartrue picks the positive equivalent when the argument is true and
			// the negative one otherwise.
			bool bvartrue = true;
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				scParameterNames.Insert(0, "NewUpgradesManaged");

				scParameterValues = new StringCollection();
				scParameterValues.Insert(0, (bvartrue == bNewUpgradesManaged)?(string)this.scPositiveBooleanEquivalents[0]:(string)this.scNegativeBooleanEquivalents[0]);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetUpgradeManagement",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		public CTOTR64ActionResult SetEnableEasySupport(
			[In]bool												bNewEasySupportState)
		{
			bool bvartrue = true;
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				scParameterNames.Insert(0, "NewEasySupportState");

				scParameterValues = new StringCollection();

				// This is the same boolean-to-text mapping as SetUpgradeManagement, written as an
				// if/else.
				if(bvartrue == bNewEasySupportState)
				{
					scParameterValues.Insert(0, (string)this.scPositiveBooleanEquivalents[0]);
				}
				else
				{
					scParameterValues.Insert(0, (string)this.scNegativeBooleanEquivalents[0]);
				}

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"SetEnableEasySupport",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='cGetEnableEasySupport'>Structure filled with the response arguments</param>
		public CTOTR64ActionResult GetEnableEasySupport(
			[In,Out]ref GetEnableEasySupportResponse				cGetEnableEasySupport)
		{
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// This is the single expected output name; its value is read back from position 0
				// of scParameterValues.
				scParameterNames.Insert(0, "NewEasySupportState");

				scParameterValues = new StringCollection();

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"GetEnableEasySupport",
					new StringCollection(),
					new StringCollection(),
					scParameterNames,
					scParameterValues);

				// As in GetInfo, the caller's reference is replaced only on ACTIONRESULT_OK. An
				// empty response makes scParameterValues[0] throw, which is reported as a client
				// exception.
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==sreturn.eResult)
				{
					cGetEnableEasySupport = new GetEnableEasySupportResponse();
					bool bvartrue = true;
					// Equals yields true when the text matches the first negative equivalent, and
					// true != true gives false. Any other text gives true, the same rule GetInfo
					// applies.
					cGetEnableEasySupport.NewEasySupportState = (bvartrue!=scParameterValues[0].Equals((string)this.scNegativeBooleanEquivalents[0]))?true:false;
				}
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		public CTOTR64ActionResult StartFWUpgrade(
			[In]string												NewFWURL)
		{
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// The URL is the only input argument and no outputs are requested.
				// IsFWUpgradeComplete is the separate action that reads the completion state.
				scParameterNames.Insert(0, "NewFWURL");

				scParameterValues = new StringCollection();
				scParameterValues.Insert(0, NewFWURL);

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"StartFWUpgrade",
					scParameterNames,
					scParameterValues,
					new StringCollection(),
					new StringCollection());
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}

		/// <param name='FWUpgradeCompleteStateResponse'>Structure filled with the response arguments</param>
		public CTOTR64ActionResult IsFWUpgradeComplete(
			[In,Out]ref IsFWUpgradeCompleteResponse						FWUpgradeCompleteStateResponse)
		{
			CTOTR64ActionResult										sreturn = null;

			StringCollection										scParameterNames;
			StringCollection										scParameterValues;

			try
			{
				scParameterNames = new StringCollection();
				// This is the single expected output name; its value is read from position 0 after
				// a successful call.
				scParameterNames.Insert(0, "NewFWUpgradeCompleteState");

				scParameterValues = new StringCollection();

				sreturn = httpsoapproxy.InvokeSOAPMessage(
					pstrControlURL,
					pstrServiceType,
					"IsFWUpgradeComplete",
					new StringCollection(),
					new StringCollection(),
					scParameterNames,
					scParameterValues);

				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==sreturn.eResult)
				{
					FWUpgradeCompleteStateResponse = new IsFWUpgradeCompleteResponse();
					// The completion state is stored as the raw response string, without being
					// interpreted as a boolean.
					FWUpgradeCompleteStateResponse.NewFWUpgradeCompleteState = scParameterValues[0];

				}
			}
			catch(Exception e)
			{
				sreturn = new CTOTR64ActionResult();
				sreturn.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				sreturn.strSOAPFaultstring = e.ToString();
			}

			return sreturn;
		}
	}
}
