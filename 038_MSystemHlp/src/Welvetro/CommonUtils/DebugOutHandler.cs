namespace Welvetro.CommonUtils
{
    public delegate void DebugOutHandler(string format, params object[] args);
}
