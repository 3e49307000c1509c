/*
 * Declares two contracts: a generic proxy factory that takes a callback object, and a session-ID
 * getter.
 */
using System;
using System.ServiceModel;

using SoftPlugInterop;

namespace MInfraIS2Core
{
    public interface IProxyFactory
    {
        I GenerateProxy4Host<I>(object CallbackClass) where I : class;
    }

    public interface IServiceHostBase
    {
        String GetSessionID();
    }

}
