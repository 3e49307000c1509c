/*
 * Wraps a native device handle as an ITOTR64Device. Each method forwards to the matching
 * Module.TOTR64Device3_ function with DeviceHandle added as the last argument, and returns that
 * function's integer result unchanged. Init fills the handle through a ref argument, and every
 * later call passes it by value, so Init comes first.
 */
namespace RouterConfigs
{
	using System;

	using Welvetro.RtrAgent;

	internal sealed class LegacyRouterDevice : ITOTR64Device
	{
		/// <summary>
		/// Written by Init; until then it holds the default IntPtr value.
		/// </summary>
		public IntPtr DeviceHandle;

		public LegacyRouterDevice()
		{
		}

		public int Init(bool traceOn)
		{
			int nRet = Module.TOTR64Device3_Init(ref DeviceHandle, traceOn);
			return nRet;
		}

		/// <summary>
		/// The three code methods return fixed values equal to the fields of ResultCodes.
		/// </summary>
		public int ERROR_SUCCESS()
		{
			return 0;
		}

		public int ERROR_FILE_NOT_FOUND()
		{
			return 2;
		}

		public int ERROR_INVALID_INDEX()
		{
			return 1413;
		}

		public int FindRouterEx(string gatewayIP, int duration)
		{
			int nRet = Module.TOTR64Device3_FindRouterEx(gatewayIP, duration, DeviceHandle);
			return nRet;
		}

		public int FindRouterExEx(string gatewayIP, string adapterIP, int duration)
		{
			int nRet = Module.TOTR64Device3_FindRouterExEx(gatewayIP, adapterIP, duration, DeviceHandle);
			return nRet;
		}

		public int GetSSDPData(int iRtrNo, int iType, ref IntPtr lpBuf, ref int iSize)
		{
			int nRet = Module.TOTR64Device3_GetSSDPData(iRtrNo, iType, ref lpBuf, ref iSize, DeviceHandle);
			return nRet;
		}

		public int GetServiceList(int iRtrNo, ref IntPtr pServiceList, ref int dwServiceListLen, ref IntPtr pPort, ref int dwlenIPwPort)
		{
			int nRet = Module.TOTR64Device3_GetServiceList(iRtrNo, ref pServiceList, ref dwServiceListLen, ref pPort, ref dwlenIPwPort, DeviceHandle);
			return nRet;
		}

		public int Cleanup()
		{
			return Module.TOTR64Device3_Cleanup(DeviceHandle);
		}

		public int Break()
		{
			return Module.TOTR64Device3_Break(DeviceHandle);
		}
	}
}
