// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.ApplicationServices (application, documents, system variables).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.ApplicationServices
{

  public sealed class DocumentLock : IDisposable
  {
    internal DocumentLock() { }
    public void Dispose() { }
  }

  /// <summary>An open drawing: its database, editor and name.</summary>
  public sealed class Document
  {
    private readonly string name;
    internal Document(Database database, string name)
    {
      Database = database;
      this.name = name;
      Editor = new Editor(this);
    }
    public Database Database { get; }
    public Editor Editor { get; }
    /// <summary>The drawing's file once it has one, else its "DrawingN.dwg" name.</summary>
    public string Name => string.IsNullOrEmpty(Database.Filename) ? name : Database.Filename;
    public DatabaseServices.TransactionManager TransactionManager => Database.TransactionManager;
    public bool IsReadOnly { get; internal set; }
    public bool IsActive => Application.DocumentManager.MdiActiveDocument == this;
    /// <summary>
    /// The returned lock does nothing and its Dispose releases nothing; in AutoCAD, LockDocument
    /// takes a real document lock that Dispose releases.
    /// </summary>
    public DocumentLock LockDocument() => new DocumentLock();
    /// <summary>Queues a command string; the stand-in only echoes it.</summary>
    public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) =>
      Console.WriteLine("Command: " + command.TrimEnd('\n', ' '));
    public override string ToString() => Name;
  }

  public static class DocumentExtension
  {
    /// <summary>
    /// Gives a blank bitmap of the requested size; AutoCAD renders a preview of the drawing.
    /// </summary>
    public static System.Drawing.Bitmap CapturePreviewImage(this Document document, uint width, uint height) => new System.Drawing.Bitmap((int)width, (int)height);
  }



  /// <summary>The open drawings; one of them is active.</summary>
  public sealed class DocumentCollection : IEnumerable
  {
    private readonly List<Document> documents = new List<Document>();
    private Document active;
    private int untitled;
    internal DocumentCollection() { Add("acad.dwt"); }
    public Document MdiActiveDocument
    {
      get => active;
      set
      {
        if (value != null && !documents.Contains(value)) documents.Add(value);
        active = value;
        if (value != null) HostApplicationServices.WorkingDatabase = value.Database;
      }
    }
    public int Count => documents.Count;
    public Document GetDocument(Database database) => documents.FirstOrDefault(d => d.Database == database);
    /// <summary>A new drawing (the template is only named, not read), made active.</summary>
    public Document Add(string templateFileName)
    {
      var doc = new Document(new Database(true, false), "Drawing" + (++untitled) + ".dwg");
      documents.Add(doc);
      MdiActiveDocument = doc;
      return doc;
    }
    public Document Open(string fileName) => Open(fileName, false);
    public Document Open(string fileName, bool forReadOnly) => Open(fileName, forReadOnly, null);
    public Document Open(string fileName, bool forReadOnly, string password)
    {
      var db = new Database(false, false);
      db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndAllShare, false, password);
      var doc = new Document(db, Path.GetFullPath(fileName)) { IsReadOnly = forReadOnly };
      documents.Add(doc);
      MdiActiveDocument = doc;
      return doc;
    }
    public IEnumerator GetEnumerator() => documents.ToList().GetEnumerator();
  }

}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
  /// <summary>The application: documents and system variables (kept in a dictionary, some read from the active drawing).</summary>
  public static class Application
  {
    /// <summary>
    /// These are fixed starting values not tied to any drawing. CMDACTIVE, for example, stays 0 and
    /// cannot be set even while a command runs, whereas AutoCAD reports a running command in it.
    /// </summary>
    private static readonly Dictionary<string, object> sysvars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
    {
      { "OSMODE", (short)4133 }, { "FILEDIA", (short)1 }, { "CMDACTIVE", (short)0 }, { "CMDECHO", (short)1 },
      { "SELECTIONCYCLING", (short)0 }, { "PICKFIRST", (short)1 }, { "EXPERT", (short)0 }, { "ATTREQ", (short)1 },
      { "ATTDIA", (short)0 }, { "MIRRTEXT", (short)0 }, { "PDMODE", (short)0 }, { "ORTHOMODE", (short)0 },
      { "VIEWSIZE", 297.0 }, { "CECOLOR", "BYLAYER" }, { "CELTYPE", "BYLAYER" },
      { "CELTSCALE", 1.0 }, { "CELWEIGHT", -1 }, { "TEXTSIZE", 2.5 }, { "DIMSCALE", 1.0 }, { "INSUNITS", (short)4 },
      { "MEASUREMENT", (short)1 }, { "ACADVER", "24.3s (LMS Tech)" }, { "PRODUCT", "AutoCAD" }, { "CTAB", "Model" },
      { "LUPREC", (short)4 }, { "AUNITS", (short)0 }, { "PSLTSCALE", (short)1 }, { "REGENMODE", (short)1 },
      { "SDI", (short)0 }, { "UCSICON", (short)3 }, { "ELEVATION", 0.0 }, { "THICKNESS", 0.0 }, { "LTSCALE", 1.0 }, { "BACKGROUNDPLOT", (short)2 },
    };
    private static readonly DocumentCollection documents = new DocumentCollection();
    public static DocumentCollection DocumentManager => documents;
    public static Version Version => new Version(24, 3);

    private static Database Db => documents.MdiActiveDocument?.Database ?? HostApplicationServices.WorkingDatabase;
    private static string DocName => documents.MdiActiveDocument?.Name ?? "Drawing1.dwg";

    public static object GetSystemVariable(string name)
    {
      var db = Db;
      switch (name.ToUpperInvariant())
      {
        case "CLAYER": return ((LayerTableRecord)db.Clayer.Target).Name;
        case "TILEMODE": return (short)(db.TileMode ? 1 : 0);
        case "CTAB": return LayoutManager.Current.CurrentLayout;
        case "CVPORT":
          if (db.TileMode) return (short)2;
          var vpId = documents.MdiActiveDocument?.Editor.CurrentViewportObjectId ?? ObjectId.Null;
          return (short)(!vpId.IsNull && vpId.GetObject(OpenMode.ForRead) is Viewport vp ? Math.Max(1, vp.Number) : 1);
        case "VIEWCTR":
          // The current viewport's view centre: a floating viewport's own (a plan view), else the editor's view.
          var ed = documents.MdiActiveDocument?.Editor;
          if (!db.TileMode && ed?.CurrentViewportObjectId.Target is Viewport cv && cv.Number > 1) return cv.ViewTarget + new Vector3d(cv.ViewCenter.X, cv.ViewCenter.Y, 0);
          var centre = ed?.GetCurrentView().CenterPoint ?? new Point2d(210, 148.5);
          return new Point3d(centre.X, centre.Y, 0);
        case "LUNITS": return (short)db.Lunits;
        case "LUPREC": return (short)db.Luprec;
        case "LIMMIN": return db.Limmin;
        case "LIMMAX": return db.Limmax;
        case "EXTMIN": return db.Extmin;
        case "EXTMAX": return db.Extmax;
        case "INSBASE": return db.Insbase;
        case "CELTSCALE": return db.Celtscale;
        case "LTSCALE": return db.Ltscale;
        case "PDMODE": return (short)db.Pdmode;
        case "PDSIZE": return db.Pdsize;
        case "TEXTSTYLE": return ((TextStyleTableRecord)db.Textstyle.Target).Name;
        case "DWGNAME": return Path.GetFileName(DocName);
        case "DWGPREFIX":
          var dir = Path.GetDirectoryName(Path.IsPathRooted(DocName) ? DocName : Path.GetFullPath(DocName));
          return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        case "DWGTITLED": return (short)(string.IsNullOrEmpty(db.Filename) && !Path.IsPathRooted(DocName) ? 0 : 1);
      }
      if (sysvars.TryGetValue(name, out var v)) return v;
      throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "unknown system variable " + name);
    }

    public static void SetSystemVariable(string name, object value)
    {
      var db = Db;
      switch (name.ToUpperInvariant())
      {
        case "CLAYER":
          var lt = (LayerTable)db.LayerTableId.Target;
          db.Clayer = lt[(string)value];
          break;
        case "TILEMODE": db.TileMode = Convert.ToInt32(value) != 0; break;
        case "CTAB": LayoutManager.Current.CurrentLayout = (string)value; break;
        case "LUNITS": db.Lunits = Convert.ToInt32(value); break;
        case "CVPORT": documents.MdiActiveDocument?.Editor.SetCurrentViewport(Convert.ToInt32(value)); break;
        case "LUPREC": db.Luprec = Convert.ToInt32(value); break;
        case "LIMMIN": db.Limmin = (Point2d)value; break;
        case "LIMMAX": db.Limmax = (Point2d)value; break;
        case "INSBASE": db.Insbase = (Point3d)value; break;
        case "CELTSCALE": db.Celtscale = Convert.ToDouble(value); break;
        case "LTSCALE": db.Ltscale = Convert.ToDouble(value); break;
        case "PDMODE": db.Pdmode = Convert.ToInt32(value); break;
        case "PDSIZE": db.Pdsize = Convert.ToDouble(value); break;
        case "CELWEIGHT": db.Celweight = (LineWeight)Convert.ToInt32(value); sysvars[name] = Convert.ToInt32(value); break;
        case "CECOLOR":
          var s = Convert.ToString(value, CultureInfo.InvariantCulture);
          db.Cecolor = s.Equals("BYLAYER", StringComparison.OrdinalIgnoreCase) ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256)
            : s.Equals("BYBLOCK", StringComparison.OrdinalIgnoreCase) ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0)
            : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, short.Parse(s, CultureInfo.InvariantCulture));
          sysvars[name] = s.ToUpperInvariant();
          break;
        case "CELTYPE":
          var lname = Convert.ToString(value, CultureInfo.InvariantCulture);
          db.Celtype = ((LinetypeTable)db.LinetypeTableId.Target)[lname];
          sysvars[name] = lname.ToUpperInvariant();
          break;
        case "DWGNAME": case "DWGPREFIX": case "DWGTITLED": case "CMDACTIVE": case "ACADVER": case "EXTMIN": case "EXTMAX":
          throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, name + " is read-only");
        default:
          // A name that is not already known is stored here as a new variable, while AutoCAD
          // rejects a system variable name it does not have.
          sysvars[name] = sysvars.TryGetValue(name, out var old) && old != null && value is IConvertible && old is IConvertible && !(old is string)
            ? Convert.ChangeType(value, old.GetType(), CultureInfo.InvariantCulture) : value;
          break;
      }
      Windows.Data.SystemVariable.Changed(name);
    }

    /// <summary>
    /// Writes the message to the console, where AutoCAD shows a modal alert box.
    /// </summary>
    public static void ShowAlertDialog(string message) => Console.WriteLine(message);
    public static void UpdateScreen() { }
  }

}

