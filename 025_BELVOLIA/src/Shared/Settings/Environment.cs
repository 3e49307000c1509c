/*
 * Exposes the storage paths of ELBERENEnvironment and builds the file names of the dial protocol
 * and the error assistant protocol under ProgramDataPath on first read, caching them for later
 * calls.
 */
using System;
using Welvetro.MSystemHlp;
using BELVOLIA.Shared;
using ELBEREN.CoreStorage;


namespace BELVOLIA.Shared.Settings
{
	public static class Environment
	{
		public static string ExePath { get { return ELBERENEnvironment.ExePath; } }
		public static string RootPath { get { return ELBERENEnvironment.RootPath; } }
		public static string DataPath { get { return ELBERENEnvironment.DataPath; } }
		public static string ProgramDataPath { get { return ELBERENEnvironment.ProgramDataPath; } }
		/// <summary>
		/// Built on first read and cached, so a later change of ProgramDataPath is not reflected
		/// here.
		/// </summary>
		static string _DialProtocolFileName;
		public static string DialProtocolFileName
		{
			get
			{
				if (_DialProtocolFileName != null)
					return _DialProtocolFileName;
				_DialProtocolFileName = ProgramDataPath + WCommon.LORRAVEXProtocolDial;
				return _DialProtocolFileName;
			}
		}
		static string _ErrorAssistantProtocolFileName;
		public static string ErrorAssistantProtocolFileName
		{
			get
			{
				if (_ErrorAssistantProtocolFileName != null)
					return _ErrorAssistantProtocolFileName;
				// Plain concatenation: the name carries its own leading slash, and ProgramDataPath
				// is used as given.
				_ErrorAssistantProtocolFileName = ProgramDataPath +
					"/LORRAVEXErrorAssistantProtocol" + ".xml";
				return _ErrorAssistantProtocolFileName;
			}
		}
	}

}
