/*
 * Builds and parses XML bodies for named method calls, and sends an HTTP request while waiting for
 * it with a timeout and a break event. Request classes derive from TR064_I2V2_MethodIn and append
 * their method element under a caller-supplied body node in CreateXML. Response classes derive
 * from TR064_I2V2_MethodResponse and fill their properties from a whole response document in
 * DecodeXML, using the shared helpers ConvertMyXML2Object and GetObjectName. Every element name,
 * attribute name, namespace and fixed value in that XML is fetched from Common.EmbeddedResource.at
 * by index, against the bytes that EmbeddedResource's static constructor loads once.
 * CAsynHttpWebRequest and RequestState share one ManualResetEvent and an exception slot, which
 * MakeAsyncRequest checks after its wait.
 */
using System;
using System.Xml;

/// <summary>
/// _tmain does no work, never touches ExitCode and returns 0.
/// </summary>
internal static class Module
{
    internal static int ExitCode;
    internal static int _tmain()
    {
        int result = 0;
        return result;
    }
}

namespace FENLENOR.AsynHttpWebRequest
{
    /// <summary>
    /// Passed as the async state object to BeginGetRequestStream, so the callback gets the request,
    /// the XML document, the completion event and an exception slot in one object. MakeAsyncRequest
    /// overwrites request, xmlDocument and eException on each call, so one instance serves one
    /// request at a time.
    /// </summary>
    public sealed class RequestState
    {
        public System.Threading.ManualResetEvent m_allReqDone;
        public System.Net.HttpWebRequest request;
        public System.Xml.XmlDocument xmlDocument;
        public System.Exception eException;
        public System.Threading.ManualResetEvent m_heventBreak;
        private static int BufferSize = 1024;

        /// <summary>
        /// ManualResetEvent is a reference type, so this field and CAsynHttpWebRequest.m_allReqDone
        /// are the same event: a signal through the state is what the waiting caller sees.
        /// </summary>
        public RequestState(System.Threading.ManualResetEvent allReqDone)
        {
            m_allReqDone = allReqDone;
        }
    }

    /// <summary>
    /// Sends one HttpWebRequest at a time and blocks the calling thread until the completion event,
    /// a caller-owned break event or a 30-second timeout, whichever comes first.
    /// </summary>
    public sealed class CAsynHttpWebRequest : IDisposable
    {
        public System.Threading.ManualResetEvent m_allReqDone;
        private RequestState m_requestState;
        /// <summary>
        /// Leaves m_heventBreak null. MakeAsyncRequest puts that value into the WaitAny array and
        /// ResetBreakEvent dereferences it, so both need an instance built with the public
        /// constructor.
        /// </summary>
        private CAsynHttpWebRequest()
        {
            m_allReqDone =
                new System.Threading.ManualResetEvent(false);
            m_requestState = new RequestState(m_allReqDone);
        }
        /// <summary>
        /// heventBreak belongs to the caller. This class only waits on it and, through Dispose,
        /// resets it.
        /// </summary>
        public CAsynHttpWebRequest(System.Threading.ManualResetEvent heventBreak)
        {
            m_allReqDone = new System.Threading.ManualResetEvent(false);
            m_requestState = new RequestState(m_allReqDone);
            m_requestState.m_heventBreak = heventBreak;
        }

