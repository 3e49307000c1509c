namespace BELVOLIA.Shared.Model
{
    /// <summary>
    /// Interface for X4/push-info data present in Appl.
    /// </summary>  
    public interface IAppX4PushinfoData
    {
        /// <summary>
        /// Returns if a session is the first after NM was startet.
        /// </summary>        
        bool IsFirstSession();

    }
}
