namespace Welvetro.Deskband
{
    /// <summary>The entries of the deskband's context menu.</summary>
    public interface IDeskbandCommands
    {
        void Open();
        void View();
        void Exit();
        void About();
        void NewConnection();
        void DSLConnectionTest();
    }
}
