namespace Welvetro.CommonUtils
{
    public interface ITraceFactory
    {
        ITrace GetDebugTracer();
    }
}
