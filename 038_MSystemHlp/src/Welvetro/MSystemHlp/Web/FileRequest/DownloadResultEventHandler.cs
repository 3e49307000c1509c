namespace Welvetro.MSystemHlp.Web.FileRequest
{
    public delegate void DownloadResultEventHandler(object sender, DownloadResultEventArgs e);
}
