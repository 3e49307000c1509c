/*
 * Waits for an HttpWebRequest's asynchronous response and returns its body as an in-memory reader.
 * MakeAsyncResponse starts BeginGetResponse with myRS as the callback state. It then blocks on
 * m_allDone, on the optional caller-owned break event, or until 30 seconds pass, and afterwards
 * reads the body and any stored exception back from myRS. Dispose resets the break event.
 */
namespace FENLENOR.AsynHttpWebResponse
{
	using System;
	using System.Threading;
	using System.Net;
	using System.IO;

    using System.Runtime.InteropServices;

    using Common;

	/// <summary>
	/// Summary description for CAsynHttpWebResponse.
	/// </summary>
	public sealed class CAsynHttpWebResponse : IDisposable
	{
		public ManualResetEvent   m_allDone;

        private ResponseState myRS;

        private CAsynHttpWebResponse()
        {
			m_allDone = new ManualResetEvent(false);
			myRS = new ResponseState(m_allDone);
        }


        /// <summary>
        /// heventBreak may be null; MakeAsyncResponse then waits on m_allDone alone.
        /// </summary>
        public CAsynHttpWebResponse(ManualResetEvent heventBreak)
        {
			m_allDone = new ManualResetEvent(false);
			myRS = new ResponseState(m_allDone);
            myRS.m_heventBreak = heventBreak;
        }


        //make the async http-request
        //when error occured, methode throws an exception
        public TextReader MakeAsyncResponse(HttpWebRequest objHTTPReq, ref int lErrorRequest)
        {
            TextReader streamResponse=null;

			myRS.request = (WebRequest) objHTTPReq;

			// Cleared before starting so that a signal left over from an earlier call on this
			// object cannot end the wait at once.
			m_allDone.Reset();

            IAsyncResult asyncRes = objHTTPReq.BeginGetResponse(new AsyncCallback(WebResponse_BeginGetResponse.RespCallback), myRS );
            // If no IAsyncResult comes back, the wait is skipped and lErrorRequest keeps the value
            // the caller passed in, e.g. 10000.
            if(null != asyncRes)
            {
                WaitHandle[] eventArray_Handles = (null != myRS.m_heventBreak)
                    ? new WaitHandle[] {m_allDone,myRS.m_heventBreak}
                    : new WaitHandle[] {m_allDone};
                // 0 means m_allDone was set, 1 means the break event was set, and
                // WaitHandle.WaitTimeout means 30000 ms passed; the last two abort the request and
                // are reported as 1 and 258.
                int index = WaitHandle.WaitAny(eventArray_Handles, 30000,false); // 30000 msec

                if(0 == index)
                {
                    lErrorRequest = 0;
                }
                else if(1 == index)
                {
                    lErrorRequest = 1;
                    myRS.request.Abort();
                }
                else if(WaitHandle.WaitTimeout == index)
                {
                    lErrorRequest = 258;
                    myRS.request.Abort();
                }
				bool asyncbRes = m_allDone.Reset();
			}
            // The response is closed on every path before anything is handed back; only the text
            // already collected in myRS.ResponseData is returned, and an empty body yields null.
            if (null != myRS.response)
            {
                myRS.response.Close();
            }

            if(myRS.ResponseData.Length>0)
            {
                streamResponse=new StringReader(myRS.ResponseData.ToString());
            }

            // An exception recorded in myRS is rethrown here even when data was collected, so the
            // caller sees it on its own thread.
            if(null != myRS.eException)
            {
                throw myRS.eException;
            }

            return streamResponse;
        }


        /// <summary>
        /// //when a break is called, reset the breakhandle
        /// </summary>
		private void DestroyObject()
		{
            // The break event is a ManualResetEvent and stays set until it is reset; without this,
            // the next wait that uses it would return index 1 immediately.
            if (null != myRS.m_heventBreak)
            {
                bool bHandle = myRS.m_heventBreak.Reset();
            }
		}

        /// <summary>
        /// will be performed when the user release this object
        /// </summary>
        /// <param name="disposing">if the dispose called from a user or the finilizer</param>
        protected void Dispose([ MarshalAs( UnmanagedType.U1 )] bool disposing)
        {
            // if disposing equals true, the method has been called directly
            // or indirectly by a user's code. Managed and unmanaged resources
            // can be disposed.
            if(disposing)
            {
                    DestroyObject();
            }

        }
 

        // use this method instead of dtor
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
	}
}
