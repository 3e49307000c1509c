namespace Welvetro.RtrAgent
{
	using System.Collections;
	using System.Runtime.InteropServices;
	using System;
	using RouterConfigs;

	/// <summary>
	/// Describes a data structure for accumulating all found SSDP data and services.
	/// </summary>
	/// <remarks>
	/// This implementation has been made in accordance with the .NET Framework standards, 
	/// even if this course of action was not useful because in contrast to all other 
	/// administration classes multiple instances of this class are possible. If the instances are not useful 
	/// this could be changed back to a singleton implementation without any problems.
	/// </remarks>
	public sealed class SSDPDiscover : IDisposable
	{		
   #region Declaration

		/// <summary>
		/// List contains all instances of SSDPDataCnt.
		/// SSDPDataCnt contains and defines a found router and its service list.
		/// </summary>
		private ArrayList arSSDPDataCntList;
		private ITOTR64Device pITOTR64Device = null;

#endregion

#region Constructor and Destructor

		/// <summary>
		/// Constructor of the SSDPDiscover class.
		/// </summary>
		public SSDPDiscover()
		{
			arSSDPDataCntList = null;
		}

		/// <summary>
		/// Releases the resources of the SSDPDiscover object.
		/// </summary>
		private void Destroy()
		{            
            // Break runs before Cleanup so any search still in progress is stopped before the
            // device is released.
            Break();
            Cleanup();
		}		
        
#endregion

#region Services

        /// <summary>
        /// Getter for the member arSSDPDataCntList.
        /// </summary>
        /// <returns>Returns the arSSDPDataCntList.</returns>
        public ArrayList GetSSDPDataCntList()
        {
            return arSSDPDataCntList;
        }

		/// <summary>
		/// Breaks the current activity of the SSDPDiscover object.
		/// </summary>
		/// <returns>Success of the operation.</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool Break()
		{
			if(!(this.pITOTR64Device == null)) 
			{
				// The return value of the device's Break is ignored; this method always reports
				// true.
				int nRetValue = this.pITOTR64Device.Break();
			}
			
			return true;
		}

		/// <summary>
		/// Cleans up the current SSDPDiscover object.
		/// </summary>
		/// <returns>Success of the operation.</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool Cleanup()
		{            
			if(!(this.pITOTR64Device == null)) 
			{
                ITOTR64Device pTemParam1 = this.pITOTR64Device;
                // The field is cleared before the device's own Cleanup runs, so a Break or second
                // Cleanup arriving meanwhile finds no device and does not act on one being torn
                // down.
                this.pITOTR64Device = null;// cleanup should be done before library methods are used
				pTemParam1.Cleanup();
				pTemParam1 = null;
			}

			// Each SSDPDataCnt is disposed only if it implements IDisposable; null entries are
			// skipped. The list itself is not cleared or set to null, so a later search appends to
			// the same list.
			if(null != this.arSSDPDataCntList) 
			{
				if(0 != this.arSSDPDataCntList.Count) 
				{
					for(int nIndex = 0;nIndex < this.arSSDPDataCntList.Count;nIndex++)
					{
						SSDPDataCnt pTSsdpDataCnt = (SSDPDataCnt)this.arSSDPDataCntList[nIndex];
						if(null != pTSsdpDataCnt) 
						{
							IDisposable pDisposeable = pTSsdpDataCnt as IDisposable;
							if(pDisposeable != null)
								pDisposeable.Dispose();
						}
					}
				}

				IDisposable pDisposeable2 = this.arSSDPDataCntList as IDisposable;
				if(pDisposeable2 != null)
					pDisposeable2.Dispose();
			}

			return true;
		}

		/// <summary>
		/// Finds a router.
		/// </summary>
        /// <param name="gatewayIP"></param>
        /// <param name="duration"></param>
        /// <param name="traceOn"></param>
		/// <returns>Success of the operation.</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool FindSSDP(string gatewayIP, int duration, [MarshalAs(UnmanagedType.U1)] bool traceOn)
		{
			bool bReturn = false;

			// 1. Try to create DeviceXP version generic implementation
			// 2. in case of unsufficient machine architecture type use ProcessorArchitecture = x86 DLL generic implementation
			int cbPtr = IntPtr.Size;
            // A pointer size under 8 bytes means a 32-bit process, which is the only case where
            // the legacy device is tried first; a 64-bit process goes straight to
            // TotR64RouterDevice.
            if (cbPtr < 8)
			{
				// Determine the correct system configuration at runtime. Try to use the DeviceXp version first
				// if Windows generates a debug dialog with the message "This version of..."
				// then catch this exception in order to use the DLL dedicated for Desktop environments.
				try
				{                    
					// The created device stays in pITOTR64Device so Break and Cleanup can reach it
					// later, even though the search below already calls its Cleanup.
					pITOTR64Device = new LegacyRouterDevice();
					bReturn = IsTR064SSDPGetServiceList(pITOTR64Device, gatewayIP, duration, traceOn);

					Ouput.WriteLine("[TOTR64DeviceXP.dll]GateWayIP : " + gatewayIP + "FindSSDP() " + ((bReturn == true) ? "SUCCESS": "FAILED"));
				}
				catch(BadImageFormatException ex)
				{
                    Ouput.WriteLine("BadImageFormatException: " + ex.Message.ToString());
					try
					{
                        pITOTR64Device = new TotR64RouterDevice();
						bReturn = IsTR064SSDPGetServiceList(pITOTR64Device, gatewayIP, duration, traceOn);
						
                    }
					catch(BadImageFormatException ex2)
					{
                        Ouput.WriteLine("BadImageFormatException: " + ex2.Message.ToString());
                    }
					catch(Exception ex2)
					{
                        Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex2.Message.ToString());
					}
				}
				catch(Exception ex)
				{
                    Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex.Message.ToString());
				}			
			}
			else
				try
				{
                    pITOTR64Device = new TotR64RouterDevice();
					bReturn = IsTR064SSDPGetServiceList(pITOTR64Device, gatewayIP, duration, traceOn);

					Ouput.WriteLine("[TOTR64Device.dll]GateWayIP: " + gatewayIP + " FindSSDP(): " + ((bReturn == true) ? "SUCCESS": "FAILED"));
				}
				catch(BadImageFormatException ex)
				{
					Ouput.WriteLine("BadImageFormatException: " + ex.Message.ToString());

				}
				catch(Exception ex)
				{                    
					Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex.Message.ToString());
				}

			return (bReturn);
		}

        /// <summary>
        /// Finds a router on the network adapter with the given IP.
        /// </summary>
        /// <param name="gatewayIP"></param>
        /// <param name="strAdapterIP"></param>
        /// <param name="duration"></param>
        /// <param name="traceOn"></param>
        /// <returns>Success of the operation.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool FindSSDPEx(string gatewayIP, string strAdapterIP, int duration, [MarshalAs(UnmanagedType.U1)] bool traceOn)
        {
            bool bReturn = false;           

            // 1. Try to create DeviceXP version generic implementation
            // 2. in case of unsufficient machine architecture type use ProcessorArchitecture = x86 DLL generic implementation
            int cbPtr = IntPtr.Size;

            // Same 32-bit check and fallback order as FindSSDP; only the search call differs by
            // also passing the adapter IP.
            if (cbPtr < 8)
            {
                // Determine the correct system configuration at runtime. Try to use the DeviceXp version first
                // if Windows generates a debug dialog with the message "This version of..."
                // then catch this exception in order to use the DLL dedicated for Desktop environments.
                try
                {
					pITOTR64Device = new LegacyRouterDevice();
                    bReturn = IsTR064SSDPGetServiceListEx(pITOTR64Device, gatewayIP, strAdapterIP, duration, traceOn);

                    Ouput.WriteLine("[TOTR64DeviceXP.dll]GateWayIP: " + gatewayIP + "FindSSDP() " + ((bReturn == true) ? "SUCCESS" : "FAILED"));
                }
                catch (BadImageFormatException ex)
                {
                    Ouput.WriteLine("BadImageFormatException: " + ex.Message.ToString());
                    try
                    {
                        pITOTR64Device = new TotR64RouterDevice();
                        bReturn = IsTR064SSDPGetServiceListEx(pITOTR64Device, gatewayIP, strAdapterIP, duration, traceOn);

                    }
                    catch (BadImageFormatException ex2)
                    {
                        Ouput.WriteLine("BadImageFormatException: " + ex2.Message.ToString());
                    }
                    catch (Exception ex2)
                    {
                        Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex2.Message.ToString());
                    }
                }
                catch (Exception ex)
                {
                    Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex.Message.ToString());
                }
            }
            else
                try
                {
                    pITOTR64Device = new TotR64RouterDevice();
                    bReturn = IsTR064SSDPGetServiceListEx(pITOTR64Device, gatewayIP, strAdapterIP, duration, traceOn);
                    Ouput.WriteLine("[TOTR64Device.dll]GateWayIP: " + gatewayIP + " FindSSDP(): " + ((bReturn == true) ? "SUCCESS" : "FAILED"));
                }
                catch (BadImageFormatException ex)
                {
                    Ouput.WriteLine("BadImageFormatException: " + ex.Message.ToString());

                }
                catch (Exception ex)
                {
                    Ouput.WriteLine("GateWayIP: " + gatewayIP + " Exception: " + ex.Message.ToString());
                }
            return (bReturn);
        }
       

        /// <summary>
        /// Searches the router and collects its SSDP data and service lists.
        /// </summary>
        /// <param name="pITOTR64Device"></param>
        /// <param name="gatewayIP"></param>
        /// <param name="duration"></param>
        /// <param name="traceOn"></param>
        /// <returns>True if at least one service list was found.</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool IsTR064SSDPGetServiceList(ITOTR64Device pITOTR64Device, string gatewayIP, int duration, [MarshalAs(UnmanagedType.U1)] bool traceOn)
		{			
			int nApplicationData = 0;

			int nErrorCode = 0;						
			string strSpecificMsg = null;
			string strServiceList = null;
			string strSsdpServerName = null;
            int nServiceListLen = default(int);

            IntPtr pServiceList = IntPtr.Zero;
            IntPtr pSsdpData = IntPtr.Zero;
			int nSsdpDataLen = 300;			
			int nIndex = 0;
            bool bReturn = false;

			// The list is created on first use and never reset here, so results from repeated
			// searches accumulate.
			if(null == this.arSSDPDataCntList) 
			{
				this.arSSDPDataCntList = new ArrayList();
			}
			nErrorCode = pITOTR64Device.Init(traceOn);
			if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
			{
				// Find router via SSDP. 
				// MSearch broadcast is sent and any respond is recognized. The UTC will not search sub devived.
				// The result of this first SSDP search method call is cached. 

                Ouput.WriteLine(@"TR064SSDP find router with IP: """ + gatewayIP + @""" started with network searching interval = """ + duration);
				// ERROR_FILE_NOT_FOUND is handled separately from other failures: the device is
				// cleaned up with no log line, and false is returned.
				nErrorCode = pITOTR64Device.FindRouterEx(gatewayIP, duration);

				if(pITOTR64Device.ERROR_FILE_NOT_FOUND() == nErrorCode) 
				{
					pITOTR64Device.Cleanup();
				}
				else
				{
					if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
					{
						// Up to 10 devices could be defined in a network.
						// Usually "FritzBox" or Congstar routers will have one device only (see field dwServiceListLen). 
						// Service list is retrieved at first (see field dwServiceListLen)
						for(nIndex = 0;nIndex < 10;nIndex++)
						{
							// Up to 5 service lists could be defined in a device.
							// Usually "FritzBox" or Congstar routers will have 4 services (see field dwServiceListLen). 
							// SSDP header is retrieved at first (see field dwSsdpDataLen)

							nSsdpDataLen	= 300;
							// Data types 1 to 5 are read for each device. Only type 5 is kept, as
							// the SSDP server name; the other types are read and released.
							for(nApplicationData = 1;nApplicationData < 6;nApplicationData++)
							{	
								pSsdpData = IntPtr.Zero;
								try
								{
									nErrorCode = pITOTR64Device.GetSSDPData(nIndex, nApplicationData, ref pSsdpData, ref nSsdpDataLen);
                                    if (nErrorCode == pITOTR64Device.ERROR_INVALID_INDEX())
									{
                                        // This break leaves only the data-type loop; the service
                                        // list for the same device index is still requested.
                                        break;
									}
									else
									{                                        
                                        if ((pSsdpData != IntPtr.Zero) && (0 < nSsdpDataLen))
										{
											// The length is passed explicitly, so the text is not
											// cut at an embedded null and is not read past the
											// returned length.
											strSpecificMsg = Marshal.PtrToStringAnsi(pSsdpData, nSsdpDataLen);
										
											if (nApplicationData == 5)
											{
												// The server name persists across device indices, so
												// a device that returns no type 5 data is stored
												// with the previous device's name.
												strSsdpServerName = strSpecificMsg;
	
												Ouput.WriteLine("ReturnValue: " + nApplicationData + "'\r\n" + strSpecificMsg);
											}
										}
									}
								}
								finally
								{
									if(pSsdpData != IntPtr.Zero)
									{
										// Each buffer from GetSSDPData is freed in finally right
										// after it is read, so an exception while marshalling does
										// not leak it.
										Marshal.FreeHGlobal(pSsdpData);
										pSsdpData = IntPtr.Zero;
									}
								}
							}

							pServiceList = IntPtr.Zero;
							nServiceListLen = 0;

							pSsdpData = IntPtr.Zero;
                            int dwIPwPortLen = 0;
							try
							{
								// Service list should not be null.
								// An empty service lists (0 == dwServiceListLen) is allowed. In this case the field pchServiceList will be null.
								nErrorCode             = pITOTR64Device.GetServiceList(nIndex, ref pServiceList, ref nServiceListLen, ref pSsdpData, ref dwIPwPortLen);
								if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
								{
									// The IP and port text is kept only when its length is
									// non-zero; otherwise strServiceList keeps the value from an
									// earlier device or stays null.
									if (0 != dwIPwPortLen)
									{
										strServiceList = Marshal.PtrToStringAnsi(pSsdpData, dwIPwPortLen);
                                        Ouput.WriteLine("SOAP action: " + strServiceList);
									}

									if(0 == nServiceListLen)
									{
										//an empty service lists (0 == dwServiceListLen) is allowed. In that case the field pchServiceList will be null.

                                        Ouput.WriteLine("No service list found.");
									}
									else
									{
										// The result is true once at least one device returned a
										// non-empty service list. Devices with an empty list are
										// logged and not added.
										bReturn = true;
										strSpecificMsg = Marshal.PtrToStringAnsi(pServiceList, nServiceListLen);
										SSDPDataCnt pSSDPDataCntList = new SSDPDataCnt(strSpecificMsg, strServiceList, strSsdpServerName);
										int nRetValue = this.arSSDPDataCntList.Add(pSSDPDataCntList);
									}
								}
								else 
								{
									if(nErrorCode == pITOTR64Device.ERROR_INVALID_INDEX())
									{
										Ouput.WriteLine(@"Exit loop - InvalidIndex detected");
										// ERROR_INVALID_INDEX marks the end of the found devices,
										// so the device loop stops. Any other error is logged and
										// the next index is tried.
										break;
									}
									else
									{
										Ouput.WriteLine(@"UTC::Error detected [" + nErrorCode);
									}
								}

								// The finally below still runs on continue and break, so both
								// buffers are released on every path.
								continue;
							}
							finally
							{
								// Note. The memory is allocated within the DLL and will be destroyed by the DLL destructor.
								// We may perform a premature deallocation according to the ambiguous MSDN.

								if(pServiceList != IntPtr.Zero)
								{
									// Both buffers are freed with FreeHGlobal, so the library must
									// return them from an allocator compatible with the global
									// heap.
									Marshal.FreeHGlobal(pServiceList);
									pServiceList = IntPtr.Zero;
								}
								if(pSsdpData != IntPtr.Zero)
								{
									Marshal.FreeHGlobal(pSsdpData);
									pSsdpData = IntPtr.Zero;
								}
							}
						}

						// The device is cleaned up on every path out of this method, so a later
						// call must Init it again.
						nErrorCode = pITOTR64Device.Cleanup();
						if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
						{
							Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
						}
					}
					else
					{
						Ouput.WriteLine(@"FindRouterEx failed with error '" + nErrorCode);
						nErrorCode = pITOTR64Device.Cleanup();
						if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
						{
							Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
						}
					}
				}
			}
			else 
			{
				Ouput.WriteLine(@"Router - FindSSDP - Init failed '" + nErrorCode);
				nErrorCode = pITOTR64Device.Cleanup();
				if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
				{
					Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
				}
			}

            return bReturn;
		}

        /// <summary>
        /// Searches the router on the given network adapter and collects its SSDP data and service lists.
        /// </summary>
        /// <param name="pITOTR64Device"></param>
        /// <param name="gatewayIP"></param>
        /// <param name="strAdapterIP"></param>
        /// <param name="duration"></param>
        /// <param name="traceOn"></param>
        /// <returns>True if at least one service list was found.</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool IsTR064SSDPGetServiceListEx(ITOTR64Device pITOTR64Device, string gatewayIP, string strAdapterIP, int duration, [MarshalAs(UnmanagedType.U1)] bool traceOn)
		{
			int nApplicationData = 0;

			int nErrorCode = 0;						
			string strSpecificMsg = null;
			string strServiceList = null;
			string strSsdpServerName = null;
            int nServiceListLen = default(int);

            IntPtr pServiceList = IntPtr.Zero;
            IntPtr pSsdpData = IntPtr.Zero;
			int nSsdpDataLen = 300;			
			int nIndex = 0;

			bool bReturn = false;

			if(null == this.arSSDPDataCntList) 
			{
				this.arSSDPDataCntList = new ArrayList();
			}
			nErrorCode = pITOTR64Device.Init(traceOn);
			if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
			{
				// Find router via SSDP. 
				// MSearch broadcast is sent and any respond is recognized. The UTC will not search sub devived.
				// The result of this first SSDP search method call is cached. 

				Ouput.WriteLine("TR064SSDP find router with IP: " + gatewayIP + " on network adapter with IP: " + strAdapterIP + 
                    " started with network searching interval = " + duration);
                // Same flow as IsTR064SSDPGetServiceList, but the search is bound to the adapter
                // with the given IP.
                nErrorCode = pITOTR64Device.FindRouterExEx(gatewayIP, strAdapterIP, duration);				
               
				if(pITOTR64Device.ERROR_FILE_NOT_FOUND() == nErrorCode) 
				{
					pITOTR64Device.Cleanup();					
				}
				else if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
				{
					// Up to 10 devices could be defined in a network.
					// Usually "FritzBox" or Congstar routers will have one device only (see field dwServiceListLen). 
					// Service list is retrieved at first (see field dwServiceListLen)
					for(nIndex = 0;nIndex < 10;nIndex++)
					{
						// Up to 5 service lists could be defined in a device.
						// Usually "FritzBox" or Congstar routers will have 4 services (see field dwServiceListLen). 
						// SSDP header is retrieved at first (see field dwSsdpDataLen)

						nSsdpDataLen	= 300;
						// Only type 5 of data types 1 to 5 is kept, as the server name, and it
						// carries over to later devices that do not supply one.
						for(nApplicationData = 1;nApplicationData < 6;nApplicationData++)
						{	
							pSsdpData = IntPtr.Zero;
							try
							{
								nErrorCode = pITOTR64Device.GetSSDPData(nIndex, nApplicationData, ref pSsdpData, ref nSsdpDataLen);
                                if (nErrorCode == pITOTR64Device.ERROR_INVALID_INDEX())
								{
                                    break;
								}
								else
								{
                                    if ((pSsdpData != IntPtr.Zero) && (0 < nSsdpDataLen))
									{
										strSpecificMsg = Marshal.PtrToStringAnsi(pSsdpData, nSsdpDataLen);
										if (nApplicationData == 5)
										{
											strSsdpServerName = strSpecificMsg;
											Ouput.WriteLine("ReturnValue: " + nApplicationData + "'\r\n" + strSpecificMsg);
										}
									}
								}
							}
							finally
							{
								if(pSsdpData != IntPtr.Zero)
								{
									Marshal.FreeHGlobal(pSsdpData);
									pSsdpData = IntPtr.Zero;
								}
							}
						}

						pServiceList = IntPtr.Zero;
						nServiceListLen = 0;

						pSsdpData = IntPtr.Zero;
                        int dwIPwPortLen = 0;
						try
						{
							// Service list should not be null.
							// An empty service lists (0 == dwServiceListLen) is allowed. In this case the field pchServiceList will be null.
							nErrorCode             = pITOTR64Device.GetServiceList(nIndex, ref pServiceList, ref nServiceListLen, ref pSsdpData, ref dwIPwPortLen);
							if(pITOTR64Device.ERROR_SUCCESS() == nErrorCode) 
							{
								if (0 != dwIPwPortLen)
								{
									strServiceList = Marshal.PtrToStringAnsi(pSsdpData, dwIPwPortLen);
									Ouput.WriteLine("SOAP action: " + strServiceList);
								}

								if(0 == nServiceListLen)
								{
									//an empty service lists (0 == dwServiceListLen) is allowed. In that case the field pchServiceList will be null.

                                    Ouput.WriteLine("No service list found.");
								}
								else
								{
									bReturn          = true;
									strSpecificMsg   = Marshal.PtrToStringAnsi(pServiceList, nServiceListLen);
									// The SSDPDataCnt is built from the service list, the last seen
									// IP and port text, and the last seen server name.
									SSDPDataCnt pSSDPDataCntList = new SSDPDataCnt(strSpecificMsg, strServiceList, strSsdpServerName);
									int nRetValue = this.arSSDPDataCntList.Add(pSSDPDataCntList);
								}
							}
							else 
							{
								if(nErrorCode == pITOTR64Device.ERROR_INVALID_INDEX())
								{
									Ouput.WriteLine(@"Exit loop - InvalidIndex detected");
									// ERROR_INVALID_INDEX ends the device loop; other errors are
									// logged and the next index is tried.
									break;
								}
								else
								{
									Ouput.WriteLine(@"UTC::Error detected [" + nErrorCode);
								}
							}

							continue;
						}
						finally
						{
							// Note. The memory is allocated within the DLL and will be destroyed by the DLL destructor.
							// We may perform a premature deallocation according to the ambiguous MSDN.

							if(pServiceList != IntPtr.Zero)
							{
								// Buffers are released with FreeHGlobal in finally, which also
								// runs after continue and break.
								Marshal.FreeHGlobal(pServiceList);
								pServiceList = IntPtr.Zero;
							}
							if(pSsdpData != IntPtr.Zero)
							{
								Marshal.FreeHGlobal(pSsdpData);
								pSsdpData = IntPtr.Zero;
							}
						}
					}
					
					nErrorCode = pITOTR64Device.Cleanup();
					if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
					{
						Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
					}
				}
				else
				{
					Ouput.WriteLine(@"FindRouterEx failed with error '" + nErrorCode);
                    nErrorCode = pITOTR64Device.Cleanup();
					if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
					{
						Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
					}
				}
			}
			else 
			{
				Ouput.WriteLine(@"Router - FindSSDP - Init failed '" + nErrorCode);
                nErrorCode = pITOTR64Device.Cleanup();
				if(pITOTR64Device.ERROR_SUCCESS() != nErrorCode) 
				{
					Ouput.WriteLine(@"Router - Cleanup failed '" + nErrorCode);
				}
			}

            return bReturn;
		}

		#endregion

		#region Dispose Shell

		/// <summary>
		/// Implements the protected Dispose method in order to release the resources.
		/// </summary>
		/// <param name="bDisposing">True when called by Dispose()</param>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// Destroy runs only for an explicit Dispose. There is no finalizer, so nothing calls
			// Dispose(false) here.
			if(bDisposing) 
			{
				//Dispose resources
				Destroy();
			}
		}

		/// <summary>
		/// Implements the Dispose method in order to properly destruct the object.
		/// </summary>
		public void Dispose()
		{			
			//Specify that the object has been explicitly disposed.
			Dispose(true);
			//No need for Garbage Collector to finalize this object
			GC.SuppressFinalize(this);		
		}

		#endregion
	}
}
