using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NetFwTypeLib;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro;



namespace MCommon.LocalShare
{
	/// <summary>
	/// Diese Klasse bietet Funktionalität für das manipulieren lokaler Freigaben.
	/// es ist ebenfalls möglich die Freigabe-Aktivitäten der unterschiedlichen Netzwerkumgebungen anzupassen (community/private usw.)
	/// Die Funktionen benötigen allesamt adminrechte, da ein zusätzlicher EXE aufgerufen wird um in den admin-Kontext zu gelangen.
	/// alle angezeigten Kollektionen sind nur für den Zugriff auf die bestehende Funktionalität (Enumeration vorhandener Elemente)
	/// das Anlegen bzw. löschen von Freigaben ist nur mit Hilfe der spezifisch dafür vorgesehenen funktionalitäten möglich
	/// </summary>
    public class LocalShareHelper
    {
        private static object[] SID_Everyone = new object[]{  1 ,  1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0 };


		private const String _printShareFilterStr = "print$";

        #region return code-evaluates
		/// <summary>
		/// Ermittelt eine ausführliche Erklärung für den Rückgabewert bestimmter Funktionen ausführlich.
		/// </summary>
        /// <param name="ret">Wert der LocalShareHelper_ReturnValues-Enum.</param>
		public static String VerboseLocalShareHelper_ReturnValues(LocalShareHelper_ReturnValues ret)
        {
            String returnStr = String.Empty;
            switch (ret)
            {
                case LocalShareHelper_ReturnValues.Success:
                    returnStr = "Die Ausführung wurde erfolgreich abgeschlossen.";
                    break;
                case LocalShareHelper_ReturnValues.Access_Denied:
                    returnStr = "Für die Ausführung sind Administrator-Rechte nötig.";
                    break;
                case LocalShareHelper_ReturnValues.Unknown_Failure:
                    returnStr = "Zum Fehler liegen keine weiteren Informationen vor.";
                    break;
                case LocalShareHelper_ReturnValues.Invalid_Name:
                    returnStr = "Der Name ist ungültig bzw. enthält ungültige Zeichen."; 
                    break;
                case LocalShareHelper_ReturnValues.Invalid_Level:
                    returnStr = "Die Funktion kann auf dem aktuellen Leven nicht ausgeführt werden.";
                    break;
                case LocalShareHelper_ReturnValues.Invalid_Parameter:
                    returnStr = "Die gewünschten Parameter sind ungültig bzw. können nicht umgesetzt werden.";
                    break;
                case LocalShareHelper_ReturnValues.Duplicate_Share:
                    returnStr = "Eine Freigabe mit dem gewünschten Namen existiert bereits und kann deshalb nicht angelegt werden.";
                    break;
                case LocalShareHelper_ReturnValues.Redirected_Path:
                    returnStr = "Ungültiger Pfad (Redirect).";
                    break;
                case LocalShareHelper_ReturnValues.Unknown_Device_or_Directory:
                    returnStr = "Das Gerät bzw. der Pfad ist unbekannt oder nicht zugreifbar.";
                    break;
                case LocalShareHelper_ReturnValues.Net_Name_Not_Found:
                    returnStr = "Der Netzwerkname wurde nicht gefunden."; 
                    break;
                case LocalShareHelper_ReturnValues.InvalidCmdLine:
                    returnStr = "Die Befehlszeile ist ungültig.";
                    break;
                case LocalShareHelper_ReturnValues.UserBreak:
                    returnStr = "Die Ausführung wurde abgebrochen.";
                    break;
                case LocalShareHelper_ReturnValues.Invalid_Path:
                    returnStr = "Der Pfad ist ungültig bzw. enthält ungültige Zeichen.";
                    break;
                case LocalShareHelper_ReturnValues.ExeNotFound:
                    returnStr = "Das auszuführende Programm wurde nicht gefunden.";
                    break;
                case LocalShareHelper_ReturnValues.Path_not_exists:
                    returnStr = "Der angegebene Pfad existiert nicht.";
                    break;
                case LocalShareHelper_ReturnValues.WinFWnotActivated:
                    returnStr = "Die Windows Firewall konnte nicht aktiviert werden.";
                    break;
                case LocalShareHelper_ReturnValues.EnableSharingNotChanged:
                    returnStr = "Die Ordnerfreigabe konnte nicht geändert werden.";
                    break;
            // Values without their own text, including any added to the enum later, fall back to
            // this generic message.
            default:
                    returnStr = "Es ist ein unbekannter nicht beschriebener Rückgabewert aufgetreten.";
                    break;
            }
            return returnStr;
        }    
        #endregion

