using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Welvetro.MSystemHlp;
using System.IO;
using System.Text;

namespace WizFWUpdateNS.Shared.Model
{
	/// <summary>
	/// connection class for HTTP upload
	/// </summary>
	class HttpUploader
	{
		// simply WebResponse reentrant using SYNC connection right;
		internal string UploadFile(string strUploadfile, string URL, string contenttype,string querystring)
		{
			// Returned unchanged as the empty string when the request throws nothing and no reply
			// is read.
			string sResponse = String.Empty;
			
			const string fileFormName = "imagefilename";

			// A null or empty content type falls back to the generic binary type for the file
			// part.
			if( String.IsNullOrEmpty(contenttype))
			{
				contenttype = "application/octet-stream";
			}
			// The query string is always joined with "?", so an empty one still leaves a trailing
			// "?" on the URL.
			string serverQuerystring = "?"+ querystring;
			Uri uri = new Uri(URL + serverQuerystring);

			string strBoundary;
			// The boundary is the current tick count in hex, left-padded with dashes to 39
			// characters, e.g. 15 hex digits plus 24 dashes.
			string dateTicks = DateTime.Now.Ticks.ToString("x");
			strBoundary = new string('-', 39-dateTicks.Length)+dateTicks;

				try
				{
					HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(uri);
					webrequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
					webrequest.UserAgent = "Mozilla/4.0 (compatible;)";
					webrequest.KeepAlive = false;
					// Clearing Expect stops the client from sending "100-continue", which the
					// server side answers with HTTP 417.
					webrequest.Expect = null; // causes HTTP 417-error at server side

					// No proxy is used, so the request goes straight to the device without proxy
					// auto-detection first.
					webrequest.Proxy = null; // FreeRTOS can handle POST sometimes to fast, so we kill the AUTO detect proxy code

					// With buffering off the body is streamed as written, so ContentLength must be
					// set exactly before GetRequestStream.
					webrequest.AllowWriteStreamBuffering = false; // do not buffer large files in memory

					webrequest.Headers.Add("Cache-Control", "no-cache");

					webrequest.Method = "POST";

					webrequest.ProtocolVersion = HttpVersion.Version11;

					// Redirects are not followed, so the file is never posted to another address.
					webrequest.AllowAutoRedirect = false; // there is on data et all written here, so we NOT want to be redir'ed anywhere


					//Build up the post message header
					StringBuilder strPostDataBf = new StringBuilder();
					string temp2 = "\r\n";
					strPostDataBf.Append("--");
					strPostDataBf.Append(strBoundary);
					strPostDataBf.Append(temp2);
					strPostDataBf.Append("Content-Disposition: form-data; name=\"");
					strPostDataBf.Append(fileFormName);
					strPostDataBf.Append("\"; filename=\"");
					// Only the file name, not the local path, goes into the form part.
					strPostDataBf.Append(Path.GetFileName(strUploadfile));
					strPostDataBf.Append("\"");
					strPostDataBf.Append(temp2);
					strPostDataBf.Append("Content-Type: ");

					strPostDataBf.Append(contenttype);
					strPostDataBf.Append(temp2);
					strPostDataBf.Append(temp2);
					string strPostData = strPostDataBf.ToString();

				// Build the trailing boundary string as a byte array
				// ensuring the boundary appears on a line by itself
					byte[] postHeaderBytes = Encoding.ASCII.GetBytes(strPostData);
					// The closing boundary starts with CRLF so it sits on its own line after the
					// file bytes, and ends with "--" to close the multipart body.
					byte[] boundaryBytes = Encoding.ASCII.GetBytes(temp2 + "--" + strBoundary + "--" + temp2);

					// Send to server
					FileStream _fileStream = new FileStream(strUploadfile, FileMode.Open, FileAccess.Read);

					using (_fileStream)
					{
						// Set the content length to our known exact value

						long length = postHeaderBytes.Length + _fileStream.Length +
								 boundaryBytes.Length;
						// The length is header bytes plus file size plus closing boundary; it must
						// match the bytes written below exactly or the request fails.
						webrequest.ContentLength = length;

						Stream requestStream;

						// Write out our post header
						requestStream = webrequest.GetRequestStream();
						requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);


						// will just TRY to TCP fill the buffer

						int logbytecnt = 0 ;
						// A progress line is logged after the first 11 chunks, then after every 21
						// chunks.
						int dotCnt = 10;
						// Write out the file contents
						int buffSize = 40*1024;


						// The buffer is never bigger than the file, so a small file is read in a
						// single pass; an empty file gives a zero-length buffer and the loop ends
						// on its first read.
						byte[] buffer = new byte[Math.Min(buffSize, _fileStream.Length)];
						int dotSendBytes = 1; // just to init one loop
						// The loop runs until Read returns 0, which marks the end of the file.
						while (dotSendBytes != 0)
						{
							dotSendBytes = _fileStream.Read(buffer, 0, buffer.Length);
							if (dotSendBytes != 0)
							{
								requestStream.Write(buffer, 0, dotSendBytes);
								logbytecnt += dotSendBytes;
								dotCnt--;
								if(dotCnt < 0)
								{
									OutputHelper.WriteLine(" requestStream write len {0} , total: {1}", dotSendBytes, logbytecnt);
									dotCnt = 20;
								}
							}
						}

						// The closing boundary is written only after the whole file, so the part
						// body ends where the server expects it.
						requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
						requestStream.Close();
					} // using

					OutputHelper.WriteLine(" WebResponse HaveResponse? {0}", webrequest.HaveResponse);

					// The device's answer is read; HaveResponse is still false before GetResponse.
					{
						try
						{

							WebResponse webresponse = (WebResponse)webrequest.GetResponse();
							try
							{
								// This cast throws if the response is not an HTTP response; the
								// log then ends in a rethrow to the caller.
								HttpWebResponse httpresponse_TEST = (HttpWebResponse)webresponse;
								OutputHelper.WriteLine(" HttpWebResponse status code {0}", httpresponse_TEST.StatusCode.ToString());
							}
							catch(Exception ex)
							{
								OutputHelper.WriteLine(" HttpWebResponse ex: {0}", ex.ToString());
								if(ex.InnerException != null)
								{
									OutputHelper.WriteLine(" HttpWebResponse i ex: {0}", ex.InnerException.ToString());
									if(ex.InnerException.InnerException != null)
									{
										OutputHelper.WriteLine(" HttpWebResponse ii ex: {0}", ex.InnerException.InnerException.ToString());
									}
								}
								throw ex; // pass up to caller, throw only by there
							}
							Stream s = webresponse.GetResponseStream();
							StreamReader sr = new StreamReader(s);
							sResponse = sr.ReadToEnd();   // get all output
						}
						catch(WebException webEx)
						{
							OutputHelper.WriteLine(" WebResponse WebException: {0}", webEx.ToString());
							OutputHelper.WriteLine(" WebResponse WebException Status: {0}", webEx.Status.ToString());

							// On a WebException the body of the error reply is returned as the
							// result and nothing is thrown; webEx.Response is null when no reply
							// came back.
							Stream s = webEx.Response.GetResponseStream();
							StreamReader sr = new StreamReader(s);
							sResponse = sr.ReadToEnd();
							OutputHelper.WriteLine(" WebResponse response: {0}", sResponse);
						}
						catch(Exception ex)
						{
							OutputHelper.WriteLine(" WebResponse ex: {0}", ex.ToString());
							if(ex.InnerException != null)
							{
								OutputHelper.WriteLine(" WebResponse i ex: {0}", ex.InnerException.ToString());
								if(ex.InnerException.InnerException != null)
								{
									OutputHelper.WriteLine(" WebResponse ii ex: {0}", ex.InnerException.InnerException.ToString());
								}
							}
							
							throw ex; // pass up to caller, throw only by there
						}
				}

		}
		catch(Exception ex)
		{
			OutputHelper.WriteLine(" WebRequest ex: {0}", ex.ToString());
			if(ex.InnerException != null)
			{
				OutputHelper.WriteLine(" WebRequest i ex: {0}", ex.InnerException.ToString());
				if(ex.InnerException.InnerException != null)
				{
					OutputHelper.WriteLine(" WebRequest ii ex: {0}", ex.InnerException.InnerException.ToString());
				}
			}

			// Every failure is logged with up to two levels of inner exceptions and then passed on
			// to the caller.
			throw ex; // pass up to caller, throw only by there
		}

