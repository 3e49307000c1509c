/*
 * Event argument types for signal data and client commands: one carries a typed payload with a
 * signal type, the other a command with two string parameters.
 */
using System;

using Welvetro.MInfraIS2;

namespace MCommon
{
    public class MISCBCustomEventArgs<T> : EventArgs
    {
        public SignalTyp SignalTyp { get; set; }
        public T Data { get; set; }

        /// <summary>
        /// Only Data is set here, so SignalTyp keeps its default until it is assigned.
        /// </summary>
        public MISCBCustomEventArgs(T data)
        {
            Data = data;
        }
    }

    public class ClientCommandEventArgs : EventArgs
    {
        public ClientCommandEventArgs(ClientCommand cmd, string param1, string param2) {
            Cmd = cmd;
            Param1 = param1;
            Param2 = param2;
        }

        /// <summary>
        /// These values are fixed at construction because the setters are private.
        /// </summary>
        public ClientCommand Cmd
        { get; private set; }

        public string Param1
        { get; private set; }
        public string Param2
        { get; private set; }
    }
}
