/*
 * Sets up and tears down the scan context for one UPnP agent session. The constructor configures
 * the owning agent with no capabilities and an abort timeout of 500, and points the database
 * interface at the worker. OnInit starts the worker under a name specific to the session, and
 * OnCleanup stops it. OnDispose drops the callback, worker and database references, so code
 * running later sees null.
 */
namespace UPnPAgent.Internal
{
	internal sealed partial class UpnpScanContext : MInfraIS2Agents.Scan.ScanContextBase
		<UpnpScanSession, ScanStartParams, Welvetro.MInfraIS2.IAgentUPnPCallback>, IUpnpScanEvents
	{
		// /////////////////////////////////////////////////////////////////////
		// Constants
		// /////////////////////////////////////////////////////////////////////
		private const string ServiceTag = "UPnPi";

		// /////////////////////////////////////////////////////////////////////
		// Member variables
		// /////////////////////////////////////////////////////////////////////
		Welvetro.MInfraIS2.IAgentUPnPCallback callback;

		readonly object syncLock = new object();

		Welvetro.MInfraIS2.IManagMIOBDatabase database;
		/// <summary>
		/// The field initializer runs before the constructor body, so the worker already exists
		/// when database is pointed at it.
		/// </summary>
		MInfraIS2Agents.DBCMIOBWorker worker = new MInfraIS2Agents.DBCMIOBWorker();

		// /////////////////////////////////////////////////////////////////////
		// Other local methods
		// /////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Constructor
		/// </summary>
		internal UpnpScanContext(MInfraIS2Agents.IAgentBaseMainProtected<Welvetro.MInfraIS2.IAgentUPnPCallback> agent)
			: base(agent, ServiceTag)
		{
			AllowThreadAbortOnScanner = false;

			callback = base.MainAgent.GetCallbackInstance();
			// database and worker are the same object, seen through two different types.
			database = worker;
			base.MainAgent.SetCapabilities(Welvetro.MInfraIS2.CapabilitiesFlags.NONE);
			base.MainAgent.SetAbortTimeout(500);
		}

		// /////////////////////////////////////////////////////////////////////
		// Local internal destructin
		// /////////////////////////////////////////////////////////////////////
		protected override void OnDispose()
		{
			callback = null;
			worker = null;
			database = null;
		}

		// /////////////////////////////////////////////////////////////////////
		// Optional overrides
		// /////////////////////////////////////////////////////////////////////
		protected override Welvetro.MInfraIS2.AgentReturn OnInit()
		{
			// With ServiceTag UPnPi and a ShortUUID of ab12, the worker is named
			// UPnPi-WrkDbs[ab12].
			worker.StartManagMIOBs(string.Format("{0}-WrkDbs[{1}]", ServiceTag, base.ShortUUID));
			return Welvetro.MInfraIS2.AgentReturn.OK;
		}

		protected override Welvetro.MInfraIS2.AgentReturn OnCleanup()
		{
			// worker may already be null after OnDispose, so cleanup allows for that.
			if (worker != null)
			{
				worker.StopManagMIOBs();
			}
			return Welvetro.MInfraIS2.AgentReturn.OK;
		}

		protected override void OnWorkFinished()
		{
		}
	}
}
