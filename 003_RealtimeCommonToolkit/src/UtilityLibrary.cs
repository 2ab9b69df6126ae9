using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// General helpers: error text for message boxes and small collection helpers.
    /// </summary>
    public static class UtilityLibrary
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

        /// <summary>
        /// The opposite of the flag.
        /// </summary>
        public static bool BooleanReverse(this bool pblnValue)
        {
            return !pblnValue;
        }

        #region Form controls

        /// <summary>
        /// Shows the control when hidden, hides it when shown.
        /// </summary>
        public static void ToggleVisibility(Control pControl)
        {
            pControl.Visible = !pControl.Visible;
        }

        /// <summary>
        /// Ticks (or clears) every check box inside the container.
        /// </summary>
        public static void SelectAllNone(Control pContainer, bool pblnSelect)
        {
            foreach (Control lControl in pContainer.Controls)
            {
                if (lControl is CheckBox lCheckBox)
                    lCheckBox.Checked = pblnSelect;
            }
        }

        /// <summary>
        /// Enables (or disables) every control inside the container.
        /// </summary>
        public static void EnableAllNone(Control pContainer, bool pblnEnable)
        {
            foreach (Control lControl in pContainer.Controls)
                lControl.Enabled = pblnEnable;
        }

        /// <summary>
        /// True only for a ticked check state.
        /// </summary>
        public static bool CheckStateToBoolean(CheckState pCheckState)
        {
            return pCheckState == CheckState.Checked;
        }

        /// <summary>
        /// Fills the combo box with the list and selects the given text when the list holds it
        /// (and the flag asks for it), else the first item. False, with a message, for an empty
        /// list.
        /// </summary>
        public static bool ComboLoadFromList(ComboBox pComboBox, List<string> pstrItems, string pstrSelect, bool pblnSetToFound, ref string pstrMessage)
        {
            pComboBox.Items.Clear();
            if (pstrItems == null || pstrItems.Count == 0)
            {
                pstrMessage = "The list for " + pComboBox.Name + " is empty.";
                return false;
            }

            foreach (string lstrItem in pstrItems)
                pComboBox.Items.Add(lstrItem);

            int lintIndex = -1;
            if (!ComboSetToFoundText(pComboBox, pstrSelect, pblnSetToFound, ref lintIndex))
                pComboBox.SelectedIndex = 0;

            return true;
        }

        /// <summary>
        /// Finds the item whose text is the given text (any case) and, when the flag asks for it,
        /// selects it. The index found (or -1) is returned through pintIndex.
        /// </summary>
        public static bool ComboSetToFoundText(ComboBox pComboBox, string pstrText, bool pblnSetToFound, ref int pintIndex)
        {
            pintIndex = string.IsNullOrEmpty(pstrText) ? -1 : pComboBox.FindStringExact(pstrText);
            if (pintIndex < 0)
                return false;

            if (pblnSetToFound)
                pComboBox.SelectedIndex = pintIndex;

            return true;
        }

        /// <summary>
        /// Where the mouse pointer is, in the control's own coordinates.
        /// </summary>
        public static Point GetMousePositionInControl(Control pControl)
        {
            return pControl.PointToClient(Control.MousePosition);
        }

        #endregion
    }
}
