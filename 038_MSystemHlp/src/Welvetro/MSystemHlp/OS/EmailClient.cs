using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>The user's default e-mail program (the mail client of the registry) and starting it.</summary>
    public static class EmailClient
    {
        private const string MailKey = @"Software\Clients\Mail";

        /// <summary>Name of the default mail client: the user's choice, else the machine's.</summary>
        public static RegistryError GetDefaultEmailClient(ref string clientName)
        {
            try
            {
                string name = null;
                foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
                {
                    using (RegistryKey key = root.OpenSubKey(MailKey))
                    {
                        if (key != null) name = key.GetValue(null) as string;
                    }
                    if (!string.IsNullOrEmpty(name)) break;
                }
                if (string.IsNullOrEmpty(name)) return RegistryError.REGERR_NOFIND;
                clientName = name;
                return RegistryError.OK;
            }
            catch (Exception)
            {
                return RegistryError.Error_OpenClassesSectionOfRegistryCannotBeOpend;
            }
        }

        /// <summary>Starts the default mail client (its open command), else a mailto: handler.</summary>
        public static bool StartDefaultEmailClient()
        {
            try
            {
                string name = null;
                string command = null;
                if (GetDefaultEmailClient(ref name) == RegistryError.OK)
                {
                    using (RegistryKey cmd = Registry.LocalMachine.OpenSubKey(MailKey + "\\" + name + @"\shell\open\command"))
                    {
                        if (cmd != null) command = cmd.GetValue(null) as string;
                    }
                }
                if (!string.IsNullOrEmpty(command))
                {
                    string exe = Browser.ExecutableOfCommand(command);
                    string args = command.Trim().Substring(Math.Min(command.Trim().Length, command.Trim().StartsWith("\"") ? exe.Length + 2 : exe.Length)).Trim();
                    System.Diagnostics.Process.Start(new ProcessStartInfo(Environment.ExpandEnvironmentVariables(exe), args) { UseShellExecute = false });
                }
                else
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo("mailto:") { UseShellExecute = true });
                }
                return true;
            }
            catch (Exception e)
            {
                OutputHelper.WriteLine("EmailClient.StartDefaultEmailClient: {0}", e.Message);
                return false;
            }
        }
    }
}