		return sResponse;
	}

		//=============================================================================
		public class WebCBEventArgs : EventArgs
		{
			/// <summary>
			/// initializes a new instance of the <see cref="WebCBEventArgs"/> class
			/// </summary>
			/// <param name="isResponseNotRead">tells if not using auto flush (content stays in request data)</param>
			/// <param name="requestCounter">this response is for which request; so it is not readable</param>
			/// <param name="request">HttpWebRequest request</param>
			/// <param name="response">WebResponse response</param>
			/// <param name="requestReadData">response content</param>
			public WebCBEventArgs(bool isResponseNotRead, 
				string requestCounter,
				WebRequest request,
				WebResponse response,
				StringBuilder requestReadData)
			{
				IsResponseNotRead = isResponseNotRead;
				RequestCounter = requestCounter;
				Request = request;
				Response = response;
				RequestReadData = requestReadData;
			}
        #region Properties

			/// <summary>
			/// gets a value indicating whether this instance is response parsed
			/// </summary>
			public readonly bool IsResponseNotRead;

			/// <summary>
			/// this response is for which request; so it is not readable
			/// </summary>
			public readonly string RequestCounter;

			
			/// <summary>
			/// gets the request
			/// </summary>
			public readonly WebRequest Request;

			/// <summary>
			/// gets the response
			/// </summary>
			public readonly WebResponse Response;
			/// <summary>
			/// gets the request read data
			/// </summary>
			public readonly StringBuilder RequestReadData;
#endregion
		}

