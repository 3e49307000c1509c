namespace Welvetro.MSystemHlp.Web
{
    /// <summary>What a usage report asks its sender before it is sent.</summary>
    public interface IInpixRequestCB
    {
        /// <summary>True when a dial-up (RAS) connection is online; the report then waits for a later send.</summary>
        bool IsRasOnline();
    }
}
