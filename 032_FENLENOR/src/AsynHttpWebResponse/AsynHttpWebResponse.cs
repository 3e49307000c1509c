using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;

namespace FENLENOR.AsynHttpWebResponse
{
	/// <summary>
	/// for transfering objects while requesting
	/// </summary>	
	public sealed class ResponseState
	{//class for transfering objects while requesting
		public System.Threading.ManualResetEvent m_allDone;
		public StringBuilder ResponseData;
		public byte[] bufferRead;
		public WebRequest request;
		public WebResponse response;
		public Stream responseStream;
		public System.Exception eException;
		public System.Threading.ManualResetEvent m_heventBreak;
		/// <summary>
		/// Size of bufferRead, so a single read into it takes at most 1024 bytes.
		/// </summary>
		int cd = 1024;
		public ResponseState(System.Threading.ManualResetEvent allDone)
		{//constructor
			bufferRead = new byte[cd];
			ResponseData = new StringBuilder("");
			request = null;
			responseStream = null;
			m_allDone = allDone;
		}//constructor
	}
	/// <summary>
	/// this waits for the async response to complete
	/// </summary>
	public sealed class CAsynHttpWebResponse:System.IDisposable
	{// this waits for the async response to complete

		public System.Threading.ManualResetEvent m_allDone;
		ResponseState stateMetadata;
		private CAsynHttpWebResponse()
		{//private ctor prevents use without param
			m_allDone = new System.Threading.ManualResetEvent(false);
			stateMetadata = new	ResponseState(m_allDone);		
		}
		/// <summary>
		/// heventBreak must not be null, because it is one of the handles waited on and Dispose
		/// resets it.
		/// </summary>
		public CAsynHttpWebResponse(	ManualResetEvent heventBreak )
		{
			m_allDone = new System.Threading.ManualResetEvent(false);
			stateMetadata = new	ResponseState(m_allDone);
			stateMetadata.m_heventBreak = heventBreak;
		}		
		public TextReader MakeAsyncResponse(System.Net.HttpWebRequest objHTTPReq, ref int lErrorRequest)
		{//MakeAsyncResponse
			TextReader objTxtReader2=null;
			
			
			stateMetadata.request = objHTTPReq;
			//Reset signal to wait
			m_allDone.Reset();

			// stateMetadata carries m_allDone, the event the wait below ends on.
			IAsyncResult r = objHTTPReq.BeginGetResponse(new AsyncCallback(ResponseHandler.RespCallback), stateMetadata);
			if ( null != r )
			{//do response
				// When the response completed synchronously there is no wait, and lErrorRequest
				// keeps the caller's value, as it also does when r is null.
				if ( r.IsCompleted == false )
				{//completed==false
					WaitHandle[] wh = { this.m_allDone,  this.stateMetadata.m_heventBreak };
					// Waits at most 30000 ms; WaitAny returns the index of the signalled handle, 0
					// or 1, or 258 on timeout.
					int iWHSignaleIndex =  System.Threading.WaitHandle.WaitAny( wh, 30000, false);
						if ( iWHSignaleIndex == 0 )
							lErrorRequest = 0;	// response
						if ( iWHSignaleIndex == 1 )
							lErrorRequest = 1;	// user break
						if ( iWHSignaleIndex == 258 )	// WaitHandle.WaitTimeout
							lErrorRequest = 258;// time out
						
						
						// Reset so the same instance can wait on a later request.
						bool bRet = this.m_allDone.Reset();
				}//completed==false
			}//do response  
			//SendHTTPRequest.close the response
			if ( null != stateMetadata.response)
				stateMetadata.response.Close();
			//if response ends well, return it as TextReader
			if ( stateMetadata.ResponseData.Length > 0)
			{	objTxtReader2 =  new StringReader(stateMetadata.ResponseData.ToString());}
				
			// A stored exception takes precedence over any collected text.
			if (null != stateMetadata.eException) throw (stateMetadata.eException);
			// Null when no text arrived, for example after a timeout or user break.
			return objTxtReader2;
		}//MakeAsyncResponse

		private void DisposeData()
		{//DisposeData
			// Clears the caller's break event so a break from this request does not end the next
			// wait.
			stateMetadata.m_heventBreak.Reset();
		}//DisposeData	
		
		/// <summary>
		/// Free the instance variables of this object.
		/// </summary>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable
	}
}	
