using System;
using System.Diagnostics;
using Welvetro.MSystemHlp.OS;

namespace MCommon.NMNetwAdaptAdminHelper
{
    /// <summary>
    /// In this Class are the common static functions for start and use the external Process NMNetwAdaptAdmin.exe
    /// </summary>
    public class NMNetwAdaptAdminHelper
    {
        /// <summary>
        /// Enable or disableto NW Adapter
        /// </summary>
        /// <param name="acticate">true = enable , false= disable </param>
        /// <param name="DeviceID">network adapter id</param>
        /// <returns>retuns by call of external Prozess</returns>
        public static NMNetwAdaptAdmin_ReturnValues EnableNWAdapter(bool acticate, string DeviceID)
        {
            // Each switch is wrapped in its own double quotes. SafeArgument strips inner quotes so
            // a device id cannot end a quoted argument early. bool.ToString() gives "True" or
            // "False".
            string arguements = "\"/EnableNwAdapter\" " +
                            "\"/DeviceGuid:" + SafeArgument(DeviceID) + "\"" + " \"/Activate:" + acticate.ToString() + "\"";
            NMNetwAdaptAdmin_ReturnValues ret = CallAdminProcess(arguements);
            return ret;
        }
        /// <summary>
        /// Sets the network adapter to an DHCP Adapter
        /// </summary>
        /// <param name="acticate">true = enable , false= disable </param>
        /// <param name="DeviceGuid">network adapter id</param>
        /// <returns>retuns by call of external Prozess</returns>
        public static NMNetwAdaptAdmin_ReturnValues EnableNWAdapterDHCP(bool acticate, string DeviceGuid)
        {
            // The acticate parameter is not passed on. This call only ever sends /EnableDHCP.
            string arguements = "\"/EnableDHCP\" " +
                            "\"/DeviceGuid:" + SafeArgument(DeviceGuid) + "\"";
            NMNetwAdaptAdmin_ReturnValues ret = CallAdminProcess(arguements);
            return ret;
        }

        /// <summary>
        /// Opens the TCPIP Properties Dialog
        /// </summary>
        /// <param name="DeviceGuid">network adapter id</param>
        /// <param name="windowhandle">the handle to the current window </param>
        /// <returns>retuns by call of external Prozess</returns>
        public static NMNetwAdaptAdmin_ReturnValues OpenTCPIPPropertiesDialog(string DeviceGuid, string windowhandle)
        {
            string arguements = "\"/OpenTcpIpPropertiesDlg\" " + 
                                "\"/DeviceGuid:" + SafeArgument(DeviceGuid) + "\" \"/WindowHandle:" + SafeArgument(windowhandle) + "\"";
            NMNetwAdaptAdmin_ReturnValues ret = CallAdminProcess(arguements);
            return ret;
        }

        /// <summary>
        /// Removes characters that could break out of a quoted command line argument.
        /// </summary>
        private static string SafeArgument(string value)
        {
            // A null value passes through, and the string concatenation turns it into an empty
            // value after the switch name.
            if (value == null)
            {
                return value;
            }
            // Trailing backslashes are removed because a backslash directly before the closing
            // quote would escape it. For example, abc\ becomes abc, giving "/DeviceGuid:abc".
            return value.Replace("\"", string.Empty).TrimEnd('\\');
        }

	    private static NMNetwAdaptAdmin_ReturnValues CallAdminProcess(string arguements)
	    {
	        NMNetwAdaptAdmin_ReturnValues ret = NMNetwAdaptAdmin_ReturnValues.Unknown_Failure;
	        ProcessStartInfo startInfo = null;
	        Process exeProcess = null;
	        bool started = false;

            try
            {
                startInfo = new ProcessStartInfo();
                startInfo.CreateNoWindow = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                // The helper is started by its full path in the program's folder, so the caller's
                // current directory cannot supply another file; a missing file shows up as native
                // error 2.
                startInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Netzmanager_Adapter_Verwaltung.exe");
                startInfo.Arguments = arguements;
                startInfo.RedirectStandardOutput = false;

                // start the process in the background
                startInfo.UseShellExecute = true;

                if (!OSInfo.IsAdmin())
                {
                    // demand the admin start choice
                    startInfo.Verb = "runas";
                }
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                exeProcess = new Process();
                exeProcess.StartInfo = startInfo;
                started = exeProcess.Start();
                // The wait is capped at 10 seconds. If the helper is still running after that,
                // HasExited is false and the result stays Unknown_Failure.
                exeProcess.WaitForExit(10000);
            }
            catch(System.ComponentModel.Win32Exception cex)
            {
                // 1223 is the Win32 code for a cancelled operation, which occurs here when the
                // user declines the elevation prompt. 2 is file not found.
                if (cex.NativeErrorCode == 1223)
                {
                    ret = NMNetwAdaptAdmin_ReturnValues.UserBreak;
                }
                else if (cex.NativeErrorCode == 2)
                {
                    ret = NMNetwAdaptAdmin_ReturnValues.ExeNotFound;
                }
                else
                {
                    ret = NMNetwAdaptAdmin_ReturnValues.Unknown_Failure;
                }
            }
            catch (Exception )
            {
                ret = NMNetwAdaptAdmin_ReturnValues.Unknown_Failure;
            }
            // In effect this branch runs only while ret is still Unknown_Failure. The helper's
            // exit code is then cast directly to the return enum, so the helper's exit codes must
            // match that enum's values.
            if (ret != NMNetwAdaptAdmin_ReturnValues.UserBreak && ret == NMNetwAdaptAdmin_ReturnValues.Unknown_Failure && ret != NMNetwAdaptAdmin_ReturnValues.ExeNotFound)
            {
                if (exeProcess != null && started)
                {
                    if (exeProcess.HasExited)
                    {
                        ret = (NMNetwAdaptAdmin_ReturnValues)exeProcess.ExitCode;    
                    }
                }
                else
                {
                    ret = NMNetwAdaptAdmin_ReturnValues.Unknown_Failure;
                }
             }

        return ret;
	    }
    }
}