namespace Autodesk.AutoCAD.ApplicationServices
{
  public sealed class MainWindow
  {
    internal MainWindow() { }
    /// <summary>
    /// Always zero here; AutoCAD returns the handle of its main window.
    /// </summary>
    public IntPtr Handle => IntPtr.Zero;
    public string Text { get; set; } = "AutoCAD";
  }

  /// <summary>The application with its user-interface members; state lives in Core.Application.</summary>
  public static class Application
  {
    public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
    public static Version Version => Core.Application.Version;
    public static MainWindow MainWindow { get; } = new MainWindow();
    public static object Preferences { get; } = new Interop.AcadPreferencesClass();
    public static object AcadApplication { get; } = new Interop.AcadApplicationClass();
    public static Windows.Data.UIBindings UIBindings { get; } = new Windows.Data.UIBindings();
    public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
    public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
    public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);
    public static void UpdateScreen() { }
    /// <summary>
    /// The owner and persistSizeAndPosition arguments are ignored in these overloads; AutoCAD
    /// parents the dialog to its main window and can keep its size and position.
    /// </summary>
    public static System.Windows.Forms.DialogResult ShowModalDialog(System.Windows.Forms.Form form) => form.ShowDialog();
    public static System.Windows.Forms.DialogResult ShowModalDialog(IntPtr owner, System.Windows.Forms.Form form) => form.ShowDialog();
    public static System.Windows.Forms.DialogResult ShowModalDialog(IntPtr owner, System.Windows.Forms.Form form, bool persistSizeAndPosition) => form.ShowDialog();
    public static void ShowModelessDialog(System.Windows.Forms.Form form) => form.Show();
    public static void ShowModelessDialog(IntPtr owner, System.Windows.Forms.Form form) => form.Show();
    public static void ShowModelessDialog(IntPtr owner, System.Windows.Forms.Form form, bool persistSizeAndPosition) => form.Show();
  }
}