        #region Class-Members
		
		/// <summary>
		/// Diese Klasse enthält Informationen darüber ob Ordnerfreigaben kommunity- bzw. private Netzwerk erzeugt werden dürfen.
		/// </summary>
		public class SharingStateOtherXP
		{
            /// <summary>
            /// Gibt an ob die Freigabe im publicNetwork aktiv ist.
            /// </summary>
            public System.Nullable<bool> SharingStatePublic;
			/// <summary>
			/// Gibt an ob die Freigabe im privateNetwork aktiv ist.
			/// </summary>
            public System.Nullable<bool> SharingStatePrivate;
			/// <summary>
			/// Gibt an ob die Freigabe im domainNetwork aktiv ist.
			/// </summary>
            public System.Nullable<bool> SharingStateDomain;

            /// <summary>
            /// All three states start as null, meaning unknown until a query fills them in.
            /// </summary>
            public SharingStateOtherXP()
            {
            }
		}                
		#endregion
		#region net category
		/// <summary>
		/// Konvertiert unsere Netzwerk-Kategorie in den entsprechenden Profiltyp der FW.
		/// </summary>
		/// <param name="category">Unsere Kategorie</param>
		/// <param name="profileType">FW Profiltyp</param>
		/// <returns>true falls bekannt - andernfalls false</returns>
		private static  bool ConvertNetworkCategorie2FWProfileType(LocalShareHelper_Network_Category category
                                                                   , out NET_FW_PROFILE_TYPE2_ profileType)
		{
			bool success = true;
            // int.MaxValue is only a placeholder that matches no profile. Callers may use
            // profileType only when the method returned true.
            profileType = (NET_FW_PROFILE_TYPE2_)int.MaxValue;
			switch (category)
			{
				// None and every undefined value report false, so no firewall profile is queried
				// for them.
				case  LocalShareHelper_Network_Category.None:
					success = false;
					break;
				case  LocalShareHelper_Network_Category.privateNetwork:
					profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
					break;
				case LocalShareHelper_Network_Category.publicNetwork:
					profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC;
					break;
				case LocalShareHelper_Network_Category.domainNetwork:
					profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN;
					break;
				default:
					success = false;
					break;
			}
			return  success;
		}
		#endregion
		#region WindowsFirewall (NonXP)
		/// <summary>
		/// Prüft ob die Firewall für die übergebene Netzwerkkategory aktiv ist.
		/// </summary>
		/// <param name="category">Netzwerkkategorie</param>
		/// <returns> true falls die FW aktiv ist , andernfalls false.</returns>
		public static Nullable<bool> IsWindowsFirewallEnabledNonXP(LocalShareHelper_Network_Category category)
		{
            Nullable<bool> isEnabled = null;
			//aus net-category FW-profiletype ableiten
            NET_FW_PROFILE_TYPE2_ profileType;
			bool isEvaluated = ConvertNetworkCategorie2FWProfileType(category, out profileType);
			Type FWPolicy2Type = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
			// The COM object is created outside the try block, so a failure to create it is not
			// turned into null.
			INetFwPolicy2 FWPolicy2 =  (INetFwPolicy2)Activator.CreateInstance(FWPolicy2Type);
			try
			{
			    // For None or an unknown category, the result stays null without asking the
			    // firewall.
			    if (isEvaluated)
			    {
				    isEnabled =  FWPolicy2.get_FirewallEnabled(profileType);
			    }
			}
			catch (UnauthorizedAccessException)
			{
                isEnabled = null;
            }
			catch (COMException)
			{   
                isEnabled = null;
			}
			return  isEnabled;
		}
        #endregion
		#region WindowsFirewall (XP)
        /// <summary>
        /// Stellt den FirewallManager auf XP bereit.
        /// </summary>
        /// <returns>Falls ein Manager nicht angelegt werden kann wird null
        /// zurückgegeben.</returns>
        private static INetFwMgr GetXPFirewallManager()
        {
            INetFwMgr fwMgr = null;
            try
            {
                Type objectType = Type.GetTypeFromCLSID(
                                             new Guid(
                                  "{304CE942-6E39-40D8-943A-B913C40C9CD4}"));
                fwMgr = (INetFwMgr)Activator.CreateInstance(objectType);
            }
            catch (Exception)
            {
                fwMgr = null;
            }


            return fwMgr;
        }


