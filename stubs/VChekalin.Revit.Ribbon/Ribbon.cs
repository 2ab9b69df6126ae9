// Plain stand-in for the outside ribbon wrapper VChekalin.Revit.Ribbon (no registry serves it):
// a fluent builder that makes tabs, panels, buttons and stacked items on Revit's UIControlledApplication.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.UI;

namespace VChekalin.Revit.Ribbon
{
    public class Ribbon
    {
        private readonly UIControlledApplication application;
        public Ribbon(UIControlledApplication application) { this.application = application; }

        /// <summary>The tab of that name, made on first use.</summary>
        public Tab Tab(string tabName)
        {
            if (!application.TabNames.Contains(tabName)) application.CreateRibbonTab(tabName);
            return new Tab(application, tabName);
        }
    }

    public class Tab
    {
        private readonly UIControlledApplication application;
        internal Tab(UIControlledApplication application, string name) { this.application = application; Name = name; }
        private string Name { get; }

        /// <summary>The panel of that name on this tab, made on first use.</summary>
        public Panel Panel(string panelName)
        {
            var panel = application.GetRibbonPanels(Name).FirstOrDefault(p => p.Name == panelName)
                ?? application.CreateRibbonPanel(Name, panelName);
            return new Panel(panel);
        }
    }

    public class Panel
    {
        internal Panel(RibbonPanel panel) { Source = panel; }
        private RibbonPanel Source { get; }

        public Panel CreateButton(string name, string text, Type externalCommandType, Action<Button> action)
        {
            var button = new Button(name, text, externalCommandType);
            action?.Invoke(button);
            Source.AddItem(button.Data);
            return this;
        }

        public Panel CreateSeparator()
        {
            Source.AddSeparator();
            return this;
        }

        /// <summary>Stacks the buttons made in the action, three at most to a stack as Revit allows.</summary>
        public Panel CreateStackedItems(Action<StackedItem> action)
        {
            var stack = new StackedItem();
            action(stack);
            var data = stack.Buttons.Select(b => (RibbonItemData)b.Data).ToList();
            for (var i = 0; i < data.Count; i += 3)
            {
                var chunk = data.Skip(i).Take(3).ToList();
                if (chunk.Count == 1) Source.AddItem(chunk[0]);
                else if (chunk.Count == 2) Source.AddStackedItems(chunk[0], chunk[1]);
                else Source.AddStackedItems(chunk[0], chunk[1], chunk[2]);
            }
            return this;
        }
    }

    public class StackedItem
    {
        internal readonly List<Button> Buttons = new List<Button>();

        public StackedItem CreateButton(string name, string text, Type externalCommandType, Action<Button> action)
        {
            var button = new Button(name, text, externalCommandType);
            action?.Invoke(button);
            Buttons.Add(button);
            return this;
        }
    }

    public class Button
    {
        internal Button(string name, string text, Type externalCommandType)
        {
            Data = new PushButtonData(name, text, externalCommandType.Assembly.Location, externalCommandType.FullName);
        }
        internal PushButtonData Data { get; }

        public Button SetSmallImage(Image image) { Data.Image = image; return this; }
        public Button SetLargeImage(Image image) { Data.LargeImage = image; return this; }
        public Button SetToolTipImage(Image image) { Data.ToolTipImage = image; return this; }
        public Button SetToolTip(string toolTip) { Data.ToolTip = toolTip; return this; }
        public Button SetContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            Data.SetContextualHelp(new ContextualHelp(helpType, helpPath));
            return this;
        }
    }
}
