namespace Welvetro.MSystemHlp.Web
{
    /// <summary>
    /// HTTP verbs as a caller names them when it starts an HttpRequest.
    /// </summary>
    public enum EnumHttpRequest
    {
        HttpVerb_GET,
        HttpVerb_POST
    }
}
