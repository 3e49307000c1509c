/*
 * Holds the values of a periodic inform setting as plain get/set properties: an enable flag, an
 * interval and a time string, all grouped under one category attribute. The properties do no
 * validation or conversion.
 */
using System;
using System.ComponentModel;
using FENLENOR.InternetGatewayDevice.ManagementServer;

namespace FENLENOR.InternetGatewayDevice.ManagementServer
{
	public sealed class SetPeriodicInformArgs : IDisposable
	{
		private bool pbNewPeriodicInformEnable = false;
		private uint puiNewPeriodicInformInterval = 0;
		/// <summary>
		/// Stays null until a caller sets the time, unlike the flag and interval, which start at
		/// false and zero.
		/// </summary>
		private string pstrNewPeriodicInformTime = null;

		public SetPeriodicInformArgs(){}

		#region Dispose
		private void ReleaseManagedResources()
		{
		}

		protected void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				ReleaseManagedResources();
			}
		}

		[DefaultValue(""), CategoryAttribute("ManagementServer")]
		public bool NewPeriodicInformEnable
		{
			get{ return pbNewPeriodicInformEnable; }
			set{ pbNewPeriodicInformEnable = value; }
		}

		[DefaultValue(""), CategoryAttribute("ManagementServer")]
		public uint NewPeriodicInformInterval
		{
			get{ return puiNewPeriodicInformInterval; }
			set{ puiNewPeriodicInformInterval = value; }
		}

		[DefaultValue(""), CategoryAttribute("ManagementServer")]
		public string NewPeriodicInformTime
		{
			get{ return pstrNewPeriodicInformTime; }
			set{ pstrNewPeriodicInformTime = value; }
		}

		/// <summary>
		/// Runs the disposing path and then suppresses finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
