namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    public class FlashResult : IFlashResult
    {
        public FlashResult(FlashResultCodes resultCode)
        {
            ResultCode = resultCode;
        }

        public FlashResultCodes ResultCode { get; private set; }
    }
}
