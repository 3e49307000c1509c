/*
 * Supplies firmware details through IFirmwareDescriptor. The model name and version given to the
 * constructor are returned as stored, while the product class is read from StringTable entry 6552.
 * All three properties are explicit interface implementations, so callers reach them only through
 * IFirmwareDescriptor.
 */
namespace App.Network
{
    using Welvetro.MSystemHlp.SELROLIA.Firmware;

    internal sealed class FirmwareInfo : IFirmwareDescriptor
    {
        // Fields
        private const string DefaultModelName = "DTW100RH";
        private string firmwareVersion;
        private string modelName;

        internal FirmwareInfo(string firmwareVersion, string modelName)
        {
            this.firmwareVersion = firmwareVersion;
            this.modelName = modelName;
        }

        string IFirmwareDescriptor.ProductClass
        {
            get
            {
                return StringTable.Get(6552);
            }
        }

        string IFirmwareDescriptor.ModelName
        {
            get
            {
                return this.modelName;
            }
        }

        string IFirmwareDescriptor.FirmwareVersion
        {
            get
            {
                return this.firmwareVersion;
            }
        }
    }
}
