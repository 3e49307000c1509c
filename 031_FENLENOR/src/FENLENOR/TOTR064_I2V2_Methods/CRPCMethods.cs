/*
 * Exposes a device's RPC-method service as one method per remote action. Each action method hands
 * an input message, a response object and an action-name constant from TOTR064Control to the
 * shared httpsoapproxy, along with the control URL and service type stored by the constructor, and
 * returns whatever fault object the proxy gives back. Parameter lists for GetParameterValues and
 * SetParameterValues are first staged in ArrayLists on the input objects through the two Add
 * methods. Those lists are then copied into the arrays that the send methods pass on, so the Add
 * calls must come before the send.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections;
using FENLENOR.SELDEREN064_I2V2_Methods;

namespace FENLENOR.TOTR064_I2V2_Methods
{
	/// <summary>
	/// TOTR064 RPC Methods(V2.0)
	/// </summary>
    public sealed class CRPCMethods : CDeviceService
    {
        /// <summary>
        /// The proxy goes to the base class. bLocked becomes true only after both fields are set,
        /// so the finally block disposes the base only when the try body did not reach its end.
        /// </summary>
        public CRPCMethods(string pstrServiceType, string pstrControlURL, ref CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy)
        {
            bool bLocked = false;
            try
            {
                this.pstrServiceType = pstrServiceType;
                this.pstrControlURL = pstrControlURL;
                bLocked = true;
            }
            finally
            {
                if (!bLocked)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Dispose(true) calls this before disposing the base class. Its body is empty, so the
        /// managed dispose path does only the base class's cleanup.
        /// </summary>
        private void DeleteCSResources()
        {
        }

		//Action GetRPCMethods
        public TR64V2_MethodResponseFault  GetRPCMethods(
								[In, Out] ref GetRPCMethodsResp  GetRPCMethodsResponse)
        {
            // If the proxy call throws, the exception is caught and null is returned, so callers
            // must be ready for a null result as well as a fault object.
            TR64V2_MethodResponseFault result = null;
            try
            {
                // GetRPCMethods takes no arguments, so a fresh empty input message is built on
                // every call.
                GetRPCMethodsIN dummyMessage = new GetRPCMethodsIN();
                result = httpsoapproxy.InvokeSOAPMessage(
                            pstrControlURL,
                            pstrServiceType,
                            TOTR064Control.SZ_GETRPCMETHODS_ACTION,
                            dummyMessage,
                            GetRPCMethodsResponse);

            }
            catch (Exception e)
            {
            }
            return result;
        }
   

		//Action GetParameterNames
        public TR64V2_MethodResponseFault  GetParameterNames( [In]GetParameterNamesIN GetNamesInParam,
								[In, Out] ref GetParameterNamesResp GetNamesResponse)
        {
            // As in GetRPCMethods, an exception from the proxy is caught here, and the method then
            // returns null.
            TR64V2_MethodResponseFault result = null;
            try
            {
            bool bEmptyParam1 = String.IsNullOrEmpty(GetNamesInParam.ParameterPath);
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_GETPARAMETERNAMES_ACTION,
                        GetNamesInParam,
                        GetNamesResponse);

            }
            catch (Exception e)
            {
            }
            return result;
        }
   

		//Action GetParameterValues
        public TR64V2_MethodResponseFault  GetParameterValues([In]GetParameterValuesIN GetValuesInParam,
								[In, Out] ref GetParameterValuesResp GetValuesResponse)
        {
            // ParameterNames is sized from ParameterNamesTmp when it is null or too short. Adding
            // three names through AddGetParameterValuesName gives an array of length 3.
            if(null == GetValuesInParam.ParameterNames || GetValuesInParam.ParameterNames.Length < GetValuesInParam.ParameterNamesTmp.Count)
            {
            GetValuesInParam.ParameterNames = new string[GetValuesInParam.ParameterNamesTmp.Count];
}
// ParameterNamesTmp must be non-null, which means AddGetParameterValuesName has been called at
// least once, or Count throws. When the existing array is longer, only the leading slots are
// overwritten: with a 5-slot array and 3 staged names, indices 0 to 2 get the new names and
// indices 3 and 4 keep their old values.
for(int i = 0; i < GetValuesInParam.ParameterNamesTmp.Count; i++)
{
GetValuesInParam.ParameterNames.SetValue(GetValuesInParam.ParameterNamesTmp[i], i);
}
string[] foo = GetValuesInParam.ParameterNames;
// This method has no catch, so proxy exceptions reach the caller. ParameterNamesTmp is not cleared
// afterwards, so names added for a later call are appended to the ones already sent.
TR64V2_MethodResponseFault result = httpsoapproxy.InvokeSOAPMessage(
            pstrControlURL,
            pstrServiceType,
            TOTR064Control.SZ_GETPARAMETERVALUES_ACTION,
            GetValuesInParam,
            GetValuesResponse);

            return result;
        }

        /// <summary>
        /// Creates the staging list on first use and appends the name as given, with no check for
        /// null or duplicates. The result it returns is always OK and is made here, not by the
        /// device.
        /// </summary>
        public TR64V2_MethodResponseFault AddGetParameterValuesName([In]string NamesIN, [In]GetParameterValuesIN GetValuesInParam)
        {
            if(null == GetValuesInParam.ParameterNamesTmp)
            {
                GetValuesInParam.ParameterNamesTmp = new ArrayList();
            }
            TR64V2_MethodResponseFault method = new TR64V2_MethodResponseFault();
            // set initial method status
            method.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_OK;

            GetValuesInParam.ParameterNamesTmp.Add(NamesIN);

            return method;
        }

        /// <summary>
        /// Wraps the name and value in a ParameterValueStruct and appends it to the staging list.
        /// The value object is stored as passed, without conversion.
        /// </summary>
        public TR64V2_MethodResponseFault AddSetParameterValuesName([In]string SetParamNameIN, [In]object SetParamObj, [In]SetParameterValuesIN SetValuesInParam)
        {
            if(null == SetValuesInParam.ParameterListTmp)
            {
                SetValuesInParam.ParameterListTmp = new ArrayList();
            }

            TR64V2_MethodResponseFault method = new TR64V2_MethodResponseFault();
            // set initial method status
            method.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_OK;

            ParameterValueStruct parameterValueStructTmp = new ParameterValueStruct();
            parameterValueStructTmp.Name = SetParamNameIN;
            parameterValueStructTmp.Value = SetParamObj;
            int i =  SetValuesInParam.ParameterListTmp.Add(parameterValueStructTmp);

            return method;
        }

		//Action SetParameterValues
        public TR64V2_MethodResponseFault  SetParameterValues([In]SetParameterValuesIN SetValuesInParam,
								[In, Out] ref SetParameterValuesResp SetValuesResponse)
        {


            TR64V2_MethodResponseFault result = null;
            // As with GetParameterValues, the array is sized from ParameterListTmp when
            // ParameterList is null or too short. ParameterListTmp must already exist, which
            // AddSetParameterValuesName ensures.
            if(null == SetValuesInParam.ParameterList || SetValuesInParam.ParameterList.Length < SetValuesInParam.ParameterListTmp.Count)
            {
                SetValuesInParam.ParameterList = new ParameterValueStruct[SetValuesInParam.ParameterListTmp.Count];
            }

            ParameterValueStruct parameterValueStructTmpToDelete = null;
            // Entries that are not a ParameterValueStruct, null included, are skipped, but the
            // index still advances, so slots stay aligned with the staging list. For example,
            // staged [a, null, c] in a fresh array gives [a, null, c].
            for(int i = 0; i < SetValuesInParam.ParameterListTmp.Count; i++)
            {
                parameterValueStructTmpToDelete = SetValuesInParam.ParameterListTmp[i] as ParameterValueStruct;
                if(null == parameterValueStructTmpToDelete)continue;
                SetValuesInParam.ParameterList.SetValue(parameterValueStructTmpToDelete, i);
            }
            ParameterValueStruct[] foo = SetValuesInParam.ParameterList;

            // No catch here, so proxy exceptions propagate. ParameterListTmp keeps its entries
            // after the send, as ParameterNamesTmp does.
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_SETPARAMETERVALUES_ACTION,
                        SetValuesInParam,
                        SetValuesResponse);

            return result;
        }
   

		//Action AddObject
        public TR64V2_MethodResponseFault  AddObject([In]AddObjectIN AddObjectInParam,
								[In, Out] ref AddObjectResp AddObjectResponse)
        {
            TR64V2_MethodResponseFault result = null;

            bool bEmptyParam1 = String.IsNullOrEmpty(AddObjectInParam.ObjectName);

            // ObjectName is sent as is, whether or not it is empty. Proxy exceptions propagate to
            // the caller.
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_ADDOBJECT_ACTION,
                        AddObjectInParam,
                        AddObjectResponse);

            return result;
        }
   

		//Action DeleteObject
        public TR64V2_MethodResponseFault  DeleteObject([In]DeleteObjectIN DeleteObjectInParam,
								[In, Out] ref DeleteObjectResp DeleteObjectResponse)
        {
            TR64V2_MethodResponseFault result = null;

		    bool bEmptyParam1 = String.IsNullOrEmpty(DeleteObjectInParam.ObjectName);
            // Built like AddObject: ObjectName goes out unchanged, and exceptions from the proxy
            // are not caught.
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_DELETEOBJECT_ACTION,
                        DeleteObjectInParam,
                        DeleteObjectResponse);

            return result;
        }
   

		//Action Reboot
        public TR64V2_MethodResponseFault  Reboot(
								[In]RebootIN RebootInParam)
        {
            // The caller supplies RebootIN, and any result data comes back only through the
            // returned fault object.
            TR64V2_MethodResponseFault result = null;
            // Reboot has no output arguments, so the base response, which decodes nothing, is passed.
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_REBOOT_ACTION,
                        RebootInParam,
                        new TR064_I2V2_MethodResponse());
            return result;
        }

		//Action FactoryReset
        public TR64V2_MethodResponseFault  FactoryReset()
        {
            TR64V2_MethodResponseFault result = null;
            // FactoryReset takes no arguments and returns none, so an empty input message and the
            // base response are given.
            FactoryResetIn dummyMessage = new FactoryResetIn();
            // Callers pass nothing in. The empty input message and base response built here make
            // up the full request.
            result = httpsoapproxy.InvokeSOAPMessage(
                        pstrControlURL,
                        pstrServiceType,
                        TOTR064Control.SZ_FACTORYRESET_ACTION,
                        dummyMessage,
                        new TR064_I2V2_MethodResponse());

            return result;
        }
   

		/// <summary>
		/// On the managed path, the finally block makes sure base.Dispose(true) still runs if
		/// DeleteCSResources throws. The finalizer path skips local cleanup and only disposes the
		/// base with false.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    this.DeleteCSResources();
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
