using System.Text;
using System.Net.Sockets;

namespace Welvetro.RtrAgent
{
    public sealed class StateObject
	{
		// Client  socket.
        public Socket  workSocket;

		// Size of receive buffer.
		public int BufferSize = 1024;
		
		// Receive buffer.
        public byte[]  buffer;
		
		// Received data string.
		public StringBuilder sb;

		public StateObject()
		{
			//Initialize the object
			this.workSocket = null;
			// The buffer is sized from BufferSize when the object is built, so changing BufferSize
			// afterwards does not resize it.
			this.buffer = new byte[this.BufferSize];
			this.sb = new StringBuilder();
		}
	}
}
