namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// A firmware the update server offers for one product class and model: its version and the
    /// file to fetch (a name relative to the update server, or a whole URL), with the file's MD5
    /// when the server gives one.
    /// </summary>
    public class Firmware
    {
        public Firmware(string productClass, string modelName, string firmwareVersion, string fileName, string md5)
        {
            ProductClass = productClass;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            FileName = fileName;
            MD5 = md5;
        }

        public string ProductClass { get; private set; }
        public string ModelName { get; private set; }
        public string FirmwareVersion { get; private set; }
        public string FileName { get; private set; }
        public string MD5 { get; private set; }
    }
}
