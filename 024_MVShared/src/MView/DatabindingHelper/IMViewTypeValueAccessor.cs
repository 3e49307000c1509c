/*
 * Lets data bindings read the first and last inner values of a view-model type as plain objects.
 */
namespace MVShared.MView.DatabindingHelper
{
    public interface IMViewTypeValueAccessor
    {
        object GetFirstInnerValueAsObject();
        object GetLastInnerValueAsObject();
    }
}
