namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// Base of the start parameters that a dialog or wizard hands to its pages through the view
    /// model factory (IVMFactory.GetParameter) and that the caller reads back afterwards.
    /// </summary>
    public class ParameterBase
    {
    }
}
