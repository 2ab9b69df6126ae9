using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The Revit user names logged with each document and stored at start-up.
    /// </summary>
    public static class UserInfoTools
    {
        /// <summary>
        /// The user name Revit is signed in with (Options > General), or "" with no document.
        /// </summary>
        public static string GetRevitUserName(Document pDoc)
        {
            if (pDoc == null || pDoc.Application == null)
                return string.Empty;
            return pDoc.Application.Username;
        }

        /// <summary>
        /// The Autodesk account id of the signed-in user, or "" when there is none.
        /// </summary>
        public static string GetAutodeskID(Application pApp)
        {
            if (pApp == null)
                return string.Empty;
            return pApp.LoginUserId ?? string.Empty;
        }
    }
}
