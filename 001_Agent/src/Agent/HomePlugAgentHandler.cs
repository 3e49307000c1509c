/*
 * Stores the host, adapter name, device ID and data path for a HomePlug agent handler, and derives
 * a short log prefix from the device ID.
 */
using System;
using Welvetro.MInfraIS2;
using MInfraIS2Core;
//-----
using MInfraIS2Agents;
//-----

namespace Agent
{
	sealed partial class HomePlugAgentHandler : IAgentBase, IAgentBaseCallback, IAgentHomePlugCallback, System.IDisposable
    {
        string m_AdapterName;
        string m_DeviceID;
        string m_LogPrefix;
        string m_DataPath;
        AgentPrio m_Prio;
        string m_HomePlugID;
        Welvetro.MSystemHlp.Container.MACAddress m_MacAddress;
        IAgentHost m_Host;
        volatile bool m_bDisposed;
        IAgentHomePlug m_AgentHomePlug;
        internal HomePlugAgentHandler(IAgentHost host, string adapterName, string deviceID, string dataPath)
        {
            m_Host = host;
            m_AdapterName = adapterName;
            m_DeviceID = deviceID;
            // Min keeps Substring in range: the ID "ABCDEFG" gives "ABCDE", while an ID of "AB" is
            // used whole.
            int C = Math.Min(deviceID.Length,5);
	        m_LogPrefix = deviceID.Substring(0,C);
	        m_DataPath = dataPath;
        }
    }
}