		//=============================================================================

		/// <summary>
		/// state object for reading server response
		/// </summary>
		class RequestState
		{
			/// <summary>
			/// Holds the state of one asynchronous response read; it is passed as AsyncState and
			/// read back in RespCallback.
			/// </summary>
			internal StringBuilder requestData;
			internal byte[] bufferRead = null;
			internal WebRequest request;
			internal WebResponse response;
			internal Stream responseStream;
			internal bool bDebugHTTPReqquest;

			/// <summary>
			/// The web cb event
			/// </summary>
			WebCBEventHandler webCBEvent;
			/// <summary>
			/// Handlers are added and removed with a compare-and-swap loop, so concurrent add or
			/// remove calls never lose an update.
			/// </summary>
			internal event WebCBEventHandler WebCBEvent
			{
				add
				{
					WebCBEventHandler handler = webCBEvent;
					WebCBEventHandler comparand;
					do
					{
						comparand = handler;
						WebCBEventHandler newHandler = (WebCBEventHandler)
							Delegate.Combine(comparand, value);
						handler = Interlocked.CompareExchange(ref webCBEvent, newHandler, comparand);
					} while (handler != comparand);
				}
				remove
				{
					WebCBEventHandler handler = webCBEvent;
					WebCBEventHandler comparand;
					do
					{
						comparand = handler;
						WebCBEventHandler newHandler = (WebCBEventHandler)
							Delegate.Remove(comparand, value);
						handler = Interlocked.CompareExchange(ref webCBEvent, newHandler, comparand);
					} while (handler != comparand);
				}
			}
			internal string RequestCounter;
			internal DateTime dateTimeStart;
			internal RequestState(WebCBEventHandler webCB)
			{
				webCBEvent = webCB;
				bDebugHTTPReqquest = false;
				// The read buffer has a fixed size of BUFFER_SIZE (1024 bytes).
				bufferRead = new byte[BUFFER_SIZE];
				requestData = new StringBuilder("");
				request = null;
				responseStream = null;
				RequestCounter = String.Empty;
				dateTimeStart = DateTime.MinValue;
			}
		} // RequestState



