/*
 * Looks up a resource entry by key, optionally scoped to a page id that may be null, and returns
 * it untyped as object.
 */
namespace MVShared.MView.Helper
{
    public interface ILanguageResourceManager
    {
        object GetRDEntry(int? pageid, string key);
    }
}
