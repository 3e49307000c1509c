namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>One recorded internet connection: its kind, times (ticks) and volumes.</summary>
    public class ConnectionRecord
    {
        public WideAreaNetworkType WideConnectionType { get; set; }
        public LocalAreaNetworkType LocalConnectionType { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public long Duration { get; set; }
        public long DownloadVolumeInBytes { get; set; }
        public long UploadedVolumeInBytes { get; set; }
    }
}
