using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FENLENOR.WANDevice.WANDSLDiagnostics;

namespace FENLENOR.WANDevice.WANDSLDiagnostics
{
	#region LoopDiagnostics
		/// <summary>
		/// Plain holder for loop diagnostic results: five integer values and five values kept as
		/// text. Nothing is parsed or range-checked here, so every value is stored exactly as it is
		/// set.
		/// </summary>
		public sealed class CLoopDiagnosticsResults : IDisposable
		{
			#region private
			private int pnewACTPSDds = 0;
			private int pnewACTPSDus = 0;
			private int pnewACTATPds = 0;
			private int pnewACTATPus = 0;
			private int pnewHLINSCds = 0;
			private string pnewHLINpsds = null;
			private string pnewQLNpsds = null;
			private string pnewSNRpsds = null;
			private string pnewBITSpsds = null;
			private string pnewGAINSpsds = null;
			#endregion

			/// <summary>
			/// get/set NewACTPSDds
			/// </summary>
			[CategoryAttribute("NewLoopDiagnosticsResults"), DefaultValueAttribute("")] 
			public int NewACTPSDds
			{
				get {return pnewACTPSDds;}
				set {pnewACTPSDds = value;}
			}

			/// <summary>
			/// get/set NewACTPSDus
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public int NewACTPSDus
			{
				get {return pnewACTPSDus;}
				set {pnewACTPSDus = value;}
			}

			/// <summary>
			/// get/set NewACTATPds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public int NewACTATPds
			{
				get {return pnewACTATPds;}
				set {pnewACTATPds = value;}
			}

			/// <summary>
			/// get/set NewACTATPus
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public int NewACTATPus
			{
				get {return pnewACTATPus;}
				set {pnewACTATPus = value;}
			}

			/// <summary>
			/// get/set NewHLINSCds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public int NewHLINSCds
			{
				get {return pnewHLINSCds;}
				set {pnewHLINSCds = value;}
			}

			/// <summary>
			/// get/set NewHLINpsds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public string NewHLINpsds
			{
				get {return pnewHLINpsds;}
				set {pnewHLINpsds = value;}
			}

			/// <summary>
			/// get/set NewQLNpsds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public string NewQLNpsds
			{
				get {return pnewQLNpsds;}
				set {pnewQLNpsds = value;}
			}

			/// <summary>
			/// get/set NewSNRpsds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public string NewSNRpsds
			{
				get {return pnewSNRpsds;}
				set {pnewSNRpsds = value;}
			}

			/// <summary>
			/// get/set NewBITSpsds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public string NewBITSpsds
			{
				get {return pnewBITSpsds;}
				set {pnewBITSpsds = value;}
			}
			
			/// <summary>
			/// get/set NewGAINSpsds
			/// </summary>
			[DefaultValueAttribute(""), CategoryAttribute("NewLoopDiagnosticsResults")]
			public string NewGAINSpsds
			{
				get {return pnewGAINSpsds;}
				set {pnewGAINSpsds = value;}
			}
		
			/// <summary>
			/// Holds no resources. The Dispose methods exist only so that instances can be used in
			/// a using block.
			/// </summary>
			private void ReleaseManagedResources()
			{
			}

			/// <summary>
			/// Dispose
			/// </summary>
			/// <param name="bDisposing"></param>
			protected void Dispose( [MarshalAs(UnmanagedType.U1)] bool bDisposing )
			{
				// MarshalAs on this parameter matters only for calls made through interop, where
				// the bool is passed as one byte. A managed call ignores it.
				if( bDisposing )
				{
					ReleaseManagedResources();
				}
			}

			/// <summary>
			/// Dispose
			/// </summary>
			public void Dispose()
			{
				// Call the private Dispose(bool) helper and indicate 
				// that we are explicitly disposing
				Dispose(true);

				// Tell the garbage collector that the object doesn't require any
				// cleanup when collected since Dispose was called explicitly.
				GC.SuppressFinalize(this);
			}
		}
	#endregion
}
