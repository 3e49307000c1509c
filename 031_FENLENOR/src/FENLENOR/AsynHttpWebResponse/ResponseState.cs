namespace FENLENOR.AsynHttpWebResponse
{
	using System;
	using System.Net;
	using System.Threading;
	using System.Text;
	using System.IO;

	/// <summary>
	/// Summary description for ResponseState.
	/// ResponseState class is a class used to pass state information between the 
	/// original client thread and the asynchronous request and response threads.
	/// </summary>
	public sealed class ResponseState
	{
		public ManualResetEvent m_allDone;

		public StringBuilder  ResponseData;
		public byte[]         bufferRead;
        private int           m_BUFFER_SIZE = 1024;

		public WebRequest     request ; 
		public WebResponse    response ;
		public Stream         responseStream;
        public Exception      eException;
        public Decoder        decoderUTF8;

        public ManualResetEvent  m_heventBreak;


    /// <summary>
    /// ctor of class ResponseState
    /// </summary>
    /// <param name="allDone">ManualResetEvent which synchronize the calling main thread</param>
		public ResponseState(ManualResetEvent allDone)
		{
			//---
			//--- the size of the receivebuffer determines the size of
			//--- the one response packet
			//---
			bufferRead = new byte[m_BUFFER_SIZE];
			ResponseData = new StringBuilder("");
			decoderUTF8 = Encoding.UTF8.GetDecoder();
			request=null;
			responseStream=null;
			m_allDone = allDone;
		}
	};
}
