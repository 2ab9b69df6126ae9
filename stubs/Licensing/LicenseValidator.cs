// Stand-in for the licensing component that Realtime.Common.Toolkit.SecurityTools calls to
// validate the licence file; no package registry serves it. It holds no key format and no key
// checking: every call refuses.
using System;

namespace Licensing
{
    /// <summary>
    /// Validates licences. This stand-in refuses every request.
    /// </summary>
    public static class LicenseValidator
    {
        /// <summary>
        /// Validates the licence file for the product, version year and serial number. Always
        /// false here, with the reason in pstrMessage.
        /// </summary>
        public static bool Validate(string pstrLicenseFile, string pstrProductCode, int pintProductYear, string pstrSerialNumber, out string pstrMessage)
        {
            pstrMessage = "Licence not valid: the licensing component is not available.";
            return false;
        }

        /// <summary>
        /// Asks to extend the evaluation period from the given date. Always refused here, with
        /// the reason in pstrMessage.
        /// </summary>
        public static bool ExtendEvaluation(string pstrLicenseFile, DateTime pdtmFrom, out string pstrMessage)
        {
            pstrMessage = "Evaluation not extended: the licensing component is not available.";
            return false;
        }
    }
}
