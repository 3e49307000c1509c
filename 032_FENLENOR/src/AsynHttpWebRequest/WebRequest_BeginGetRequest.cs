/*
 * Finishes an asynchronous request-stream operation. It takes the RequestState from the async
 * state and waits up to 10 ms on its break event. On timeout it saves the state's XML document
 * into the request body. Success and failure both set m_allReqDone, with any error stored in
 * eException first. If the break event is set, the stream is only ended and closed, and no event
 * is set.
 */
using System;
using System.Xml;
using System.Threading;
using System.IO;
using System.Net;

namespace FENLENOR.AsynHttpWebRequest
{
    //异步获取xml类
    internal class WebRequest_BeginGetRequest
    {
        public static int BUFFER_SIZE = 1024;

        //异步处理函数
        public static void WriteCallBack(IAsyncResult asyncResult)
        {
            RequestState reqState = (RequestState)asyncResult.AsyncState;

            //等待事件
            WaitHandle[] waitHandles = new WaitHandle[1];
            waitHandles[0] = reqState.m_heventBreak;
            // WaitHandle.WaitTimeout: no cancel was signalled within 10 ms, so the XML is
            // written.
            int nIndex = WaitHandle.WaitAny(waitHandles, 10, false);
            if (WaitHandle.WaitTimeout == nIndex)
            {
                //获取
                HttpWebRequest request = reqState.request;
                XmlDocument reqXmlDoc = reqState.xmlDocument;

                //写xml
                Stream requestStream = null;
                StreamWriter swXMLOut = null;
                try
                {
                    requestStream = request.EndGetRequestStream(asyncResult);
                    swXMLOut = new StreamWriter(requestStream);
                    reqXmlDoc.Save(swXMLOut);
                    // The writer is closed first so its buffered XML is flushed into the request
                    // stream before that stream is closed.
                    swXMLOut.Close();
                    requestStream.Close();

                    //设置事件
                    reqState.m_allReqDone.Set();
                }
                catch(Exception e)
                {
                    if (null != swXMLOut)
                        swXMLOut.Close();
                    if (null != requestStream)
                        requestStream.Close();

                    //客户端设置异常
                    reqState.eException = e;
                    // eException is assigned before the event is set, so a waiter that wakes can
                    // read it.
                    reqState.m_allReqDone.Set();
                }
            }
            else if (0 == nIndex)
            {
                try
                {
                    Stream requestStream = reqState.request.EndGetRequestStream(asyncResult);
                    requestStream.Close();
                }
                catch (Exception)
                {
                    // The request was aborted; ending the operation may throw, nothing else to do.
                }
            }
        }
    }
}
