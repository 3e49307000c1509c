using System;
using System.Data;
using System.Threading;
using System.IO;
using System.Net;
using System.Text;

namespace FENLENOR.AsynHttpWebResponse
{
    //异步获取xml类
    internal class WebResponse_BeginGetResponse
    {
        public static int BUFFER_SIZE = 1024;
        public ManualResetEvent m_allDone;

        //异步回调
        public static void RespCallback(IAsyncResult asynchronousResult)
        {
            ResponseState respState = (ResponseState)asynchronousResult.AsyncState;

            //等待读xml事件
            WaitHandle[] waitHandles = new WaitHandle[1];
            waitHandles[0] = respState.m_heventBreak;
            // WaitHandle.WaitTimeout: the break event stayed unset for 10 ms, so reading
            // goes ahead; 0 means cancel was signalled.
            int nIndex = WaitHandle.WaitAny(waitHandles, 10, false);
            if (WaitHandle.WaitTimeout == nIndex)
            {
                //在这里响应关闭请求，必须调用一次EndGetResponse，否则会有内存泄漏
                HttpWebRequest request = (HttpWebRequest)respState.request;
                try
                {
                    //获取回复流
                    respState.response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                    Stream streamResponse = respState.response.GetResponseStream();
                    respState.responseStream = streamResponse;
                    // Reading continues in ReadCallBack; bufferRead must hold at least BUFFER_SIZE
                    // bytes, since each read asks for that many.
                    IAsyncResult asyncRead = streamResponse.BeginRead(respState.bufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), respState);
                }
                catch (Exception e)
                {
                    if (null != respState.responseStream)
                        respState.responseStream.Close();

                    //客户端设置异常
                    respState.eException = e;
                    // Setting the done event on failure releases the waiting caller, which finds
                    // the error in eException.
                    respState.m_allDone.Set();
                }
            }
            else if (0 == nIndex)
            {
                //关闭流: the response is not fetched yet, so it is ended here and closed
                try
                {
                    respState.request.EndGetResponse(asynchronousResult).Close();
                }
                catch (Exception)
                {
                }
            }
        }

        //异步读状态xml文档
        public static void ReadCallBack(IAsyncResult asyncResult)
        {
            ResponseState respState = (ResponseState)asyncResult.AsyncState;
            Stream responseStream = respState.responseStream;

            try
            {
                //读取
                int nRead = responseStream.EndRead(asyncResult);
                // EndRead returning 0 marks end of stream; only then is the reply complete.
                if (nRead > 0)
                {
                    try
                    {
                        //将字节转为字符串并拼接
                        string sRespTemp;

                        //utf-8: the response's decoder keeps the bytes of a character that
                        // this chunk splits and completes it with the next chunk
                        System.Text.Decoder ecode = respState.decoderUTF8;
                        // Only the nRead bytes actually received are decoded, not the whole
                        // buffer.
                        char[] chars = new char[ecode.GetCharCount(respState.bufferRead, 0, nRead)];
                        ecode.GetChars(respState.bufferRead, 0, nRead, chars, 0);
                        sRespTemp = new string(chars);

                        // The next read starts only after this chunk is appended, so reads run one
                        // at a time and chunks stay in order.
                        respState.ResponseData.Append(sRespTemp);

                        //开启下一次读取
                        IAsyncResult ar = responseStream.BeginRead(respState.bufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), respState);
                    }
                    catch (Exception e)
                    {
                        //客户端设置异常: the reply is incomplete, so the caller gets the error
                        respState.eException = e;

                        //设置完成事件
                        respState.m_allDone.Set();

                        //关闭
                        responseStream.Close();
                    }
                }
                else
                {
                    //设置完成事件
                    respState.m_allDone.Set();

                    //关闭
                    responseStream.Close();
                }
            }
            catch (Exception e)
            {
                //客户端设置异常: the reply is incomplete, so the caller gets the error
                respState.eException = e;

                //设置完成事件
                respState.m_allDone.Set();

                //关闭
                responseStream.Close();
            }
        }
    }
}
