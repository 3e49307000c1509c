/*
 * Chain component that downloads the firmware information XML into the update directory when its
 * Check flag is set. IsPending mirrors the flag, and Start begins the download. Start returns
 * false while a download is under way, and FirmwareXMLDownloadResultHandler later clears the flag
 * and tells the engine to continue. If the download cannot be started, or nothing is flagged,
 * Start returns true so the engine does not wait for a signal.
 */
namespace LORRAVEX.Model.INetAvailManager
{
    using Welvetro.MSystemHlp;
    using Welvetro.MSystemHlp.SELROLIA.Firmware;
    using static Welvetro.MSystemHlp.SELROLIA.Firmware.Manager;
    using Welvetro.MSystemHlp.OS;
    using Welvetro.MSystemHlp.Web.FileRequest;
    using static Welvetro.MSystemHlp.Web.HttpRequest;
    using LORRAVEX.Model.INetAvailManager.Components;

    internal class FirmwareXmlComp : ComponentBase, IComponent
    {
        private readonly object _firmwareXMLDownloadLock = new object();
        private readonly IINetAvailManagerSignal _iINetAvailManagerSignal;
        /// <summary>
        /// Set through Check; cleared when the download cannot start or when its result arrives,
        /// whatever the outcome.
        /// </summary>
        private bool isFirmwareXMLDownload;

        internal FirmwareXmlComp(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal) : base(context, "FirmwareXml")
        {
            this._iINetAvailManagerSignal = iINetAvailManagerSignal;
        }

        internal static FirmwareXmlComp Create(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal)
        {
            return new FirmwareXmlComp(context, iINetAvailManagerSignal);
        }

        bool IComponent.IsPending()
        {
            return this.Check;
        }


        /// <summary>
        /// True means there is nothing to wait for (not flagged, or start failed); false means a
        /// download is running and the result handler will signal the engine.
        /// </summary>
        internal bool SignalOnline4FirmwareXMLDownload()
        {
            DebugOutINETACTION(string.Concat(new object[] { ">> SignalOnline4FirmwareXMLDownload: pending? ", this.isFirmwareXMLDownload }));
            if (this.isFirmwareXMLDownload)
            {
                lock (this._firmwareXMLDownloadLock)
                {
                    Locations locations = new Locations(this._iINetAvailManagerSignal.GetNMProgramDataPath());
                    string parentDirPath = Locations.GetUpdateDirectory(locations);
                    string fileName = "SELROLIA-Firmware-Information.xml";
                    string xmlInformationFileURL = Locations.GetUpdateIniUri();
                    DownloadResultEventHandler eventHandler = null;
                    if (eventHandler == null)
                    {
                        // Routes the download result to FirmwareXMLDownloadResultHandler, which is
                        // what releases the waiting engine worker.
                        eventHandler = delegate (object o, DownloadResultEventArgs e)
                        {
                            this.FirmwareXMLDownloadResultHandler(o, e);
                        };
                    }
                    SystemErrorCodes downloadResult = FileDownload.StartDownloadAndReplace(xmlInformationFileURL, parentDirPath, fileName, true, null, false, new OutputHelper.DebugOut(OutputHelper.WriteLine), eventHandler);
                    // Any code but ERROR_SUCCESS means no result will be awaited, so the flag is
                    // dropped and true lets the chain move on.
                    if (downloadResult != SystemErrorCodes.ERROR_SUCCESS)
                    {
                        OutputHelper.WriteLine("Download of XML information file failed, reason: {0}", new object[] { downloadResult });
                        this.isFirmwareXMLDownload = false;
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        private void FirmwareXMLDownloadResultHandler(object sender, DownloadResultEventArgs e)
        {
            base.DebugOutINETACTION(string.Format(">> FirmwareXMLDownloadResultHandler with result: {0}", e.DownloadError));
            if (e.Success)
            {
                OutputHelper.WriteLine("Downloaded Firmware information file to: {0}", new object[] { e.LocalFilename });
            }
            else if (e.DownloadError == DownloadResultError.DoneWithoutError)
            {
                // Success false together with DoneWithoutError is an inconsistent pair, so it is
                // asserted rather than logged as a failure.
                OutputHelper.AssertAndWriteLine("Mismatch for DownloadResultEventArgs.DownloadError: {0} and DownloadResultEventArgs.Success: {1}", new object[] { e.DownloadError, e.Success });
            }
            else
            {
                OutputHelper.WriteLine("Could not download Firmware information file, reason: {0}", new object[] { e.DownloadError });
            }
            // Cleared even after a failed download, so it is retried only once Check is set again.
            this.isFirmwareXMLDownload = false;
            // True lets the chain go on; the engine accepts it only while this component is the
            // one being waited on.
            base._context.SignalFinishedAction(true, this);
        }

        /// <summary>
        /// Nothing is released, and a set pending flag stays set.
        /// </summary>
        void IComponent.Clear()
        {
        }

        bool IComponent.Start()
        {
            return this.SignalOnline4FirmwareXMLDownload();
        }

        /// <summary>
        /// Setting this to true queues the download for the next chain run.
        /// </summary>
        internal bool Check
        {
            get
            {
                return this.isFirmwareXMLDownload;
            }
            set
            {
                this.isFirmwareXMLDownload = value;
            }
        }
    }
}