        /// <summary>
        /// Returns true when the request-stream call completed synchronously or the completion
        /// event won the wait, and false on the break event or on timeout. lErrorRequest is written
        /// only in the two event cases, 0 for completion and 1 for break. On a timeout WaitAny
        /// returns WaitHandle.WaitTimeout, so lErrorRequest keeps the value the caller passed in.
        /// </summary>
        public bool MakeAsyncRequest(System.Net.HttpWebRequest objHTTPReq, ref int lErrorRequest, System.Xml.XmlDocument xmlDocument)
        {
            System.Threading.WaitHandle[] handles;
            int waitResult;
            System.IAsyncResult asyncResult;
            bool result;

            System.Threading.WaitHandle[] waitHandles;
            bool success = false;

            // The same RequestState is reused, so these fields are reset before every request.
            // Clearing eException keeps an exception left by an earlier call from being thrown
            // now.
            m_requestState.request = objHTTPReq;
            m_requestState.xmlDocument = xmlDocument;
            m_requestState.eException = null;

            // Reset before BeginGetRequestStream so that a signal left over from an earlier
            // request cannot end this wait at once.
            bool wasReset = m_allReqDone.Reset();
            // m_requestState becomes IAsyncResult.AsyncState in the callback, which gives the
            // callback the request, the document and the shared completion event.
            asyncResult = objHTTPReq.BeginGetRequestStream(new System.AsyncCallback(WebRequest_BeginGetRequest.WriteCallBack), m_requestState);

            if (asyncResult != null)
            {
                // A synchronous completion counts as success without any wait, and lErrorRequest
                // is left unchanged on that path.
                success = asyncResult.CompletedSynchronously;
                if (!asyncResult.CompletedSynchronously)
                {
                    // The order sets WaitAny's return value: index 0 is completion and index 1 is
                    // break. If both are signalled, WaitAny reports the lowest index, so
                    // completion wins.
                    handles = new System.Threading.WaitHandle[2];

                    handles[0] = m_allReqDone;
                    handles[1] = m_requestState.m_heventBreak;

                    waitHandles = handles;

                    // Waits at most 30000 ms. For example, if the break event is set after 5
                    // seconds, waitResult is 1, lErrorRequest becomes 1 and success stays false.
                    waitResult = System.Threading.WaitHandle.WaitAny(waitHandles, 30000, false);
                    if (0 == waitResult)
                    {
                        lErrorRequest = 0;
                        success = true;
                    }

                    if (1 == waitResult)
                    {
                        lErrorRequest = 1;
                    }

                    // Reset after every waited outcome, including break and timeout, so the event
                    // starts non-signalled for the next call.
                    bool isReset = m_allReqDone.Reset();
                }
            }

            // Checked after both the synchronous path and the waited path. A non-null exception is
            // thrown instead of returning the flag, so the caller sees it as an exception rather
            // than as false.
            if (null != m_requestState.eException)
            {
                throw m_requestState.eException;
            }

            result = success;
            return result;
        }


        /// <summary>
        /// Returns the caller's break event to the non-signalled state. Other code waiting on the
        /// same event sees this too.
        /// </summary>
        private void ResetBreakEvent()
        {
            m_requestState.m_heventBreak.Reset();
        }

        /// <summary>
        /// Only the managed path does work, and it only resets the break event. Neither event is
        /// closed here.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResetBreakEvent();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
namespace FENLENOR
{
    /// <summary>
    /// Holds certificate details as strings. Each value can be read through a get_ method or
    /// through the matching str property, and both read the same backing field. Only the properties
    /// can set a value.
    /// </summary>
    public sealed class CRouterCertificate
    {
        private string m_strName;
        private string m_strIssuerName;
        private string m_strEffectiveDate;
        private string m_strExpirationDate;
        private string m_strFormat;
        private string m_strFingerPrint;
        private string m_strKeyAlgorithm;
        private string m_strKeyAlgorithmParameters;
        private string m_strPublicKey;
        private string m_strRawCertData;
        private string m_strSerialNumber;
        private string m_strType;

        public CRouterCertificate()
        {
        }

        public string get_Name()
        {
            string result = this.strName;
            return result;
        }

        public string get_IssuerName()
        {
            string result = this.strIssuerName;
            return result;
        }

        public string get_EffectiveDate()
        {
            string result = this.strEffectiveDate;
            return result;
        }

        public string get_ExpirationDate()
        {
            string result = this.strExpirationDate;
            return result;
        }

        public string get_Format()
        {
            string result = this.strFormat;
            return result;
        }

        public string get_FingerPrint()
        {
            string result = this.strFingerPrint;
            return result;
        }

        public string get_KeyAlgorithm()
        {
            string result = this.strKeyAlgorithm;
            return result;
        }

        public string get_KeyAlgorithmParameters()
        {
            string result = this.strKeyAlgorithmParameters;
            return result;
        }

        public string get_PublicKey()
        {
            string result = this.strPublicKey;
            return result;
        }

        public string get_RawCertData()
        {
            string result = this.strRawCertData;
            return result;
        }

        public string get_SerialNumber()
        {
            string result = this.strSerialNumber;
            return result;
        }

        public string get_Type()
        {
            string result = this.strType;
            return result;
        }

        /// <summary>
        /// The setter stores any string, including null, as given. No format is enforced here or on
        /// the other str properties.
        /// </summary>
        public string strName
        {
            get
            {
                string result = m_strName;
                return result;
            }
            set
            {
                m_strName = value;
            }
        }

