/*
 * Implements ITOTR64Device by forwarding each call to the matching TOTR64Device_ function on the
 * global Module type, passing m_iIndexInstanceList as the instance handle. Init passes that handle
 * by reference, so it is the only call here that can change it. FindRouterEx, FindRouterExEx,
 * GetSSDPData, GetServiceList, Cleanup and Break pass its current value. Native return codes come
 * back unchanged, and the ERROR_ methods return the SSDPx64Api Constants values for comparison.
 */
using System;
using Welvetro.RtrAgent.SSDPx64Api;

namespace Welvetro.RtrAgent
{
	class TOTR64Device64: ITOTR64Device
	{
		/// <summary>
		/// Starts as IntPtr.Zero; within this class only Init can change it.
		/// </summary>
		public IntPtr m_iIndexInstanceList =  new IntPtr();

		#region implementing ITOTR64Device

		public virtual int Init(bool traceOn)
		{
			int ret;
			ret = global::Module.TOTR64Device_Init( ref m_iIndexInstanceList, traceOn); 
			return ret;
		}

		public virtual int ERROR_SUCCESS() 
		{
			return Constants.ERROR_SUCCESS; 
		}

		public virtual int ERROR_FILE_NOT_FOUND() 
		{
			return Constants.ERROR_FILE_NOT_FOUND; 
		}

		public virtual int ERROR_INVALID_INDEX() 
		{
			return Constants.ERROR_INVALID_INDEX; 
		}

		public virtual int FindRouterEx (string gatewayIP,  int duration) 
		{
			int ret;
			ret = global::Module.TOTR64Device_FindRouterEx(gatewayIP,duration,  m_iIndexInstanceList) ; 
			return ret;
		}	

		public virtual int FindRouterExEx (string gatewayIP, string adapterIP, int duration) 
		{
			int ret;
			ret = global::Module.TOTR64Device_FindRouterExEx(gatewayIP,adapterIP,duration, m_iIndexInstanceList) ; 
			return ret;
		}

		public virtual int GetSSDPData(	int iRtrNo , int iType, ref IntPtr lpBuf, ref int iSize) 
		{
			int ret;
			ret = global::Module.TOTR64Device_GetSSDPData(iRtrNo , iType,ref lpBuf,ref iSize, m_iIndexInstanceList) ; 
			return ret;
		}

		public virtual  int GetServiceList(int iRtrNo, ref System.IntPtr pServiceList, ref int dwServiceListLen, 
			ref IntPtr pPort, ref int dwlenIPwPort) 
		{
			int ret;
			ret = global::Module.TOTR64Device_GetServiceList(iRtrNo, ref pServiceList,ref dwServiceListLen ,ref pPort,ref dwlenIPwPort,m_iIndexInstanceList) ; 
			return ret;
		}

		public virtual int Cleanup() 
		{
			int	ret = global::Module.TOTR64Device_Cleanup(m_iIndexInstanceList);
			return ret;
		}
		
		public virtual int Break() 
		{
			int	ret = global::Module.TOTR64Device_Break(m_iIndexInstanceList);
			return ret;
		}


		#endregion

	}
}
