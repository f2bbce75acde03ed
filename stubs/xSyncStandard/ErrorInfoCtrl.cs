// Stand-in for the vendor's licence error information (dorlaren.CBS.xSyncStandard.Util.Error.ErrorInfoCtrl):
// holds the result code of the last licence check made by the LicenseCtrl stand-in.
namespace dorlaren.CBS.xSyncStandard.Util.Error
{
    public static class ErrorInfoCtrl
    {
        public enum ENM_CheckResult
        {
            OK,
            NG,
            NG_LicenseKeyFormatInvalid,
            NG_ProductNoInvalid,
        }

        /// <summary>Last error of a licence check.</summary>
        public class ErrInfo
        {
            public string ErrCode { get; internal set; } = string.Empty;
        }

        private static ErrInfo lastError = new ErrInfo();

        public static ErrInfo GetErrInfo()
        {
            return lastError;
        }

        internal static ENM_CheckResult SetError(ENM_CheckResult result, string errCode)
        {
            lastError = new ErrInfo { ErrCode = errCode };
            return result;
        }
    }
}