        public string strIssuerName
        {
            get
            {
                string result = m_strIssuerName;
                return result;
            }
            set
            {
                m_strIssuerName = value;
            }
        }

        public string strEffectiveDate
        {
            get
            {
                string result = m_strEffectiveDate;
                return result;
            }
            set
            {
                m_strEffectiveDate = value;
            }
        }

        public string strExpirationDate
        {
            get
            {
                string result = m_strExpirationDate;
                return result;
            }
            set
            {
                m_strExpirationDate = value;
            }
        }

        public string strFormat
        {
            get
            {
                string result = m_strFormat;
                return result;
            }
            set
            {
                m_strFormat = value;
            }
        }

        public string strFingerPrint
        {
            get
            {
                string result = m_strFingerPrint;
                return result;
            }
            set
            {
                m_strFingerPrint = value;
            }
        }

        public string strKeyAlgorithm
        {
            get
            {
                string result = m_strKeyAlgorithm;
                return result;
            }
            set
            {
                m_strKeyAlgorithm = value;
            }
        }

        public string strKeyAlgorithmParameters
        {
            get
            {
                string result = m_strKeyAlgorithmParameters;
                return result;
            }
            set
            {
                m_strKeyAlgorithmParameters = value;
            }
        }

        public string strPublicKey
        {
            get
            {
                string result = m_strPublicKey;
                return result;
            }
            set
            {
                m_strPublicKey = value;
            }
        }

        public string strRawCertData
        {
            get
            {
                string result = m_strRawCertData;
                return result;
            }
            set
            {
                m_strRawCertData = value;
            }
        }

        public string strSerialNumber
        {
            get
            {
                string result = m_strSerialNumber;
                return result;
            }
            set
            {
                m_strSerialNumber = value;
            }
        }

        public string strType
        {
            get
            {
                string result = m_strType;
                return result;
            }
            set
            {
                m_strType = value;
            }
        }
    }
}
namespace FENLENOR.SELDEREN064_I2V2_Methods
{
    public sealed partial class ParameterValueStruct : IDisposable
    {
        private string m_name;
        /// <summary>
        /// When GetParameterValuesResp.DecodeXML fills this, it holds a string, int, uint, bool or
        /// DateTime, chosen by the value element's type attribute in ConvertMyXML2Object.
        /// </summary>
        private object m_value;

        public ParameterValueStruct()
        {
        }

        /// <summary>
        /// DefaultValue only informs designers and serializers. It does not initialise the field,
        /// so Name starts as null and Value starts as null.
        /// </summary>
        [System.ComponentModel.Category("ParameterValueStruct")]
        [System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get
            {
                string result = m_name;
                return result;
            }
            set
            {
                m_name = value;
            }
        }

        [System.ComponentModel.Category("ParameterValueStruct")]
        [System.ComponentModel.DefaultValue("")]
        public object Value
        {
            get
            {
                object result = m_value;
                return result;
            }
            set
            {
                m_value = value;
            }
        }

        /// <summary>
        /// Empty, so Dispose(true) has nothing to release for this type.
        /// </summary>
        private void ReleaseResources()
        {
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
namespace Common
{
    internal sealed partial class EmbeddedResource
    {
        /// <summary>
        /// Assigned only by the static constructor, which the runtime runs once before the first
        /// use of any static member of this class.
        /// </summary>
        internal static readonly byte[] ResourceBytes;

        static EmbeddedResource()
        {
            if (ResourceBytes == null)
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // The resource name is the assembly's simple name written twice; an assembly named
                // Demo looks up DemoDemo. If no resource has that name, GetManifestResourceStream
                // returns null, and that null is what gets passed on.
                var stream = assembly.GetManifestResourceStream(assembly.GetName().Name + assembly.GetName().Name);
                ResourceBytes = ResourceDecoder.av(stream);
            }
        }
    }

    internal sealed partial class ResourceDecoder { }
}
namespace FENLENOR.SELDEREN064_I2V2_Methods
{
    /// <summary>
    /// Base for request builders. Subclasses override CreateXML to append their method element
    /// under the body node; the base version adds nothing and reports success.
    /// </summary>
    public class TR064_I2V2_MethodIn : IDisposable
    {
        public TR064_I2V2_MethodIn()
        {
        }

