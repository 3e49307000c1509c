using MCommon;
using MVShared.Model;

namespace WizAccessErrorNS.Shared.Model
{
    /// <summary>
    /// What AccessErrorDiagnosisLogic uses of the application: the client model and whether the
    /// internet is reachable. The program hands in its ITAHMAppModelMain (AccessErrorDiagnosisAppModel);
    /// the narrow type keeps the diagnosis free of WPF types, so it also runs where WPF cannot be
    /// loaded (the tests under Mono).
    /// </summary>
    internal interface IAccessErrorDiagnosisAppModel
    {
        bool? IsINetAvailable();
        MInfraISClientInfoMain GetMInfraISClientInfoMain();
    }

    /// <summary>
    /// The application's ITAHMAppModelMain as IAccessErrorDiagnosisAppModel.
    /// </summary>
    internal class AccessErrorDiagnosisAppModel : IAccessErrorDiagnosisAppModel
    {
        private readonly ITAHMAppModelMain _appModelMain;

        private AccessErrorDiagnosisAppModel(ITAHMAppModelMain appModelMain)
        {
            _appModelMain = appModelMain;
        }

        /// <summary>Null when the application is no ITAHMAppModelMain.</summary>
        internal static AccessErrorDiagnosisAppModel Create(ITAHMAppModelMain appModelMain)
        {
            return appModelMain == null ? null : new AccessErrorDiagnosisAppModel(appModelMain);
        }

        public bool? IsINetAvailable()
        {
            return _appModelMain.IsINetAvailable();
        }

        public MInfraISClientInfoMain GetMInfraISClientInfoMain()
        {
            return _appModelMain.GetMInfraISClientInfoMain();
        }
    }
}
