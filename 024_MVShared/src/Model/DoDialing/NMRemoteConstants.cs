/*
 * Four parameterless void callbacks, passed together to DoSomethingAfterDialing. They cover before
 * dialling, while dialling, and internet access being available or not.
 */
namespace MVShared.Model.DoDialing
{
    public delegate void DoBeforeDial();
    public delegate void DoOnInetAvail();
    public delegate void DoOnInetNotAvail();
    public delegate void DoOnIsDialing();
}