		#region Properties

			/// <summary>
			/// gets or sets the read timeout
			/// </summary>
			/// <value>The read timeout.</value>
			public int ReadTimeout { get; set; }
		#endregion
		#region Methodes


		/// <summary>
		/// Starts an asynchronous response read and blocks until the callback signals done or
		/// ReadTimeout seconds pass; either way the request is aborted after that.
		/// </summary>
		private void ReadAsync(HttpWebRequest webrequest)
		{
			DateTime sendtime = DateTime.Now;
			// This overwrites any ReadTimeout set from outside, so every call waits 12 seconds.
			ReadTimeout = 12;
			_HTTPRequestAllDone = new ManualResetEvent(false);
			_HTTPRequestAllDone.Reset();

			_myRequestState = new RequestState(webCBEvent);
			_myRequestState.dateTimeStart = DateTime.Now;
			_myRequestState.request = webrequest;
			_myRequestState.RequestCounter = "1";
			// Issue the asynchronous request and grab the request state for use later
			_asyncResult = 
				webrequest.BeginGetResponse(new AsyncCallback(RespCallback), _myRequestState);

			// Define a wait handle and a ticket timeout
			WaitHandle[] waithandles = { _HTTPRequestAllDone };

			// The wait time is the timeout minus the time already spent since sendtime; if more
			// time has already passed, it is zero and WaitAny returns at once.
			TimeSpan timeToWait = DateTime.Now - sendtime;
			TimeSpan readTimeout = new TimeSpan(0, 0, ReadTimeout);
			if (readTimeout > timeToWait)
			{
				timeToWait = readTimeout - timeToWait;
			}
			else
			{
				timeToWait -= timeToWait;
			}
			int wHndle = WaitHandle.WaitAny(waithandles, timeToWait, false);

			// STOP, HERE WE NOW EXIT with RESULTS when EVER they are READY !!
			if (WaitHandle.WaitTimeout == wHndle)
			{
				// Abort the ticket
				OutputHelper.WriteLine(" RequestThread TIMEOUT, aborting request");
				// On timeout, aborting makes the pending BeginGetResponse finish, so RespCallback
				// runs with a WebException.
				_myRequestState.request.Abort();
				TimeSpan did = DateTime.Now-sendtime;
				OutputHelper.WriteLine(" RequestThread TIMEOUT " + ReadTimeout.ToString()+ " seconds, so raise false here :" + timeToWait.ToString() + " now:"+did.ToString());
			} 
			else if(0 ==  wHndle)
			{
				// Aborting after a signal ends the connection even when the handler returned
				// StopSucceeded.
				_myRequestState.request.Abort();
			}
		} // ReadAsync


		// Callback
		private void RespCallback(IAsyncResult asynchronousResult)
		{
			// Grab the state from the async_objectect variable
			RequestState myRequestState = (RequestState) asynchronousResult.AsyncState;

			// Get the request back from the myRequestState
			WebRequest webrequest = myRequestState.request;

			try
			{
				// OK. Parse the server rensponse and update our WRSwebrequest class.
				myRequestState.response = webrequest.EndGetResponse(asynchronousResult);

				// The response body is not read yet; the handler decides from the returned
				// WebCBRet whether to stop.
				WebCBEventArgs args = new WebCBEventArgs(true, myRequestState.RequestCounter,
					webrequest, myRequestState.response, myRequestState.requestData);
				WebCBRet webCBRet = RaiseWebCBEvent(args);

				if(WebCBRet.StopFailed == webCBRet)
				{
					OutputHelper.WriteLine(" RespCallback. StopFailed forces " );
					_HTTPRequestAllDone.Set();  // stop program
				}
				else if(WebCBRet.StopSucceeded == webCBRet)
				{
					OutputHelper.WriteLine(" RespCallback. StopSucceeded forces ");
					_HTTPRequestAllDone.Set();  // stop program
				}
				else
				{
					// On Continue only the response stream is stored; the done event is not set,
					// so ReadAsync waits until its timeout.
					Stream responseStream = myRequestState.response.GetResponseStream();
					myRequestState.responseStream = responseStream;
				}
			}
			catch(WebException ex)
			{
				if( ex.Response != null)
			{
				string str = string.Empty;
				if( ex.Response.Headers != null )
				{
					System.Net.WebHeaderCollection wbh = ex.Response.Headers;
					str = wbh.ToString();
				}
				 	OutputHelper.WriteLine("RespCallback handled Except. Response len is " + ex.Response.ContentLength + "Headers: " + str);
			}
				OutputHelper.WriteLine("RespCallback handled Except. " + ex.Message + "Status: " + ex.Status.ToString());
				// Any failure sets the done event, so ReadAsync stops waiting and does not run
				// into its timeout.
				_HTTPRequestAllDone.Set();  
			}
			catch(System.Exception ex)
			{
				string msg = "RespCallback handled Except. " +"Typ: "+ ex.GetType().ToString() + " : "+ ex.Message;
				OutputHelper.WriteLine(msg);
				_HTTPRequestAllDone.Set();  
			}
		}



