using System;
using System.Collections.Generic;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// General helpers: error text for message boxes and small collection helpers.
    /// </summary>
    public static partial class UtilityLibrary
    {
        /// <summary>
        /// The text shown to the user for an error: the method and file it happened in, the
        /// message, and the inner exception's message when there is one.
        /// </summary>
        public static string ErrorMessage(this Exception ex, string pstrMethodName, string pstrFileName)
        {
            string lstrMessage = "Error in: " + pstrMethodName + Environment.NewLine +
                                 "File: " + pstrFileName + Environment.NewLine + Environment.NewLine +
                                 ex.Message;
            if (ex.InnerException != null)
                lstrMessage += Environment.NewLine + ex.InnerException.Message;

            return lstrMessage;
        }

        /// <summary>
        /// Runs the action on each item of the sequence.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> pItems, Action<T> pAction)
        {
            foreach (T item in pItems)
                pAction(item);
        }
    }
}
