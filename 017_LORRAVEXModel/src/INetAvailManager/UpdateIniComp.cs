/*
  Hilfsklasse
*/
using System.Windows;
using Welvetro.MSystemHlp.NMUpdate;
using Welvetro.MSystemHlp.OS;

namespace LORRAVEX.Model.INetAvailManager {
	/// <summary>
	/// Component that schedules and runs the online update ini check: Start begins a check only
	/// when Check is set, and the result comes back through IUpdateSignal.CheckUpdateResult, which
	/// stores the data and tells the context the step finished.
	/// </summary>
	internal class UpdateIniComp : Components.ComponentBase, IComponent, IUpdateSignal {

		#region Fields
		private readonly IUpdateIniSignal _iUpdateIniSignal;
		private readonly IINetAvailManagerSignal _iINetAvailManagerSignal;
		private readonly IUpdateConfig _configUpdate;

		/// <summary>
		/// Set by the owner to request a check; Start clears it, and IsPending reports it.
		/// </summary>
		private bool isUpdateCheck = false;
		/// <summary>
		/// When true, Start first asks the updater whether the configured interval allows loading
		/// the ini again.
		/// </summary>
		private bool nextLoadCheck = false;

		internal bool Check {
			get { return this.isUpdateCheck; }
			set { this.isUpdateCheck = value; }
		}

		internal bool NextLoadCheck {
			get { return this.nextLoadCheck; }
			set { this.nextLoadCheck = value; }
		}

		private Update _Updater;       // check for a new update of current program version (online)

		/// <summary>
		/// Created lazily under _UpdaterLock and started with this component as its signal
		/// receiver. The setter only acts on null: it stops and drops the current updater, so the
		/// next read creates a fresh one; non-null values are ignored.
		/// </summary>
		private Update Updater {
			get {
				lock (this._UpdaterLock) {
					if (this._Updater == null) {
						this._Updater = new Update();
						this._Updater.Start(this);
					}
				}
				return this._Updater;
			}
			set {
				lock (this._UpdaterLock) {
					if (value == null && this._Updater != null) {
						this._Updater.Stop();
						this._Updater = null;
					}
				}
			}
		}
		#endregion Fields

		#region .ctor
		/// <summary>
		/// Guards creation, replacement and calls on the updater; Monitor locks are reentrant, so
		/// Clear can lock and then run the setter, which locks again.
		/// </summary>
		private object _UpdaterLock = new object();

		internal static UpdateIniComp Create(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal, IUpdateConfig configUpdate, IUpdateIniSignal iUpdateIniSignal) {
			return new UpdateIniComp(context, iINetAvailManagerSignal, configUpdate, iUpdateIniSignal);
		}

		private UpdateIniComp(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal, IUpdateConfig configUpdate, IUpdateIniSignal iUpdateIniSignal)
			: base(context, "UpdateIni") {
			this._iINetAvailManagerSignal = iINetAvailManagerSignal;
			this._configUpdate = configUpdate;
			this._iUpdateIniSignal = iUpdateIniSignal;
		}
		#endregion .ctor

		#region IComponent Member
		bool IComponent.IsPending() {
			return this.Check;
		}

		bool IComponent.Start() {
			return this.SignalOnline4UpdateCheck();
		}

		void IComponent.Clear() {
			lock (this._UpdaterLock) {
				this.Updater = null;
			}
		}
		#endregion IComponent Member

		#region Methods
		internal void VersionCheck(string installedVersion, Window parent) {
			this.DebugOutINETACTION(">>User4UpdateCheck ");

			lock (this._UpdaterLock) {
				// Sets the dialog parent, then starts a check with false as the second argument,
				// unlike the true passed by the Start path.
				this.Updater.DlgParent = parent;
				this.Updater.VersionCheck(this._iINetAvailManagerSignal.GetInstallVersionString(), false);
			}
		}

		internal SystemErrorCodes DoUpdate() {
			SystemErrorCodes retVal = SystemErrorCodes.NoError;

			lock (this._UpdaterLock) {
				retVal = this.Updater.DoUpdate();
			}

			return retVal;
		}

		/// <summary>
		/// Returns true when no check was started (no request pending, or the interval is not yet
		/// due) and false when a check was started whose result arrives later via
		/// CheckUpdateResult.
		/// </summary>
		private bool SignalOnline4UpdateCheck() {
			bool retVal = false;
			this.DebugOutINETACTION(">> SignalOnline4UpdateCheck pending? " + this.isUpdateCheck);

			if (this.isUpdateCheck) {
				bool loadIni = true;
				// Cleared before any checking so a repeated Start does not run the same request
				// twice.
				this.isUpdateCheck = false;

				if (NextLoadCheck) {
					lock (this._UpdaterLock) {
						loadIni = this.Updater.CheckUpdateInterval(this._configUpdate, this._iINetAvailManagerSignal.GetInstallVersionString());
					}
				}

				if (!loadIni) {
					this.isUpdateCheck = false;
					retVal = true;
				} else {
					this.Updater.VersionCheck(this._iINetAvailManagerSignal.GetInstallVersionString(), true);
					// Dependent components are activated right after the check is started, not
					// after its result arrives.
					this._iUpdateIniSignal.ActivateDependentComponents();

					retVal = false;
				}
				this.DebugOutINETACTION("<< SignalOnline4UpdateCheck ");
			} else {
				this.isUpdateCheck = false;
				retVal = true;
			}
			return retVal;
		}

		#endregion Methods

		#region IUpdateSignal Member

		void IUpdateSignal.CheckUpdateResult(Welvetro.MSystemHlp.OS.SystemErrorCodes rc, Welvetro.MSystemHlp.NMUpdate.InstallAware.UpdateCheckResultEventArgs args) {
			if (args != null && args.IniContainer != null) {
				this.DebugOutINETACTION(">> CheckUpdateResult (" + rc+ ", " + args.IniContainer.UpdateAvailable+ ", " + args.IniContainer.NetzmanagerUpdateVersion + ", " + args.IniContainer.NextLoad + " )");
			} else {
				this.DebugOutINETACTION(">> CheckUpdateResult (" + rc + ", IniContainer = null");
			}
			// A null args passes a null container on; the returned flag decides whether the
			// context's chain continues.
			bool autoUpdate = this._iUpdateIniSignal.UpdateIniData(rc, args != null ? args.IniContainer : null); 

			this._context.SignalFinishedAction(autoUpdate, this);

			this.DebugOutINETACTION("<< CheckUpdateResult ");
		}
		#endregion
	}
}
