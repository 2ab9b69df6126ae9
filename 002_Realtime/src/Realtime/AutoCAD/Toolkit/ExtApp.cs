/*
 * Adds a ribbon tab whose combo box lists the five LUNITS modes, and keeps that combo and the
 * LUNITS system variable in step in both directions. Choosing an entry in the combo runs
 * ribCombo_CurrentChanged, which writes the entry's leading digit to LUNITS. A change to LUNITS
 * raises PropertyChanged, which Initialize routes to sv_PropertyChanged; that handler finds the
 * combo by its Id and selects the matching entry. Both directions share lunitValues and use the
 * index LUNITS minus one. The variable-to-combo direction does nothing until
 * createLUNITSRibbonCombo has added the combo.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.Windows.Data;
using System.ComponentModel;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using System.Windows.Data;
using System.Windows;

namespace Realtime.AutoCAD.Toolkit
{
    public class ExtApp : IExtensionApplication
    {
        /// <summary>
        /// The entries are in LUNITS order. Each entry starts with its numeric value, and value n
        /// sits at index n-1, which both sync handlers depend on.
        /// </summary>
        string[] lunitValues = new string[]
        {
                "1 - Scientific",
                "2 - Decimal",
                "3 - Engineering",
                "4 - Architectural",
                "5 - Fractional",
        };

        public void createLUNITSRibbonCombo()
        {
            RibbonControl rc = RibbonServices.RibbonPaletteSet.RibbonControl;

            RibbonTab tab = new RibbonTab();
            tab.Title = "My custom tab";
            tab.Name = "MyTab";
            tab.Id = "MY_TAB_ID";
            rc.Tabs.Add(tab);

            RibbonPanelSource panel = new RibbonPanelSource();
            panel.Title = "MyPanel1";

            RibbonPanel rp = new RibbonPanel();
            rp.Source = panel;
            tab.Panels.Add(rp);

            RibbonCombo ribCombo = new RibbonCombo();
            ribCombo.Name = "LUNITSCombo";
            ribCombo.Id = "AdskLUNITSCombo";

            Binding btig = new Binding();
            btig.Source = lunitValues;
            ribCombo.ShowText = true;
            ribCombo.Size = RibbonItemSize.Large;
            ribCombo.ShowImage = false;
            ribCombo.ItemsSourceBinding = btig;

            Binding itemBinding = new Binding();
            itemBinding.Path = new System.Windows.PropertyPath(".");
            ribCombo.ItemTemplateTextBinding = itemBinding;
            
            // LUNITS is read as a short. For example, a value of 2 selects lunitValues[1], which
            // is "2 - Decimal".
            short lunitsValue = (short)AcApp.UIBindings.SystemVariables["LUNITS"].Value;
            ribCombo.Current = lunitValues[lunitsValue - 1];
            // The handler is attached after Current is set, so the initial selection does not
            // write back to LUNITS.
            ribCombo.CurrentChanged += new EventHandler<RibbonPropertyChangedEventArgs>(ribCombo_CurrentChanged);

            panel.Items.Add(ribCombo);
             
            tab.IsActive = true;
        }

        void ribCombo_CurrentChanged(object sender, RibbonPropertyChangedEventArgs e)
        {
            SystemVariable lunitsSystemVariable = AcApp.UIBindings.SystemVariables["LUNITS"];

            string lunitsSystemVariableValue = e.NewValue.ToString();

            int zorro = 1;
            // Only the first character is parsed, so "4 - Architectural" gives 4. If that
            // character is not a digit, nothing is written.
            if (Int32.TryParse(lunitsSystemVariableValue[0].ToString(), out zorro))
            {
                // The comparison is done on strings, and LUNITS is written only when the value
                // differs, so choosing the value the variable already holds causes no write.
                if (zorro.ToString() != AcApp.UIBindings.SystemVariables["LUNITS"].Value.ToString())
                {
                    AcApp.UIBindings.SystemVariables["LUNITS"].Value = zorro;
                }
            }
        }

        void sv_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SystemVariable sv = sender as SystemVariable;

            // The changed property is read by reflection from the name carried in the event.
            var prop = sv.GetType().GetProperty(e.PropertyName);
            var val = prop.GetValue(sv, null);

            var t = val.GetType().Name;

            // This is an unboxing cast, so it works only if the boxed value is a short; any other
            // type throws InvalidCastException.
            var value = (short)val;

            //find ribbon combo
            RibbonCombo rc = RibbonServices.RibbonPaletteSet.RibbonControl.FindItem("AdskLUNITSCombo", false) as RibbonCombo;
            if (rc != null)
            {
                // The combo is reassigned only when its entry differs from the one for the new
                // LUNITS value. For example, LUNITS 3 maps to "3 - Engineering".
                if (rc.Current.ToString() != lunitValues[(value - 1)].ToString())
                {
                    rc.Current = lunitValues[(value - 1)].ToString();
                }
            }
        }

        #region IExtensionApplication Members

        void IExtensionApplication.Initialize()
        {
            AcApp.UIBindings.SystemVariables["LUNITS"].PropertyChanged += new PropertyChangedEventHandler(sv_PropertyChanged);
        }

        void IExtensionApplication.Terminate()
        {
            // The handler is removed with a new delegate instance. This still detaches the one
            // added in Initialize, because delegate equality compares the target and the method.
            AcApp.UIBindings.SystemVariables["LUNITS"].PropertyChanged -= new PropertyChangedEventHandler(sv_PropertyChanged);
        }

        #endregion

    }
}
