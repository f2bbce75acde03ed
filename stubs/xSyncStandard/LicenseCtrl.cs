// Stand-in for the vendor's licence server client (dorlaren.CBS.xSyncStandard.Util.License.LicenseCtrl).
// The real licence check is not available here, so this stand-in always refuses: no stored key is ever
// found, and every entered key is refused with an error code (see ErrorInfoCtrl.GetErrInfo()).
// It makes no key and nothing passes the check.
using System;
using System.Linq;
using dorlaren.CBS.xSyncStandard.Util.Error;

namespace dorlaren.CBS.xSyncStandard.Util.License
{
    public static class LicenseCtrl
    {
        /// <summary>Error code: the entered key is not 25 letters/digits.</summary>
        public const string ErrCodeFormatInvalid = "00001";
        /// <summary>Error code: the key could not be confirmed (no licence server in this build).</summary>
        public const string ErrCodeNotConfirmed = "00002";

        /// <summary>Product a key is for (no product can be licensed through this stand-in).</summary>
        public enum ENM_Product
        {
        }

        public enum LicenseEditionInfo
        {
            Standard,
            Pro,
            ProOffice,
            Professional,
        }

        public enum KeyEdition
        {
            Standard,
            Professional,
            ProfessionalOffice,
        }

        public class LicenseKeyInfo
        {
            public string Key { get; set; } = string.Empty;
            public DateTime KeyLimit { get; set; }
            public int KeySessionMax { get; set; }
            public int KeyEdition { get; set; }
            public ENM_Product Product { get; set; }
        }

        /// <summary>Reads the stored licence key: there is none.</summary>
        public static bool GetLicneseKey(out LicenseKeyInfo info, ENM_Product product)
        {
            info = new LicenseKeyInfo();
            return false;
        }

        /// <summary>Reads what an entered key holds: nothing can be decoded, so the info carries the key only.</summary>
        public static bool GetLicenseInfoInputkey(string key, out LicenseKeyInfo info)
        {
            info = new LicenseKeyInfo { Key = Normalize(key) };
            CheckFormat(info.Key);
            return false;
        }

        /// <summary>Checks an entered key: always refused, with an error code.</summary>
        public static ErrorInfoCtrl.ENM_CheckResult CheckInputLicenseKey(string key, ENM_Product product)
        {
            return CheckFormat(Normalize(key));
        }

        private static string Normalize(string key)
        {
            return new string((key ?? string.Empty).Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        // A well-formed key is still refused: it cannot be confirmed without the licence server.
        private static ErrorInfoCtrl.ENM_CheckResult CheckFormat(string key)
        {
            if (key.Length != 25)
            {
                return ErrorInfoCtrl.SetError(ErrorInfoCtrl.ENM_CheckResult.NG_LicenseKeyFormatInvalid, ErrCodeFormatInvalid);
            }
            return ErrorInfoCtrl.SetError(ErrorInfoCtrl.ENM_CheckResult.NG, ErrCodeNotConfirmed);
        }
    }
}
