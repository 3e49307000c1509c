using System;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Makes the update handler of the given type for Manager.CreateUpdateHandler.
    /// </summary>
    public delegate IUpdateHandler UpdateHandlerFactory(Type handlerType);
}
