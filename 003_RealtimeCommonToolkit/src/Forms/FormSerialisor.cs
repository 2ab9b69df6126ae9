using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Realtime.Common.Forms
{
    /// <summary>
    /// Saves a form's control values to an xml file and puts them back the next time the form
    /// opens. Text boxes and combo boxes keep their text, check boxes and option buttons whether
    /// they are ticked; each is found again by its name.
    /// </summary>
    public static class FormSerialisor
    {
        private const string RootElement = "FormState";
        private const string ControlElement = "Control";
        private const string NameAttribute = "Name";

        /// <summary>
        /// Writes the values of the named controls inside the container to the file (its folder
        /// is made when missing).
        /// </summary>
        public static void Serialise(Control pContainer, string pstrFileNameFull)
        {
            string lstrFolder = Path.GetDirectoryName(pstrFileNameFull);
            if (!string.IsNullOrEmpty(lstrFolder))
                Directory.CreateDirectory(lstrFolder);

            XmlWriterSettings lSettings = new XmlWriterSettings { Indent = true };
            using (XmlWriter lWriter = XmlWriter.Create(pstrFileNameFull, lSettings))
            {
                lWriter.WriteStartElement(RootElement);
                lWriter.WriteAttributeString(NameAttribute, pContainer.Name);
                WriteControls(lWriter, pContainer);
                lWriter.WriteEndElement();
            }
        }

        private static void WriteControls(XmlWriter pWriter, Control pContainer)
        {
            foreach (Control lControl in pContainer.Controls)
            {
                string lstrValue = GetValue(lControl);
                if (lstrValue != null && !string.IsNullOrEmpty(lControl.Name))
                {
                    pWriter.WriteStartElement(ControlElement);
                    pWriter.WriteAttributeString(NameAttribute, lControl.Name);
                    pWriter.WriteString(lstrValue);
                    pWriter.WriteEndElement();
                }
                if (lControl.HasChildren)
                    WriteControls(pWriter, lControl);
            }
        }

        /// <summary>
        /// Puts the values saved in the file back into the controls of the same names. A missing
        /// file, a control no longer there or a value that does not fit is skipped.
        /// </summary>
        public static void Deserialise(Control pContainer, string pstrFileNameFull)
        {
            if (!File.Exists(pstrFileNameFull))
                return;

            XmlDocument lxmlDoc = new XmlDocument();
            lxmlDoc.Load(pstrFileNameFull);
            foreach (XmlElement lElement in lxmlDoc.GetElementsByTagName(ControlElement))
            {
                Control[] lFound = pContainer.Controls.Find(lElement.GetAttribute(NameAttribute), true);
                if (lFound.Length > 0)
                    SetValue(lFound[0], lElement.InnerText);
            }
        }

        private static string GetValue(Control pControl)
        {
            switch (pControl)
            {
                case CheckBox lCheckBox:
                    return lCheckBox.Checked.ToString();
                case RadioButton lRadioButton:
                    return lRadioButton.Checked.ToString();
                case TextBoxBase lTextBox:
                    return lTextBox.Text;
                case ComboBox lComboBox:
                    return lComboBox.Text;
                default:
                    return null;
            }
        }

        private static void SetValue(Control pControl, string pstrValue)
        {
            switch (pControl)
            {
                case CheckBox lCheckBox:
                    if (bool.TryParse(pstrValue, out bool lblnChecked))
                        lCheckBox.Checked = lblnChecked;
                    break;
                case RadioButton lRadioButton:
                    if (bool.TryParse(pstrValue, out bool lblnSelected))
                        lRadioButton.Checked = lblnSelected;
                    break;
                case TextBoxBase lTextBox:
                    lTextBox.Text = pstrValue;
                    break;
                case ComboBox lComboBox:
                    lComboBox.Text = pstrValue;
                    break;
            }
        }
    }
}
