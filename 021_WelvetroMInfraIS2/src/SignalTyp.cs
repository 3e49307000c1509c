namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Why an object is signalled: new, changed, deleted, or the whole list is lost (service connection gone).
    /// </summary>
    public enum SignalTyp
    {
        NewData = 0,
        Changed = 1,
        Delete = 2,
        ListLost = 3,
        DisconnectedModel = ListLost,
    }
}
