// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Windows and Windows.Data (dialogs answered from the editor's queue).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.Windows
{
  /// <summary>The colour dialog: OK when the next answer is a Color or a colour index, else Cancel.</summary>
  public class ColorDialog
  {
    /// <summary>
    /// No window opens: ShowDialog prints its prompt, takes the next Editor.Answers entry and
    /// returns OK when that entry fits the dialog, and otherwise returns Cancel with the queue left
    /// as it was.
    /// </summary>
    public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
    /// <summary>
    /// Ignored in this stub, so answers 0 and 256 still give ByBlock and ByLayer, whereas AutoCAD's
    /// dialog offers those two choices only when this is true.
    /// </summary>
    public bool IncludeByBlockByLayer { get; set; }
    public DialogResult ShowDialog()
    {
      Console.Write("Select Color:");
      if (Editor.Answers.Count == 0) { Console.WriteLine(" *Cancel*"); return DialogResult.Cancel; }
      var a = Editor.Answers.Peek();
      if (a is Colors.Color c) Color = c;
      else if (a is double || a is int || a is short || (a is string s && short.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)))
      {
        var i = Convert.ToInt16(a, CultureInfo.InvariantCulture);
        Color = i == 256 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256) : i == 0 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0) : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, i);
      }
      else { Console.WriteLine(" *Cancel*"); return DialogResult.Cancel; }
      Editor.Answers.Dequeue();
      Console.WriteLine(" " + Color);
      return DialogResult.OK;
    }
  }

  /// <summary>The file dialog: OK with the next answer as the file name when it is a string.</summary>
  public class OpenFileDialog
  {
    [Flags]
    public enum OpenFileDialogFlags { AllowMultiple = 256 }
    public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
    { Title = title; Filename = defaultName ?? ""; Extension = extension; }
    public string Title { get; }
    public string Extension { get; }
    public string Filename { get; private set; }
    public DialogResult ShowDialog()
    {
      Console.Write(Title + ":");
      if (Editor.Answers.Count == 0 || !(Editor.Answers.Peek() is string)) { Console.WriteLine(" *Cancel*"); return DialogResult.Cancel; }
      Filename = (string)Editor.Answers.Dequeue();
      Console.WriteLine(" " + Filename);
      return DialogResult.OK;
    }
  }
}

namespace Autodesk.AutoCAD.Windows.Data
{
  /// <summary>A bindable view of one system variable.</summary>
  public class SystemVariable : INotifyPropertyChanged
  {
    private static readonly List<WeakReference> live = new List<WeakReference>();
    internal SystemVariable(string name) { Name = name; lock (live) live.Add(new WeakReference(this)); }
    public string Name { get; }
    public object Value
    {
      get => ApplicationServices.Core.Application.GetSystemVariable(Name);
      set => ApplicationServices.Core.Application.SetSystemVariable(Name, value);
    }
    public event PropertyChangedEventHandler PropertyChanged;
    internal static void Changed(string name)
    {
      lock (live)
        foreach (var w in live.ToArray())
          if (w.Target is SystemVariable v && string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase))
            v.PropertyChanged?.Invoke(v, new PropertyChangedEventArgs("Value"));
    }
  }

  public class SystemVariableCollection
  {
    private readonly Dictionary<string, SystemVariable> items = new Dictionary<string, SystemVariable>(StringComparer.OrdinalIgnoreCase);
    public SystemVariable this[string name] => items.TryGetValue(name, out var v) ? v : items[name] = new SystemVariable(name);
  }

  public class UIBindings
  {
    public SystemVariableCollection SystemVariables { get; } = new SystemVariableCollection();
  }
}