        /// <summary>
        /// Appends one list element under newnodePara, gives it an attribute whose value contains
        /// the entry count, then asks each entry to write its own XML beneath that list element.
        /// The result is the last entry's result, or true for an empty array.
        /// </summary>
        public bool createParameterValueStructList_XML(System.Xml.XmlDocument xmldoc, System.Xml.XmlNode newnodePara, ParameterValueStruct[] listParameter)
        {
            System.Xml.XmlNode listNode;
            bool success = true;

            // Uses prefix at(1), local name at(366) and namespace at(51). at(366) is also the tag
            // that both parameter-list response decoders search for.
            listNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(1), Common.EmbeddedResource.at(366), Common.EmbeddedResource.at(51));
            System.Xml.XmlAttribute attribute = xmldoc.CreateAttribute(Common.EmbeddedResource.at(393), Common.EmbeddedResource.at(410), Common.EmbeddedResource.at(429));
            // With three parameters the value is at(512), then the number 3, then at(555). An
            // empty array puts 0 there and leaves the list element with no children.
            attribute.Value = Common.EmbeddedResource.at(512) + listParameter.GetLength(0) + Common.EmbeddedResource.at(555);
            listNode.Attributes.Append(attribute);
            // The list element is attached before any entry is added, so if an entry fails, the
            // partly filled list stays in the document.
            System.Xml.XmlNode appendedNode = newnodePara.AppendChild(listNode);
            System.Collections.IEnumerator enumerator;
            bool result;
            enumerator = listParameter.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    // listParameter is typed ParameterValueStruct[], so this cast gives null only
                    // for a null entry, and the following call then throws.
                    var parameter = enumerator.Current as ParameterValueStruct;
                    // Stops at the first entry that reports failure. Entries after it are not
                    // written, and false is returned.
                    success = parameter.createXML(xmldoc, listNode);
                    if (!success)
                    {
                        break;
                    }
                }

            result = success;
            return result;
        }

        /// <summary>
        /// The base version returns true and leaves xmlNodebody alone. The overrides in this file
        /// append to the node rather than replacing it.
        /// </summary>
        public virtual bool CreateXML(ref System.Xml.XmlNode xmlNodebody, System.Xml.XmlDocument xmldoc)
        {
            bool result = true;
            return result;
        }

        private void ReleaseResources()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Base for response decoders. It supplies the value conversion and name check that
    /// GetParameterValuesResp and GetParameterNamesResp call while decoding.
    /// </summary>
    public class TR064_I2V2_MethodResponse : IDisposable
    {
        public TR064_I2V2_MethodResponse()
        {
        }

