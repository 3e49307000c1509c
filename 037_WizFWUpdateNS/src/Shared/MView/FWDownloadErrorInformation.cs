/*
 * Bundles what is known about a failed firmware download: an optional result code, an optional
 * exception category and an optional exception. All three are nullable and can be set again after
 * construction.
 */
using System;

using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.Shared.MView
{
    public class FWDownloadErrorInformation
    {
        public FWDownloadErrorInformation(
            DownloadResultCode? downloadResultcode,
            DownloadExceptions? downloadExceptions,
            Exception exception)
        {
            this.DownloadResultCode = downloadResultcode;
            this.DownloadExceptions = downloadExceptions;
            this.Exception = exception;
        }

        public DownloadResultCode? DownloadResultCode { get; set; }

        public Exception Exception { get; set; }

        public DownloadExceptions? DownloadExceptions { get; set; }
    }
}
