using System;
using MInfraIS2Agents.INetAvailability.StateMachine;

namespace MInfraIS2Agents.INetAvailability
{
    /// <summary>
    /// The reports of the availability state machine's steps: the web check ("Inpix") asked for,
    /// its result, the remote (WAN) address read and the router seen.
    /// </summary>
    public interface INetSMInpix
    {
    }

    /// <summary>
    /// The online check's answer: whether the online-check address answered, and how the request
    /// ended (End when it did).
    /// </summary>
    public interface INetSMInpixResult
    {
        bool INetAvailable { get; }

        HttpRequestReason Reason { get; }

        /// <summary>
        /// The online-check address asked, and the proxy the request went through (null when it
        /// went directly).
        /// </summary>
        Uri Address { get; }

        Uri Proxy { get; }
    }

    public interface INetSMRemoteIpResult
    {
        string WANIpAddr { get; }
    }

    /// <summary>
    /// A router the service knows, with its serial number and what its signal tells.
    /// </summary>
    public interface INetSMRouter
    {
        string Serialnumber { get; }

        INetSMRouterSignal Signal { get; }
    }
}
