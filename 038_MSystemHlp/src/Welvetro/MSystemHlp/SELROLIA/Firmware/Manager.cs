using System;
using System.Collections.Generic;
using System.IO;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Knows which firmware the update server offers (the firmware information file the program
    /// fetches from the update server into the update folder, FirmwareXmlComp) and makes the update
    /// handlers with their download folders.
    /// The information file is ini text, one section per product class and model:
    ///   [REPEATER/Speedport_W_100]
    ///   Version=1.0.2
    ///   File=firmware/W100_1.0.2.bin     (relative to the update server, or a whole URL)
    ///   MD5=...                          (optional)
    /// </summary>
    public partial class Manager
    {
        public const string FirmwareInformationFileName = "SELROLIA-Firmware-Information.xml";

        readonly UpdateHandlerFactory _factory;
        readonly Locations _locations;

        /// <summary>
        /// One object per offered firmware, so devices that get the same firmware get the same
        /// object (the caller groups devices by it).
        /// </summary>
        readonly Dictionary<string, Firmware> _firmwares = new Dictionary<string, Firmware>(StringComparer.OrdinalIgnoreCase);

        public Manager(UpdateHandlerFactory factory, Locations locations)
        {
            _factory = factory;
            _locations = locations;
        }

        public static UpdateHandlerFactory CreateDefaultFactory()
        {
            return handlerType => (IUpdateHandler)Activator.CreateInstance(handlerType);
        }

        /// <summary>
        /// True when a firmware newer than the device's is offered for the device's product class
        /// and model; then firmwareFile names its file and firmware describes it. iniFile is the
        /// information file read.
        /// </summary>
        public bool hasFirmwareUpdate(IFirmwareDescriptor desc, ref string firmwareFile, ref string iniFile, ref Firmware firmware)
        {
            iniFile = Path.Combine(Locations.GetUpdateDirectory(_locations), FirmwareInformationFileName);
            if (desc == null || !File.Exists(iniFile))
                return false;
            string section = desc.ProductClass + "/" + desc.ModelName;
            Dictionary<string, string> values = ReadSection(iniFile, section);
            string version;
            if (!values.TryGetValue("Version", out version) || string.IsNullOrEmpty(version))
                return false;
            string file, md5;
            values.TryGetValue("File", out file);
            values.TryGetValue("MD5", out md5);
            lock (_firmwares)
            {
                string key = section + "|" + version + "|" + file;
                if (!_firmwares.TryGetValue(key, out firmware))
                    _firmwares[key] = firmware = new Firmware(desc.ProductClass, desc.ModelName, version, file, md5);
            }
            firmwareFile = file;
            Version offered, installed;
            if (Version.TryParse(version, out offered) && Version.TryParse(desc.FirmwareVersion ?? string.Empty, out installed))
                return offered > installed;
            return !string.Equals(version, desc.FirmwareVersion, StringComparison.OrdinalIgnoreCase);
        }

        public T CreateUpdateHandler<T>(IFirmwareDescriptor desc) where T : IUpdateHandler
        {
            return (T)_factory(typeof(T));
        }

        /// <summary>
        /// The handler's own download folder under the update folder, created if missing.
        /// </summary>
        public DownloadConfig GetDefaultDownloadConfigAndCreateDirectories(IUpdateHandler handler)
        {
            string directory = GetDownloadDirectory(handler);
            Directory.CreateDirectory(directory);
            return new DownloadConfig(Locations.UpdateServerUri, directory);
        }

        /// <summary>
        /// Deletes what the handler downloaded.
        /// </summary>
        public void CleanUp(IUpdateHandler handler)
        {
            if (handler == null)
                return;
            string directory = GetDownloadDirectory(handler);
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
        }

        string GetDownloadDirectory(IUpdateHandler handler)
        {
            return Path.Combine(Locations.GetUpdateDirectory(_locations), "Firmware", handler.GetType().Name);
        }

        static Dictionary<string, string> ReadSection(string iniFile, string section)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(iniFile))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.IndexOf('=') > 0)
                    values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return values;
        }
    }
}
