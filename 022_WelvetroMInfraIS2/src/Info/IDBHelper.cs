namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// What the object lists of the database and of the client need from an object: whether an
    /// incoming object is the same database entry, and merging it in (returns the number of changes).
    /// </summary>
    public interface IDBHelper<T>
    {
        bool DBEqual(T source);
        int Merge(T source);
    }
}