		/// <summary>
		/// Prüft ob der Firewall-dienst aktiv ist.
		/// </summary>
		public static Nullable<bool> IsWindowsFirewallEnabledXP()
		{
			Nullable<bool> isEnabled = null;
			try
			{
				INetFwMgr fwMgr = GetXPFirewallManager();
                if (fwMgr.LocalPolicy.CurrentProfile.FirewallEnabled)
				{
					isEnabled = true;
				}
				else
				{
					isEnabled = false;
				}
			}
			catch (UnauthorizedAccessException)
			{
                isEnabled = null;
            }
			catch (NullReferenceException)
			{
                isEnabled = null;
			}
			catch (COMException)
			{
                isEnabled = null;
			}
			return isEnabled;
		}

		/// <summary>
		/// Prüft allgemenein ob Sharing aktiviert ist.
		/// </summary>
        /// <param name="networkCategory">Community-Netz privat öffentlich.</param>
        /// <returns>True falls aktiv , andernfalls false.</returns>
        public static Nullable<bool> GetSharingStateOtherXP(LocalShareHelper_Network_Category networkCategory)
		{
			Type FWPolicy2Type = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
			INetFwPolicy2 FWPolicy2 =  (INetFwPolicy2)Activator.CreateInstance(FWPolicy2Type);

            Nullable<bool> isEnabled = true;
            // Categories not named below, including None, fall back to the private profile.
            NET_FW_PROFILE_TYPE2_ profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
			switch (networkCategory)
			{
				case LocalShareHelper_Network_Category.domainNetwork:
                    profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN;
					break;
				case LocalShareHelper_Network_Category.privateNetwork:
                    profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
					break;
				case LocalShareHelper_Network_Category.publicNetwork:
                    profileType = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC;
					break;
			}
			try
			{
				isEnabled = FWPolicy2.get_FirewallEnabled(profileType);
				// Sharing is reported as blocked only when the firewall for this profile is on and
				// the given rule group is disabled.
				if (isEnabled == true)
				{
					isEnabled = FWPolicy2.IsRuleGroupEnabled((int)profileType,"@FirewallAPI.dll,-28502");
				}
				else
				{
					// With the firewall off nothing blocks file sharing in this profile, so the
					// state is reported as enabled.
					isEnabled = true;
				}
			}
			catch (UnauthorizedAccessException)
			{
                isEnabled = null;
			}
			catch (NullReferenceException)
			{
                isEnabled = null;
			}
			catch (COMException)
			{
                isEnabled = null;
			}
			return isEnabled;
		}
        /// <summary>
        /// Only the private and public states are filled in, and SharingStateDomain stays null.
        /// </summary>
        public static SharingStateOtherXP GetSharingStateOtherXP()
        {
            LocalShareHelper.SharingStateOtherXP ret = new SharingStateOtherXP();
            ret.SharingStatePrivate = GetSharingStateOtherXP(LocalShareHelper_Network_Category.privateNetwork);
            ret.SharingStatePublic = GetSharingStateOtherXP(LocalShareHelper_Network_Category.publicNetwork);
            return ret;
        }
		/// <summary>
		/// Prüft allgemenein ob Sharing aktiviert ist.
		/// </summary>
		/// <returns>True falls aktiv , andernfalls false.</returns>
        public static Nullable<bool> GetSharingStateXP()
        {
            Nullable<bool> isEnabled = null;
            try
            {
                INetFwMgr fwMgr = GetXPFirewallManager();
                INetFwServices services = fwMgr.LocalPolicy.CurrentProfile.Services;
                foreach (INetFwService svc in services)
                {
                    // Only the first file-and-print service counts. If the profile lists none, the
                    // result stays null.
                    if (svc.Type.Equals(NET_FW_SERVICE_TYPE_.NET_FW_SERVICE_FILE_AND_PRINT))
                    {
                        isEnabled = svc.Enabled;
                        break;
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                isEnabled = null;
            }
            catch (NullReferenceException)
            {
                isEnabled = null;
            }
            catch (COMException)
            {
                isEnabled = null;
            }
            return isEnabled;
        }

		/// <summary>
		/// An/Ausschalten der Freigabe auf XP(allgemein - also alle Freigaben!).
		/// Es wird bei Bedarf die Windows-Firewall angepasst.
		/// </summary>
		/// <param name="acticate">True für Aktivieren , false für deaktivieren.</param>
		/// <param name="switchWinFw">Die Windows-Firewall soll ebenfalls an bzw. abgeschaltet werden</param>
		/// <returns>Siehe descr. Enum</returns>
        public static LocalShareHelper_ReturnValues SetSharingActiveXP(bool acticate
			, bool switchWinFw)
		{
            // acticate and switchWinFw are formatted as "True"/"False", and the tool reads them as
            // the state and the firewall switch.
            string parameter = "\"/EnableALLSharesXP\" "
				+ "\"/State:" + acticate.ToString() + "\" "
				+ "\"/SwitchWinFw:" + switchWinFw.ToString() + "\"";
			LocalShareHelper_ReturnValues ret = CallAdminProcess(parameter);
			return ret;
		}
        ///  <summary>
        ///  An/Ausschalten der Windows-Firewall auf XP.
        ///  </summary>
        ///  <param name="enableFw">True für Aktivieren , false für deaktivieren.</param>
        /// <returns>Siehe descr. Enum</returns>
        public static LocalShareHelper_ReturnValues EnableWinFwXP(bool enableFw)
        {
            // The switch name is sent as its own quoted argument, followed by /SwitchWinFw with
            // "True" or "False".
            string parameter = "\"/EnableWinFwXP\" "
                + "\"/SwitchWinFw:" + enableFw.ToString() + "\"";
            LocalShareHelper_ReturnValues ret = CallAdminProcess(parameter);
            return ret;
        }
		/// <summary>
		/// An/Ausschalten der Freigabe in alle Kategorien (allgemein - also alle Freigaben!).
		/// Es wird bei Bedarf die Windows-Firewall angepasst.
		/// </summary>
		/// <param name="acticate">True für Aktivieren , false für deaktivieren.</param>
		/// <param name="switchWinFw">Die Windows-Firewall soll ebenfalls an bzw. abgeschaltet werden</param>
		/// <remarks>Der Parameter netcategory wird nicht verwendet da beide Kategorien gleichzeitig umgestellt werden</remarks>
        public static LocalShareHelper_ReturnValues SetSharingActiveOtherXP(bool acticate
			, bool switchWinFw, LocalShareHelper_Network_Category category)
		{
            // The category argument is overwritten, so both private and public are always switched
            // together regardless of what was passed.
            category = LocalShareHelper_Network_Category.privateNetwork | LocalShareHelper_Network_Category.publicNetwork; 
            string parameter = "\"/EnableALLSharesOther\" "
				+ "\"/State:" + acticate.ToString() + "\" "
                + "\"/Category:" + category.ToString()+ "\" "
				+ "\"/SwitchWinFw:" + switchWinFw.ToString() + "\"";
			LocalShareHelper_ReturnValues ret = CallAdminProcess(parameter);
			return ret;
		}
        /// <summary>
        /// An/Ausschalten der Windows-Firewall.
        /// </summary>
        /// <param name="enableFw">True für Aktivieren , false für deaktivieren.</param>
        /// <returns>Siehe descr. Enum</returns>
        public static LocalShareHelper_ReturnValues EnableWinFwOtherXP(bool enableFw)
        {
            string parameter = "\"/EnableWinFwOtherXP\" "
                + "\"/SwitchWinFw:" + enableFw.ToString() + "\"";
            LocalShareHelper_ReturnValues ret = CallAdminProcess(parameter);
            return ret;
        }

        public static LocalShareHelper_ReturnValues XPDefaultShareEnable()
        {
            // This call sends no further options, and the tool decides everything for this switch
            // itself.
            string parameter = "\"/XPDefaultShareEnable\"";
            LocalShareHelper_ReturnValues ret = CallAdminProcess(parameter);
            return ret;

        }
        /// <summary>
        /// Prüft ob das Gast-Konto auf  XP aktiv ist und als standard zugriff Gast verwendet wird.
        /// </summary>
        /// <remarks>Eine derartige Prüfung ist nur auf XP erforderlich!</remarks>
        public static LocalShareHelper_ReturnValues IsXPDefaultShareEnabled(out bool enabled)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            try
            {
                // enabled is true only when the call succeeds. On any error code or exception it
                // is set to false together with Unknown_Failure.
                SystemErrorCodes code = UserAccountManagement.IsGuestAccountActiveAndHasLogonRights(out enabled);
                if(code == SystemErrorCodes.SE_NO_ERROR )
                {
                ret = LocalShareHelper_ReturnValues.Success;
                }
                else
                {
                    ret = LocalShareHelper_ReturnValues.Unknown_Failure;
                    enabled = false;
                    return ret;

                }
            }
            catch (Exception)
            {
                ret = LocalShareHelper_ReturnValues.Unknown_Failure;
                enabled = false;
            }
            return ret;

        }

        #endregion
        #region Create/Modify/Delete LocalShare
        /// <summary>
        /// Anlegung einer imAuOS Anwendung für das zugriffsrecht als PRINT$ Freigabe.
        /// </summary>
        /// <param name="Name">der Name (nicht Share-name) des Gerätes.</param>
        /// <param name="ShareName">an die Lizenz angepasster Freigabename (BS-$).</param>
        /// <returns>Siehe descr. Enum.</returns>
        public static LocalShareHelper_ReturnValues CreatePRINT_QUEUEShare(string Name, string ShareName)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;

            ShareName = ShareName.Trim();

            // The share name is checked after trimming, and a name containing any of these
            // characters or left empty is rejected without starting the tool.
            if (ShareName.Contains("\"") || ShareName.Contains("/") || ShareName.Contains("\\") || ShareName.Contains("[") ||
                ShareName.Contains("]") || ShareName.Contains(":") || ShareName.Contains("|") || ShareName.Contains("<") ||
                ShareName.Contains(">") || ShareName.Contains("+") || ShareName.Contains("=") || ShareName.Contains(";") ||
                ShareName.Contains(",") || ShareName.Contains("?") || ShareName.Contains("=") || ShareName.Contains("*") ||
                ShareName.Equals(""))
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            else if (Name != null && !Name.Contains("\"") && ShareName != null)
            {
                string parameter = "\"/CreatePRINTERShare\"" 
                    + " \"/Name:" + Name + "\""
                    + " \"/ShareName:" + ShareName + "\"";
                ret = CallAdminProcess(parameter);
            }
            else
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            return ret;
        }
        /// <summary>
        /// Anlegung einer imAuOS Anwendung für das modifizieren des Zugriffsrechts einer DISK_DRIVE Freigabe.
        /// </summary>
        /// <param name="Name">der Freigabe-name</param>
        /// <param name="accessMask">ACL</param>
        public static LocalShareHelper_ReturnValues ModifyRights_DISK_DRIVEShare(string Name, AccessControlEntryPermissions accessMask)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            // Name is passed inside quotes, so a quote in it would split the argument, and it is
            // rejected.
            if (Name != null && !Name.Contains("\""))
            {
                string parameter = "\"/ModifyRights_DISK_DRIVEShare\" " +
                "\"/Name:" + Name + "\" " +
                "\"/accessMask:" + accessMask.ToString() + "\"";
                ret = CallAdminProcess(parameter);
            }
            else
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            return ret;
        }
        /// <summary>
        /// Änderung der Netzwerk-Kategorie für Vista/Win7
        /// </summary>
        /// <param name="VistaNetworkGuid">Die Guid des Netzwerks.</param>
        /// <param name="networkCategory">Hier ist als Kategorie nur privat netzwerk bzw. öffentlich ung.</param>
        public static LocalShareHelper_ReturnValues VistaNetworkChangeCategory(Guid VistaNetworkGuid
		, LocalShareHelper_Network_Category networkCategory)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            // An empty GUID cannot name a network and is rejected before elevation.
            if (System.Guid.Empty == VistaNetworkGuid)
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            else if (networkCategory == LocalShareHelper_Network_Category.privateNetwork ||
                     networkCategory == LocalShareHelper_Network_Category.publicNetwork ||
                     networkCategory == LocalShareHelper_Network_Category.domainNetwork)
            {
                string parameter = "\"/VistaNetworkChangeCategory\"" +
                " \"/VistaNetworkGuid:" + VistaNetworkGuid.ToString() + "\"" +
                " \"/Category:" + networkCategory.ToString() + "\"";
                ret = CallAdminProcess(parameter);
            }
            return ret;
        }

		/// <summary>
		/// ruft die Imaux-Anwendungen mit Adminrechten auf.
		/// </summary>
		/// <param name="arguements">Konkreter Aufruf der aufgerufenden Anwendung.</param>
		/// <returns>Success bzw. error-code</returns>
        private static LocalShareHelper_ReturnValues CallAdminProcess(string arguements)
        {
            LocalShareHelper_ReturnValues realRetCode = LocalShareHelper_ReturnValues.Unknown_Failure;
            ProcessStartInfo info = null;
            Process proc = null;
            bool started = false;

            try
            {
                info = new ProcessStartInfo();
                info.CreateNoWindow = true;

                info.WorkingDirectory = Environment.CurrentDirectory;
                // The tool is started by its full path in the program's folder, where it is
                // installed, so the caller's current directory cannot supply another file.
                info.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Netzmanager_Freigabe_Verwaltung.exe");
                info.Arguments = arguements;
                info.RedirectStandardOutput = false;
                // UseShellExecute must stay true, because the "runas" verb only takes effect
                // through the shell. That is also why output cannot be redirected.
                info.UseShellExecute = true;
                // Elevation is requested only when the caller is not already an administrator. An
                // elevated caller starts the tool directly, without a prompt.
                if (false == OSInfo.IsAdmin())
                {
                    info.Verb = "runas";
                }
                info.WindowStyle = ProcessWindowStyle.Hidden;
                proc = new Process();
                proc.StartInfo = info;
                started = proc.Start();
                // The wait is capped at 10 000 ms. A tool still running after that leaves
                // HasExited false, and its result is not read.
                proc.WaitForExit(10000);
            }
            catch (System.ComponentModel.Win32Exception win32ex)
            {
                System.ComponentModel.Win32Exception ex = (System.ComponentModel.Win32Exception)win32ex;
                // 1223 is the Win32 "operation cancelled" code, raised when the user declines the
                // elevation prompt. It becomes UserBreak, which the check below leaves untouched.
                if (ex.NativeErrorCode == 1223)//aufruf abgebrochen!
                {
                    realRetCode = LocalShareHelper_ReturnValues.UserBreak;
                }
                else if (ex.NativeErrorCode == 2)
                {
                    realRetCode = LocalShareHelper_ReturnValues.ExeNotFound;
                }
                else
                {
                    realRetCode = LocalShareHelper_ReturnValues.Unknown_Failure;
                }
            }
            catch (Exception)
            {
                realRetCode = LocalShareHelper_ReturnValues.Unknown_Failure;
            }
            

            // Any outcome except UserBreak is replaced by the child's exit code, but only when the
            // child started and has exited. So the tool's exit codes must use the same numbers as
            // LocalShareHelper_ReturnValues. If the 10 s wait ran out, the code from before is
            // kept, which is normally Unknown_Failure.
            if (realRetCode != LocalShareHelper_ReturnValues.UserBreak || realRetCode == LocalShareHelper_ReturnValues.Unknown_Failure)
            {
                if (proc != null)
                {
                    if (started && proc.HasExited)
                    {
                        realRetCode = (LocalShareHelper_ReturnValues)proc.ExitCode;
                    }
                }
                else
                {
                    // The Process object was never built, so no exit code can exist and the result
                    // is forced to Unknown_Failure.
                    realRetCode = LocalShareHelper_ReturnValues.Unknown_Failure;
                }
            }

            return realRetCode;
        }

        /// <summary>
        /// Anlegung einer imAuOS Anwendung für das löschen des imAuOS PRINT$ Freigabe.
        /// </summary>
        /// <param name="ShareName">der an die Lizenz angepasste Freigabename (BS-$).</param>
        /// <returns>Siehe descr. Enum.</returns>
        public static LocalShareHelper_ReturnValues DeletePRINT_QUEUEShare(string ShareName)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            // A quote in the share name would end its quoted argument, so such names are rejected.
            if (ShareName != null && !ShareName.Contains("\""))
            {
                string parameter = "\"/DeletePRINTERShare\" " + "\"/ShareName:" + ShareName + "\"";
                ret = CallAdminProcess(parameter);
            }
            else
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            return ret;
        }

        /// <summary>
        /// Anlegung einer imAuOS Anwendung für das löschen des DISK_DRIVE Freigabe.
        /// </summary>
        /// <param name="Name">der Name der Freigabe</param>
        /// <returns>Siehe descr. Enum.</returns>
        public static LocalShareHelper_ReturnValues DeleteDISK_DRIVEShare(string Name)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            if (Name != null && !Name.Contains("\""))
            {
                string parameter = "\"/Delete_DISK_DRIVEShare\" " + "\"/ShareName:" + Name + "\"";
                ret = CallAdminProcess(parameter);
            }
            else
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            // The share leaves the list of shares created here only when deletion succeeded. A
            // rejected name or a failed call leaves the list unchanged.
            if (ret == LocalShareHelper_ReturnValues.Success)
            {
                RemoveUserCreatedLocalShare(Name);
            }
            return ret;
        }

        /// <summary>
        /// Anlegung einer imAuOS Anwendung für das anlegen der DISK_DRIVE Freigabe.
        /// </summary>
        /// <param name="Path">der Pfad</param>
        /// <param name="Name">der Name der Freigabe</param>
        /// <param name="Description">eine beschreibung</param>
        /// <param name="ShareType">der Typ -ein paar Typabhängigkeiten existieren hier auch (die Datei-spezifischen Freigabetypen)</param>
        /// <param name="accessMask">Erlaubnis</param>
        /// <param name="maxConnectionsNum">maximale Anzahl gleichzeitiger Zugriffe auf diese Freigabe.</param>
        /// <param name="overwrite">Freigabe bei Duplikat-Name akt.</param>
        public static LocalShareHelper_ReturnValues CreateDISK_DRIVEShare(string Path, string Name, string Description
		, ShareType ShareType, AccessControlEntryPermissions accessMask, int maxConnectionsNum, bool overwrite)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Unknown_Failure;

            // Name is trimmed before validation, so names made only of blanks end up empty and are
            // rejected as Invalid_Name. A null Name is not handled here.
            Name = Name.Trim();

            if (Name.Contains("\"") || Name.Contains("/") || Name.Contains("\\") || Name.Contains("[") ||
                Name.Contains("]") || Name.Contains(":") || Name.Contains("|") || Name.Contains("<") ||
                Name.Contains(">") || Name.Contains("+") || Name.Contains("=") || Name.Contains(";") ||
                Name.Contains(",") || Name.Contains("?") || Name.Contains("=") || Name.Contains("*") ||
                Name.Equals(""))
            {
                ret = LocalShareHelper_ReturnValues.Invalid_Name;
            }
            else if (!System.IO.Directory.Exists(Path))
            {

                ret = LocalShareHelper_ReturnValues.Path_not_exists;
            }
            else
            {
                if (Path != null && Name != null)
                {

                    //überflüssige backslashes filtern
                    if (2 > Path.IndexOf("\\"))
                    {
                        ret = LocalShareHelper_ReturnValues.Invalid_Path;
                        return ret;
                    }
                    // Strips trailing backslashes one at a time while the last backslash is the
                    // final character. "C:\data\\" becomes "C:\data", and "C:\" becomes "C:". The
                    // loop stops as soon as the last character is not a backslash.
                    for (int indexOfBackslash = Path.LastIndexOf("\\");
                         indexOfBackslash >= Path.Length - 1; Path = Path.Remove(indexOfBackslash), indexOfBackslash = Path.LastIndexOf("\\"))
                    {
                    }

                    // An empty or missing description becomes a single space, so the tool always
                    // receives a non-empty /Description value.
                    if (Description == null || Description.Equals(""))
                    {
                        Description = " ";
                    }
                    // Double quotes are turned into apostrophes instead of rejected, so the
                    // description cannot end its quoted argument early.
                    Description = Description.Replace("\"", "'");
                    String parameter = "\"/Create_DISK_DRIVEShare\" " +
                        "\"/Path:" + Path + "\"" +
                        " \"/Name:" + Name + "\" " +
                        "\"/Description:" + Description + "\" " +
                        "\"/shType:" + ShareType.ToString() + "\" " +
                        "\"/accessMask:" + accessMask.ToString() + "\" " +
                        "\"/MaxAllowed:" + maxConnectionsNum.ToString() + "\" " +
                        "\"/overwrite:" + overwrite + "\"";

                    ret = CallAdminProcess(parameter);
                }
                else
                {
                    ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
                }
                // The share is recorded as created here only after the tool reported Success. A
                // failed creation never enters the list.
                if (ret == LocalShareHelper_ReturnValues.Success)
                {
                    AddUserCreatedLocalShare(Name);
                }
            }
            return ret;
        }

        /// <summary>
        /// Appends one entry per access rule to the caller's list and never clears it first, so
        /// earlier entries remain. Inherited rules are included, and identities are translated to
        /// account names.
        /// </summary>
        public static LocalShareHelper_ReturnValues GetUserAccessRights4Directory(List<UserAccessRights4Directory> AccessList, string Path)
        {
            LocalShareHelper_ReturnValues ret = LocalShareHelper_ReturnValues.Success;

            try
            {
                // An empty path returns Success with nothing added. A null path throws at Equals
                // and is caught by the SystemException handler as Unknown_Device_or_Directory.
                if (!Path.Equals(""))
                {
                    DirectorySecurity dSecurity = System.IO.Directory.GetAccessControl(Path);
                    AuthorizationRuleCollection acl = dSecurity.GetAccessRules(true, true, typeof(NTAccount));


                    UserAccessRights4Directory tmpAccessRights = null;
                    foreach (FileSystemAccessRule ace in acl)
                    {
                        tmpAccessRights = new UserAccessRights4Directory();
                        tmpAccessRights._IdentityReference = ace.IdentityReference.Value;
                        tmpAccessRights._Pathname = Path;
                        tmpAccessRights._AccessControlType = ace.AccessControlType;
                        tmpAccessRights._FileSystemRights = ace.FileSystemRights;
                        tmpAccessRights._InheritanceFlags = ace.InheritanceFlags;
                        tmpAccessRights._IsInherited = ace.IsInherited;
                        tmpAccessRights._PropagationFlags = ace.PropagationFlags;
                        AccessList.Add(tmpAccessRights);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                ret = LocalShareHelper_ReturnValues.Access_Denied;
            }
            catch (System.IO.IOException)
            {
                ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            }
            catch (ArgumentNullException)
            {
                // The caller's list must not be null. A null list throws at Add before any entry
                // is stored.
                ret = LocalShareHelper_ReturnValues.Invalid_Parameter;
            }
            catch (PlatformNotSupportedException)
            {
                ret = LocalShareHelper_ReturnValues.Unknown_Failure;
            }
            catch (SystemException)
            {
                ret = LocalShareHelper_ReturnValues.Unknown_Device_or_Directory;
            }


            return ret;
        }

        /// <summary>
        /// Divides by 1024 with integer division until the value drops below 1024, so the fraction
        /// is lost. 1536 gives "1 KB", and 5 000 000 000 gives "4 GB".
        /// </summary>
        private static string Convert2DiskSpace(ulong freespace)
        {
            string ret = "";
            string onit = "";
            // index 1 means bytes, and each division moves one unit up.
            int index = 1;

            while (freespace >= 1024)
            {
                freespace /= 1024;
                index++;
            }

            ret = freespace.ToString();

            switch (index)
            {
                case 1: onit = "B"; break;
                case 2: onit = "KB"; break;
                case 3: onit = "MB"; break;
                case 4: onit = "GB"; break;
                case 5: onit = "TB"; break;
                case 6: onit = "PB"; break;
                case 7: onit = "EB"; break;
                case 8: onit = "ZB"; break;
                default: onit = ""; break;
            }
            return ret + " " + onit;
        }
        #endregion

        #region Helper
        /// <summary>
        /// Speichert Freigaben die über mini-OS anlegen wurden in einem Trustee-Bereich und
        /// verweigert anderen Trustee-Usern den Zugriff auf diese Freigaben (nur die Microsoft-Freigaben sind zugänglich)
        /// </summary>
        private static bool AddUserCreatedLocalShare(string name)
        {
            // Returns whatever the list reports, and the caller discards that result.
            return LocalShareUserCreatedList.AddShare(name);
        }

        /// <summary>
        ///  Speichert Freigaben die über mini-OS anlegen wurden in einem Trustee-Bereich und
        ///  verweigert anderen Trustee-Usern den Zugriff auf diese Freigaben (nur die Microsoft-Freigaben sind zugänglich)
        /// </summary>
        private static bool RemoveUserCreatedLocalShare(string name)
        {
            return LocalShareUserCreatedList.RemoveShare(name);
        }
        /// <summary>
        /// Prüft ob Freigaben über minos angelegt wurden
        /// </summary>
        /// <param name="name">Freigabename</param>
        public static bool IsUserCreatedLocalShare(string name)
        {
            // This only reflects the list updated by the create and delete methods of this class.
            return LocalShareUserCreatedList.IsUserShare(name);
        }
        /// <summary>
        /// Erkennt die von Windows gesetzten versteckten Freigaben, die standardmäßig vorhanden sind, 
        /// bzw. beim Anlegen von Druckern erstellt werden
        /// </summary>
        public static bool IsHiddenPrinterShare(string name)
        {
            // This is a prefix match ignoring case, so "PRINT$" and any name that begins with
            // "print$" count as hidden printer shares. A null name is not handled.
            return name.StartsWith(_printShareFilterStr, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Debugging
        /// <summary>
        /// Calls to this method are compiled away unless DEBUG_OUT is defined.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private static void Debugout(String str)
        {
            Trace.WriteLine("Share: " + str);
        }
        #endregion
    }
}
