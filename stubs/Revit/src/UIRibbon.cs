// Plain stand-in for the Revit API: the start-up application and its ribbon (tabs, panels, buttons), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    /// <summary>The application an add-in sees at start-up. The ribbon it builds is kept in memory, tab by tab.</summary>
    public class UIControlledApplication
    {
        private const string AddInsTab = "Add-Ins";
        private readonly Dictionary<string, List<RibbonPanel>> tabs = new Dictionary<string, List<RibbonPanel>> { { AddInsTab, new List<RibbonPanel>() } };
        private readonly List<string> tabOrder = new List<string> { AddInsTab };

        public UIControlledApplication(ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }
        public ControlledApplication ControlledApplication { get; }
        public IList<string> TabNames => tabOrder.ToList();

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.ContainsKey(tabName)) throw new Exceptions.ArgumentException("Tab " + tabName + " already exists.");
            tabs[tabName] = new List<RibbonPanel>();
            tabOrder.Add(tabName);
        }
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!tabs.TryGetValue(tabName, out var panels)) throw new Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            if (panels.Any(p => p.Name == panelName)) throw new Exceptions.ArgumentException("Panel " + panelName + " already exists on " + tabName + ".");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }
        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            tabs.TryGetValue(tabName, out var panels) ? panels.ToList() : throw new Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
    }

    public enum ContextualHelpType { None, ChmFile }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType type, string helpPath) { }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public System.Drawing.Image ToolTipImage { get; set; }
        /// <summary>
        /// Empty body in this stub, so the help is dropped, unlike Revit, which attaches it to the
        /// item for F1.
        /// </summary>
        public void SetContextualHelp(ContextualHelp contextualHelp) { }
    }

    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public System.Drawing.Image Image { get; set; }
        public System.Drawing.Image LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        /// <summary>
        /// The assemblyName argument is ignored and not kept, unlike Revit, where PushButtonData
        /// holds it as AssemblyName to load the command class from.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text) { ClassName = className; }
        public string ClassName { get; set; }
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(string name, string text) { Name = name; ItemText = text; }
        public string Name { get; }
        public string ItemText { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data.Name, data.Text) { ClassName = data.ClassName; }
        public string ClassName { get; }
    }

    public class RibbonSeparator : RibbonItem { internal RibbonSeparator() : base("-", null) { } }

    /// <summary>A ribbon panel: its items in order; a stack is kept as its items with a shared StackIndex.</summary>
    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        private readonly Dictionary<RibbonItem, int> stacks = new Dictionary<RibbonItem, int>();
        private int stackCount;

        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }

        /// <summary>
        /// Only PushButtonData is accepted here and any other kind throws, unlike Revit, which also
        /// adds pulldown, split, radio-group, combo-box and text-box items.
        /// </summary>
        private static RibbonItem Make(RibbonItemData data) =>
            data is PushButtonData p ? new PushButton(p) : throw new Exceptions.ArgumentException("Unsupported ribbon item data " + data.GetType().Name + ".");

        public RibbonItem AddItem(RibbonItemData itemData) { var i = Make(itemData); items.Add(i); return i; }
        public void AddSeparator() => items.Add(new RibbonSeparator());
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => Stack(item1, item2);
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) => Stack(item1, item2, item3);
        private IList<RibbonItem> Stack(params RibbonItemData[] data)
        {
            var made = data.Select(Make).ToList();
            stackCount++;
            foreach (var i in made) { items.Add(i); stacks[i] = stackCount; }
            return made;
        }
        public IList<RibbonItem> GetItems() => items.ToList();
        /// <summary>0 when the item stands alone; otherwise the number of the stack holding it.</summary>
        public int StackIndexOf(RibbonItem item) => stacks.TryGetValue(item, out var n) ? n : 0;
    }
}