        /// <summary>
        /// The base version accepts any document without reading it.
        /// </summary>
        public virtual bool DecodeXML(System.Xml.XmlDocument xmlDocResp)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Chooses a conversion by an exact, case-sensitive match of the element's at(558)
        /// attribute against five fixed type strings. On success obj is replaced. On a conversion
        /// error or an unknown type it returns false, and obj keeps the value it had on entry.
        /// </summary>
        public bool ConvertMyXML2Object(System.Xml.XmlNode xStructElement, ref object obj)
        {
            System.Xml.XmlNode typeAttribute;
            bool success = true;

            // GetNamedItem returns null when the attribute is absent, and reading Value then
            // throws, so every element passed in must carry this attribute.
            typeAttribute = xStructElement.Attributes.GetNamedItem(Common.EmbeddedResource.at(558));
            if (string.Equals(typeAttribute.Value, Common.EmbeddedResource.at(251)))
            {
                // The text type is taken as is, including an empty string.
                obj = xStructElement.InnerText;
            }
            else if (string.Equals(typeAttribute.Value, Common.EmbeddedResource.at(303)))
            {
                try
                {
                    // Parses in base 10: "42" gives 42, while "4x" throws and is caught, so the
                    // method returns false.
                    obj = System.Convert.ToInt32(xStructElement.InnerText, 10);
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            else if (string.Equals(typeAttribute.Value, Common.EmbeddedResource.at(272)))
            {
                try
                {
                    // Accepts values above the int range, up to 4294967295. Text that does not
                    // parse as a base-10 unsigned number is caught and returns false.
                    obj = System.Convert.ToUInt32(xStructElement.InnerText, 10);
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            else if (string.Equals(typeAttribute.Value, Common.EmbeddedResource.at(318)))
            {
                try
                {
                    // This type arrives as an integer. 0 and 1 are mapped through the strings
                    // at(575) and at(122). Any other integer, such as 2, matches no case, leaves
                    // obj unchanged and still returns true.
                    int intValue = System.Convert.ToInt32(xStructElement.InnerText);
                    switch (intValue)
                    {
                        case 0:
                            obj = System.Convert.ToBoolean(Common.EmbeddedResource.at(575));
                            break;
                        case 1:
                            obj = System.Convert.ToBoolean(Common.EmbeddedResource.at(122));
                            break;
                    }
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            else if (string.Equals(typeAttribute.Value, Common.EmbeddedResource.at(341)))
            {
                try
                {
                    System.DateTime dateTime;
                    // XmlDateTimeSerializationMode.Utc converts the parsed time to UTC, so the
                    // stored DateTime has Kind Utc.
                    dateTime = System.Xml.XmlConvert.ToDateTime(xStructElement.InnerText, System.Xml.XmlDateTimeSerializationMode.Utc);
                    obj = dateTime;
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            else
            {
                // An unknown type name is written to the console with the element text, and false
                // is returned.
                Console.WriteLine(Common.EmbeddedResource.at(623), typeAttribute.Value, Common.EmbeddedResource.at(652), xStructElement.InnerText);
                success = false;
            }

            bool result = success;
            return result;
        }

        /// <summary>
        /// Cuts the name at its last dot: "A.B.C" gives "A.B", "A.B." gives "A.B" and ".X" gives an
        /// empty string. A name with no dot returns false and leaves strObjectName unchanged. The
        /// decoders use this as their test that a Name is valid.
        /// </summary>
        public bool GetObjectName(string strParameter, ref string strObjectName)
        {
            bool found = false;

            int lastDot = strParameter.LastIndexOf('.');
            if (lastDot != -1)
            {
                strObjectName = strParameter.Substring(0, lastDot);
                found = true;
            }
            else
            {
                found = false;
            }

            bool result = found;
            return result;
        }

        private void ReleaseResources()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Writable starts false until DecodeXML sets it.
    /// </summary>
    public sealed class ParameterInfoStruct
    {
        private string m_name;
        private bool m_writable;

        public ParameterInfoStruct()
        {
        }

        [System.ComponentModel.Category("ParameterInfoStruct")]
        [System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get
            {
                string result = m_name;
                return result;
            }
            set
            {
                m_name = value;
            }
        }

        [System.ComponentModel.Category("ParameterInfoStruct")]
        [System.ComponentModel.DefaultValue("")]
        public bool Writable
        {
            get
            {
                bool result = m_writable;
                return result;
            }
            set
            {
                m_writable = value;
            }
        }
    }

    /// <summary>
    /// A request with no arguments; its method element has no children.
    /// </summary>
    public sealed class GetRPCMethodsIN : TR064_I2V2_MethodIn
    {
        public GetRPCMethodsIN()
        {
        }

        public override bool CreateXML(ref System.Xml.XmlNode xmlNodebody, System.Xml.XmlDocument xmldoc)
        {
            bool result;

            // at(1) and at(51) are the prefix and namespace used for every method element in this
            // file; only the local name, here at(667), differs.
            System.Xml.XmlNode methodNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(1), Common.EmbeddedResource.at(667), Common.EmbeddedResource.at(51));
            System.Xml.XmlNode appendedNode = xmlNodebody.AppendChild(methodNode);
            result = true;
            return result;
        }

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// Releases this level first, and the finally block still runs the base cleanup if
        /// ReleaseResources throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    public sealed class GetRPCMethodsResp : TR064_I2V2_MethodResponse
    {
        private string[] m_methodList;

        public GetRPCMethodsResp()
        {
        }

        [System.ComponentModel.Category("GetRPCMethodsResponse")]
        [System.ComponentModel.DefaultValue("")]
        public string[] MethodList
        {
            get
            {
                string[] result = m_methodList;
                return result;
            }
            set
            {
                m_methodList = value;
            }
        }

        /// <summary>
        /// Copies the array reference, not the elements. Both objects then share one array, so a
        /// change to an element shows in both.
        /// </summary>
        public void CopyData(GetRPCMethodsResp source)
        {
            this.MethodList = source.MethodList;
        }

        /// <summary>
        /// Needs exactly one element named at(694) anywhere in the document. With zero or several,
        /// MethodList is left unchanged and false is returned.
        /// </summary>
        public override bool DecodeXML(System.Xml.XmlDocument xmlDocResp)
        {
            int index;
            bool success = false;
            System.Xml.XmlNodeList nodeList = xmlDocResp.GetElementsByTagName(Common.EmbeddedResource.at(694));
            if (nodeList.Count == 1)
            {
                index = 0;
                System.Xml.XmlNode responseNode = nodeList.Item(0);
                System.Xml.XmlNodeList childNodes = responseNode.ChildNodes;
                // Sized to every child node, not only elements, so any text or comment children
                // the document keeps each take a slot holding their own InnerText.
                this.MethodList = new string[childNodes.Count];
                System.Collections.IEnumerator enumerator;
                enumerator = childNodes.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        this.MethodList.SetValue(((System.Xml.XmlNode)enumerator.Current).InnerText.ToString(), index);
                        index++;
                    }

                // Success does not depend on the entries. A response element with no children
                // gives an empty array and true.
                success = true;
            }
            else
            {
                success = false;
            }

            bool result = success;
            return result;
        }

        private void ReleaseResources()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
namespace FENLENOR.SELDEREN064_I2V2_Methods
{
    public sealed class GetParameterNamesResp : TR064_I2V2_MethodResponse
    {
        private ParameterInfoStruct[] m_parameterList;
        /// <summary>
        /// Holds the child count boxed as a ValueType. It counts every child of the list element,
        /// rejected ones included, so it can be larger than the number of filled slots.
        /// </summary>
        private ValueType m_parameterListLength;

        public GetParameterNamesResp()
        {
        }

        [System.ComponentModel.Category("GetParameterNamesResponse")]
        [System.ComponentModel.DefaultValue("")]
        public ParameterInfoStruct[] ParameterList
        {
            get
            {
                ParameterInfoStruct[] result = m_parameterList;
                return result;
            }
            set
            {
                m_parameterList = value;
            }
        }

        [System.ComponentModel.Category("GetParameterNamesResponse")]
        [System.ComponentModel.DefaultValue("")]
        public ValueType ParameterListLength
        {
            get
            {
                ValueType result = m_parameterListLength;
                return result;
            }
            set
            {
                m_parameterListLength = value;
            }
        }

        public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)
        {
            bool expected = true;
            System.Xml.XmlNode childNode;
            ParameterInfoStruct parameterInfo;
            bool valid = true;
            System.Xml.XmlNode listNode;
            int index;
            bool success = false;
            System.Collections.IEnumerator childEnumerator, itemEnumerator;
            // Searches for the same tag, at(366), that createParameterValueStructList_XML writes
            // as its list element; exactly one must exist.
            System.Xml.XmlNodeList listNodes = xmlDocuResp.GetElementsByTagName(Common.EmbeddedResource.at(366));
            if (listNodes.Count == 1)
            {
                success = true;
                index = 0;
                listNode = listNodes.Item(0);
                System.Xml.XmlNodeList childNodes;
                System.Xml.XmlNode itemNode;
                System.Xml.XmlNodeList items = listNode.ChildNodes;
                itemEnumerator = items.GetEnumerator();
                string objectName;
                this.ParameterList = new ParameterInfoStruct[listNode.ChildNodes.Count];
                this.ParameterListLength = listNode.ChildNodes.Count;

                    while (itemEnumerator.MoveNext())
                    {
                        itemNode = itemEnumerator.Current as System.Xml.XmlNode;
                        childNodes = itemNode.ChildNodes;
                        childEnumerator = childNodes.GetEnumerator();
                        parameterInfo = null;
                        objectName = null;
                        childNode = null;
                        // Reset for each item. Only a Name child that contains a dot sets it to
                        // true, so an item that has only a Writable child is rejected.
                        valid = false;

                        parameterInfo = new ParameterInfoStruct();

                        while (childEnumerator.MoveNext())
                        {
                            childNode = (System.Xml.XmlNode)childEnumerator.Current;

                            // The Name must contain a dot. If it does not, this item's remaining
                            // children are skipped and the item is rejected.
                            if (childNode.Name.Equals(Common.EmbeddedResource.at(102)))
                            {
                                parameterInfo.Name = childNode.InnerText;
                                valid = this.GetObjectName(parameterInfo.Name, ref objectName);
                                if (!valid)
                                {
                                    break;
                                }
                            }
                            else if (childNode.Name.Equals(Common.EmbeddedResource.at(715)))
                            {
                                // The Writable text must be exactly at(134) or at(131), the same
                                // two strings GetParameterNamesIN writes for NextLevel false and
                                // true.
                                if (childNode.InnerText.Equals(Common.EmbeddedResource.at(134)))
                                {
                                    parameterInfo.Writable = false;
                                }
                                else if (childNode.InnerText.Equals(Common.EmbeddedResource.at(131)))
                                {
                                    parameterInfo.Writable = true;
                                }
                                else
                                {
                                    // A bad Writable does not stop the loop. valid ends as set by
                                    // the last child that changed it, so a later good Name sets it
                                    // back to true, while a bad Writable after the Name leaves the
                                    // item rejected.
                                    valid = false;
                                }
                            }
                            else
                            {
                                valid = false;
                            }
                        }

                        // Accepted items are packed from index 0. A rejected item leaves a null
                        // slot at the end and makes the result false, but later items are still
                        // decoded. Example: three items with the second rejected give [first,
                        // third, null], and the call returns false.
                        if (expected == valid)
                        {
                            this.ParameterList.SetValue(parameterInfo, index);
                            index++;
                        }
                        else
                        {
                            success = false;
                        }
                    }
            }
            else
            {
                success = false;
            }

            bool result = success;
            return result;
        }

        private void ReleaseResources()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    public sealed class GetParameterNamesIN : TR064_I2V2_MethodIn
    {
        private string m_parameterPath;
        private bool m_nextLevel;

        public GetParameterNamesIN()
        {
        }

        [System.ComponentModel.Category("GetParameterNames")]
        [System.ComponentModel.DefaultValue("")]
        public string ParameterPath
        {
            get
            {
                string result = m_parameterPath;
                return result;
            }
            set
            {
                m_parameterPath = value;
            }
        }

        [System.ComponentModel.Category("GetParameterNames")]
        [System.ComponentModel.DefaultValue("")]
        public bool NextLevel
        {
            get
            {
                bool result = m_nextLevel;
                return result;
            }
            set
            {
                m_nextLevel = value;
            }
        }

        /// <summary>
        /// Appends the method element at(732) under xmlNodebody, then gives it two children in
        /// order: the path element at(767) and the next-level element at(794). Always returns true.
        /// </summary>
        public override bool CreateXML(ref System.Xml.XmlNode xmlNodebody, System.Xml.XmlDocument xmldoc)
        {
            bool expected = true;
            System.Xml.XmlNode nextLevelNode, pathNode, methodNode;
            System.Xml.XmlAttribute typeAttribute, pathTypeAttribute;
            bool result;
            bool success = true;
            methodNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(1), Common.EmbeddedResource.at(732), Common.EmbeddedResource.at(51));
            System.Xml.XmlNode appendedNode = xmlNodebody.AppendChild(methodNode);
            pathNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(1), Common.EmbeddedResource.at(767), Common.EmbeddedResource.at(51));
            // ParameterPath is written as given. Its type attribute gets the value at(251), which
            // is the value ConvertMyXML2Object treats as its text type.
            pathNode.InnerText = this.ParameterPath;
            // Three-argument overload: prefix at(152), local name at(159) and namespace at(168).
            pathTypeAttribute = xmldoc.CreateAttribute(Common.EmbeddedResource.at(152), Common.EmbeddedResource.at(159), Common.EmbeddedResource.at(168));
            pathTypeAttribute.Value = Common.EmbeddedResource.at(251);
            System.Xml.XmlAttribute appendedPathAttribute = pathNode.Attributes.Append(pathTypeAttribute);
            methodNode.AppendChild(pathNode);
            nextLevelNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(1), Common.EmbeddedResource.at(794), Common.EmbeddedResource.at(51));
            // NextLevel is written as at(131) for true and at(134) for false.
            // GetParameterNamesResp accepts the same pair for Writable.
            if (expected == this.NextLevel)
            {
                nextLevelNode.InnerText = Common.EmbeddedResource.at(131);
            }
            else
            {
                nextLevelNode.InnerText = Common.EmbeddedResource.at(134);
            }

            // Two-argument overload: qualified name at(558), which is the attribute name
            // ConvertMyXML2Object reads, in namespace at(168). Its value is at(813).
            typeAttribute = xmldoc.CreateAttribute(Common.EmbeddedResource.at(558), Common.EmbeddedResource.at(168));
            typeAttribute.Value = Common.EmbeddedResource.at(813);
            System.Xml.XmlAttribute appendedTypeAttribute = nextLevelNode.Attributes.Append(typeAttribute);
            methodNode.AppendChild(nextLevelNode);
            result = success;
            return result;
        }
    }

    public sealed class GetParameterValuesResp : TR064_I2V2_MethodResponse
    {
        private ParameterValueStruct[] m_parameterList;
        private ValueType m_parameterListLength;

        public GetParameterValuesResp()
        {
        }

        [System.ComponentModel.Category("GetParameterValuesResponse")]
        [System.ComponentModel.DefaultValue("")]
        public ParameterValueStruct[] ParameterList
        {
            get
            {
                ParameterValueStruct[] result = m_parameterList;
                return result;
            }
            set
            {
                m_parameterList = value;
            }
        }

        [System.ComponentModel.Category("GetParameterValuesResponse")]
        [System.ComponentModel.DefaultValue("")]
        public ValueType ParameterListLength
        {
            get
            {
                ValueType result = m_parameterListLength;
                return result;
            }
            set
            {
                m_parameterListLength = value;
            }
        }

        /// <summary>
        /// Decodes each item of the single at(366) list into a ParameterValueStruct with a dotted
        /// Name and a Value converted by ConvertMyXML2Object. Accepted items are packed from index
        /// 0, as in GetParameterNamesResp, but the returned flag follows the separate rules noted
        /// below.
        /// </summary>
        public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)
        {
            bool expected = true;
            bool success = false;
            bool valid;
            // Set once any item is rejected. From then on, a successfully converted Value sets
            // success to false instead of true.
            bool rejected = false;
            ParameterValueStruct parameterValue;
            System.Xml.XmlNode childNode;
            int index;
            System.Xml.XmlNodeList items;
            System.Collections.IEnumerator childEnumerator, itemEnumerator;
            System.Xml.XmlNodeList listNodes = xmlDocuResp.GetElementsByTagName(Common.EmbeddedResource.at(366));
            if (listNodes.Count == 1)
            {
                items = listNodes.Item(0).ChildNodes;
                // With zero items the array is empty, and because nothing raises success, the call
                // returns false.
                this.ParameterList = new ParameterValueStruct[items.Count];
                itemEnumerator = items.GetEnumerator();
                // Counts all items, including any that are rejected later.
                this.ParameterListLength = items.Count;
                index = 0;
                // valid starts false here and again for each item, so a childless item is
                // rejected.
                valid = false;

                    while (itemEnumerator.MoveNext())
                    {
                        System.Xml.XmlNodeList childNodes;
                        System.Xml.XmlNode itemNode = (System.Xml.XmlNode)itemEnumerator.Current;
                        childNodes = itemNode.ChildNodes;
                        string objectName = null;
                        parameterValue = null;
                        childEnumerator = childNodes.GetEnumerator();
                        parameterValue = new ParameterValueStruct();
                        valid = false;

                            while (childEnumerator.MoveNext())
                            {
                                childNode = (System.Xml.XmlNode)childEnumerator.Current;

                                // A Name with no dot clears success and skips the rest of this
                                // item's children.
                                if (childNode.Name.Equals(Common.EmbeddedResource.at(102)))
                                {
                                    parameterValue.Name = childNode.InnerText;
                                    valid = this.GetObjectName(parameterValue.Name, ref objectName);
                                    if (!valid)
                                    {
                                        success = false;
                                        break;
                                    }
                                }
                                else if (childNode.Name.Equals(Common.EmbeddedResource.at(111)))
                                {
                                    // Value child: a failed conversion clears success and skips
                                    // the rest of the item. A good conversion stores the object
                                    // and sets success to !rejected.
                                    object convertedValue = null;
                                    valid = this.ConvertMyXML2Object(childNode, ref convertedValue);
                                    if (valid)
                                    {
                                        parameterValue.Value = convertedValue;
                                        success = !rejected;
                                    }
                                    else
                                    {
                                        success = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // An unrecognised child sets success to true but clears valid.
                                    // Unless a later Name or Value child sets valid again, the
                                    // item is rejected and success drops back to false.
                                    success = true;
                                    valid = false;
                                }
                            }

                        // Worked case: item one has a dotted Name and a good Value, so success
                        // becomes true and the item is stored at 0. Item two has the Name "c" with
                        // no dot, so it is rejected, rejected becomes true, and the call returns
                        // false with [item one, null]. An item with only a valid Name is stored
                        // but does not raise success.
                        if (expected == valid)
                        {
                            this.ParameterList.SetValue(parameterValue, index);
                            index++;
                        }
                        else
                        {
                            rejected = true;
                            success = false;
                        }
                    }
            }
            else
            {
                success = false;
            }

            bool result = success;
            return result;
        }

        private void ReleaseResources()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
