namespace MVShared.View.Interfaces
{
    /// <summary>
    /// Comparison of view-data rows: VMDEquals tells whether two rows stand for the same object,
    /// VMDViewRelevantEquals whether they also show the same values.
    /// </summary>
    public interface IVMDEquals
    {
        bool VMDEquals(IVMDEquals obj);
        bool VMDViewRelevantEquals(IVMDEquals obj);
    }
}
