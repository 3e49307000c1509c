namespace Welvetro.BookedBandwidth
{
    /// <summary>State of the booked-bandwidth analysis as the page shows it.</summary>
    public enum BandwidthAnalysisResult
    {
        /// <summary>Not yet decidable (router or internet state unknown); the caller asks again.</summary>
        Undetermined,
        /// <summary>Not yet decidable, but the result of an earlier analysis is attached.</summary>
        Undetermined_OldResultAvailable,
        PrerequisitesAreRunning,
        AnalysisCurrentlyProgressing,
        ValuesAvailable,
        TongueTagsLoginDataMissing,
        TongueTagsLoginDataIncorrect,
        /// <summary>The provider's bandwidth service can't be reached.</summary>
        TotNotAvailable,
        /// <summary>The last login was refused; the stored values are those of an earlier one.</summary>
        NewestLoginIsInvalid,
        /// <summary>Offline, stored values shown.</summary>
        InternetProbablyNotAvailable,
        /// <summary>Offline, no stored values.</summary>
        NoForeignProviderLogin,
        /// <summary>Final report of an analysis: its state follows from the attached result vector.</summary>
        NoAnalysis,
        BOOKEDBANDWIDTH_ERROR,
    }
}