		// web event call back and it's handler stuff
		private WebCBEventHandler webCBEvent;

		/// <summary>
		/// Occurs when webCB event
		/// </summary>
		private event WebCBEventHandler WebCBEvent
		{
			// Uses the same compare-and-swap add and remove as RequestState.WebCBEvent.
			add
			{
				WebCBEventHandler handler = webCBEvent;
				WebCBEventHandler comparand;
				do
				{
					comparand = handler;
					WebCBEventHandler newHandler = (WebCBEventHandler)
						Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange(ref webCBEvent, newHandler, comparand);
				} while (handler != comparand);
			}
			remove
			{
				WebCBEventHandler handler = webCBEvent;
				WebCBEventHandler comparand;
				do
				{
					comparand = handler;
					WebCBEventHandler newHandler = (WebCBEventHandler)
						Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange(ref webCBEvent, newHandler, comparand);
				} while (handler != comparand);
			}
		}

		/// <summary>
		/// by return from web CB to this component, ARE WE TO ABORT AND STOP COMPLETLY ???
		/// </summary>
		public enum WebCBRet
		{
			Continue = 0,
			StopFailed = 1,
			StopSucceeded = 2
		}

		/// <summary>
		/// WebCB Event Handler definition
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="WebCBEventArgs"/> instance containing the event data.</param>
		/// <returns><see cref="WebCBRet"/> what this component is to do NOW via return value AFTER OBSERVED EVETN WAS RAISED</returns>
		public delegate WebCBRet WebCBEventHandler(object sender, WebCBEventArgs args);

		/// <summary>
		/// Raises the web CB event.
		/// </summary>
		/// <param name="args">The <see cref="WebCBEventArgs"/> instance containing the event data.</param>
		/// <returns><see cref="WebCBRet"/> what this component is to do NOW via return value AFTER OBSERVED EVETN WAS RAISED</returns>
		private WebCBRet RaiseWebCBEvent(WebCBEventArgs args)
		{
			// Continue is the result when no handler is attached or the handler throws.
			WebCBRet webCBRet = WebCBRet.Continue;
			// The handler is copied to a local first, so a handler removed at the same moment
			// cannot turn it null between the check and the call.
			WebCBEventHandler handler = webCBEvent;
			
			try
			{
				if (handler != null)
				{
					webCBRet = handler(this, args);
				}
			}
			catch (Exception ex)
			{
				// A throwing handler is logged and swallowed; the read then goes on as Continue.
				OutputHelper.WriteLine("RaiseWebCBEvent Exception: "+ex.Message);
			}

			return webCBRet;
		}
		#endregion // web event stuff


		#region privateData

		const int BUFFER_SIZE = 1024;

		private ManualResetEvent _HTTPRequestAllDone;
		private IAsyncResult _asyncResult;
		private RequestState _myRequestState;

		#endregion

	} // HttpUploader
} // namespace
