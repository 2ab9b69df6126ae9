using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The check a command makes before it runs.
    /// </summary>
    public static class ValidateBeforeExecute
    {
        /// <summary>
        /// False, with the reason, when Revit passed no command data or (when required) no
        /// document is open.
        /// </summary>
        public static bool ProceedToExecute(ExternalCommandData commandData, bool pblnActiveDocumentRequired, out string pstrMsg)
        {
            pstrMsg = string.Empty;
            if (commandData == null || commandData.Application == null)
            {
                pstrMsg = "Fundamental error: (null == commandData) in Execute" + System.Environment.NewLine +
                          "Unable to proceed, contact toolkit@support.example";
                return false;
            }
            if (pblnActiveDocumentRequired && (commandData.Application.ActiveUIDocument == null || commandData.Application.ActiveUIDocument.Document == null))
            {
                pstrMsg = "A Revit project or family must be open to use this utility";
                return false;
            }
            return true;
        }
    }
}
