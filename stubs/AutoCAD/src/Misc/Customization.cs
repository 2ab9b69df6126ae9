// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Customization (a CUIx written as a plain text list).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.Customization
{
  public enum RibbonButtonStyle { LargeWithText = 2 }

  public class MenuGroup
  {
    public string Name { get; set; } = "";
  }

  public class RibbonButton
  {
    public string Name { get; internal set; }
    public string Text { get; internal set; }
    public string Command { get; internal set; }
    public RibbonButtonStyle Style { get; internal set; }
  }

  public class RibbonRow
  {
    public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    /// <summary>
    /// The tooltip and both image arguments are dropped, so they never reach the saved file,
    /// whereas AutoCAD keeps them on the new button.
    /// </summary>
    public RibbonButton AddNewButton(string name, string text, string command, string tooltip, string smallImage, string largeImage, RibbonButtonStyle style)
    {
      var b = new RibbonButton { Name = name, Text = text, Command = command, Style = style };
      Items.Add(b);
      return b;
    }
  }

  public class RibbonPanel
  {
    public string Name { get; internal set; }
    public List<RibbonRow> Rows { get; } = new List<RibbonRow>();
    public RibbonRow AddNewRibbonRow() { var r = new RibbonRow(); Rows.Add(r); return r; }
  }

  public class RibbonTab
  {
    public string Name { get; internal set; }
    public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    public RibbonPanel AddNewPanel(string name, string id) { var p = new RibbonPanel { Name = name }; Panels.Add(p); return p; }
  }

  public class CustomizationSection
  {
    public CustomizationSection() { }
    public CustomizationSection(string fileName) { CUIFileName = fileName; }
    public string CUIFileName { get; private set; } = "";
    public MenuGroup MenuGroup { get; } = new MenuGroup();
    public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    public RibbonTab AddNewTab(string name, string id) { var t = new RibbonTab { Name = name }; Tabs.Add(t); return t; }
    public bool SaveAs(string fileName)
    {
      var lines = new List<string> { "MenuGroup " + MenuGroup.Name };
      foreach (var t in Tabs)
        foreach (var p in t.Panels)
          foreach (var b in p.Rows.SelectMany(r => r.Items))
            lines.Add(t.Name + "/" + p.Name + "/" + b.Name + " -> " + b.Command);
      File.WriteAllLines(fileName, lines);
      CUIFileName = fileName;
      return true;
    }
    public bool Save() => SaveAs(CUIFileName);
  }
}
