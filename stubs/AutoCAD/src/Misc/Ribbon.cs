// Plain stand-in for the AutoCAD .NET API: the ribbon (Autodesk.AutoCAD.Ribbon, Autodesk.Windows) as plain objects.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Autodesk.Windows
{
  /// <summary>
  /// Tabs, panels and items are plain objects that only hold what is set on them, and nothing is
  /// drawn on screen.
  /// </summary>
  public enum RibbonItemSize { Standard = 0, Large = 1 }

  public class RibbonPropertyChangedEventArgs : EventArgs
  {
    public RibbonPropertyChangedEventArgs(object newValue) { NewValue = newValue; }
    public object NewValue { get; }
  }

  public class RibbonItem
  {
    public string Id { get; set; }
    public string Name { get; set; }
    public string Text { get; set; }
    public bool ShowText { get; set; }
    public bool ShowImage { get; set; }
    public RibbonItemSize Size { get; set; }
    public object Tag { get; set; }
  }

  public class RibbonButton : RibbonItem
  {
    public object CommandParameter { get; set; }
    public System.Windows.Input.ICommand CommandHandler { get; set; }
  }

  public class RibbonCombo : RibbonItem
  {
    private object current;
    public object ItemsSourceBinding { get; set; }
    public object ItemTemplateTextBinding { get; set; }
    public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    public object Current
    {
      get => current;
      set { var old = current; current = value; if (!Equals(old, value)) CurrentChanged?.Invoke(this, new RibbonPropertyChangedEventArgs(value)); }
    }
    public event EventHandler<RibbonPropertyChangedEventArgs> CurrentChanged;
  }

  public class RibbonPanelSource
  {
    public string Title { get; set; }
    public string Id { get; set; }
    public string Name { get; set; }
    public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
  }

  public class RibbonPanel
  {
    public RibbonPanelSource Source { get; set; }
  }

  public class RibbonTab
  {
    public string Title { get; set; }
    public string Name { get; set; }
    public string Id { get; set; }
    public bool IsActive { get; set; }
    public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
  }

  public class RibbonControl
  {
    public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();
    public RibbonItem FindItem(string id, bool useCache) =>
      Tabs.SelectMany(t => t.Panels).Where(p => p.Source != null).SelectMany(p => p.Source.Items).FirstOrDefault(i => i.Id == id);
    public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(t => t.Id == id);
  }

}

namespace Autodesk.AutoCAD.Ribbon
{
  public class RibbonPaletteSet
  {
    public Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
  }

  public static class RibbonServices
  {
    /// <summary>
    /// One palette set is made when the type loads, so this is never null in this stub, unlike
    /// AutoCAD, where it stays null until the ribbon has been created.
    /// </summary>
    public static RibbonPaletteSet RibbonPaletteSet { get; } = new RibbonPaletteSet();
  }
}
