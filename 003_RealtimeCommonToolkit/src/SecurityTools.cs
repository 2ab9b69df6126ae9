using System;
using System.Windows.Forms;
using Licensing;
using Realtime.Common.Forms;
using Realtime.Common.Resources;
using SimpleLogger;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// The licence check in front of the commands. The licence file at Globals.LicenseFile is
    /// validated by the licensing component; when it refuses, the user is told and the command
    /// does not run.
    /// </summary>
    public static class SecurityTools
    {
        /// <summary>How long the licence notices stay up before closing by themselves.</summary>
        private const uint NoticeTimeoutMs = 3000u;

        private const string NoticeCaption = "Realtime Toolkit - Licence";

        /// <summary>
        /// True when the licensing component accepts the licence for the product, version year
        /// and serial number. Otherwise the user is told (with the component's reason and the
        /// licence file when debug messages are on) and the result is false.
        /// </summary>
        public static bool CommandProceed(string pstrProductCode, int pintProductYear, string pstrSerialNumber, bool pblnDisplayDebugMessages)
        {
            bool lblnValid;
            string lstrReason;
            try
            {
                lblnValid = LicenseValidator.Validate(Globals.LicenseFile, pstrProductCode, pintProductYear, pstrSerialNumber, out lstrReason);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                lblnValid = false;
                lstrReason = ex.Message;
            }

            if (!lblnValid)
            {
                string lstrMessage = PostDemoMessage();
                if (pblnDisplayDebugMessages)
                {
                    lstrMessage += Environment.NewLine + Environment.NewLine + lstrReason +
                                   Environment.NewLine + "Licence file: " + Globals.LicenseFile +
                                   Environment.NewLine + "Product: " + pstrProductCode + " " + pintProductYear + " " + pstrSerialNumber;
                }
                MessageBoxEx.Show(lstrMessage, NoticeCaption, MessageBoxButtons.OK, NoticeTimeoutMs);
            }
            return lblnValid;
        }

        /// <summary>
        /// The notice shown when no valid licence is found.
        /// </summary>
        public static string PostDemoMessage()
        {
            return "No valid licence was found for the Realtime Toolkit." + Environment.NewLine +
                   "The command cannot run until a licence is installed.";
        }

        /// <summary>
        /// Asks the licensing component to extend the evaluation period from the given date.
        /// When it refuses, the user is told and the result is false.
        /// </summary>
        public static bool PostDemoExtension(DateTime pdtmFrom)
        {
            bool lblnExtended;
            string lstrReason;
            try
            {
                lblnExtended = LicenseValidator.ExtendEvaluation(Globals.LicenseFile, pdtmFrom, out lstrReason);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                lblnExtended = false;
                lstrReason = ex.Message;
            }

            if (!lblnExtended)
                MessageBoxEx.Show(lstrReason, NoticeCaption, MessageBoxButtons.OK, NoticeTimeoutMs);

            return lblnExtended;
        }
    }
}
