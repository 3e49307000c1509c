using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace MInfraIS2Mgmt
{
	public sealed partial class ClientInfoCallbackHandler
	{
		/// <summary>
		/// Pending sends in arrival order; one worker thread at a time drains the queue, so a
		/// client gets its signals in order and the signalling thread never waits for a client.
		/// </summary>
		private readonly Queue<KeyValuePair<SignalTyp?, object>> m_Queue = new Queue<KeyValuePair<SignalTyp?, object>>();
		private bool m_bSending;

		private void AddToThread(SignalTyp Typ, object data, string text)
		{
			Enqueue(Typ, data, text);
		}

		private void AddToThread(object data, string text)
		{
			Enqueue(null, data, text);
		}

		private void Enqueue(SignalTyp? typ, object data, string text)
		{
			WL("queue " + (typ.HasValue ? typ.Value.ToString() : "") + " " + data + " " + text);
			lock (m_Queue)
			{
				m_Queue.Enqueue(new KeyValuePair<SignalTyp?, object>(typ, data));
				if (m_bSending)
					return;
				m_bSending = true;
			}
			Thread thread = new Thread(SendQueue);
			thread.Name = "ClientInfoCallback#" + m_ShortSessionID;
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Sends each queued item to every registered client; a client whose send fails is
		/// unregistered.
		/// </summary>
		private void SendQueue()
		{
			while (true)
			{
				KeyValuePair<SignalTyp?, object> item;
				lock (m_Queue)
				{
					if (m_Queue.Count == 0)
					{
						m_bSending = false;
						return;
					}
					item = m_Queue.Dequeue();
				}
				KeyValuePair<Guid, IClientInfoCallback>[] clients;
				lock (m_objLock)
				{
					clients = Callbacks.ToArray();
				}
				bool failed = false;
				foreach (KeyValuePair<Guid, IClientInfoCallback> client in clients)
				{
					try
					{
						if (item.Key.HasValue)
							Send(client.Value, item.Key.Value, item.Value as CMIOB_BaseOb);
						else
							Send(client.Value, item.Value);
					}
					catch (Exception ex)
					{
						WriteDebug(ex, "Send");
						AddToUnregister(client.Key);
						failed = true;
					}
				}
				if (failed)
					Unregister();
			}
		}
	}
}
