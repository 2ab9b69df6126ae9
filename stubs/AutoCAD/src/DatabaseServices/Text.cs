// Plain stand-in for the AutoCAD .NET API: single-line and multiline text, attributes and the text editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum AttachmentPoint
  {
    TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6,
    BottomLeft = 7, BottomCenter = 8, BottomRight = 9, BaseLeft = 10, BaseCenter = 11, BaseRight = 12,
    BaseAlign = 13, BottomAlign = 14, MiddleAlign = 15, TopAlign = 16, BaseFit = 17, BottomFit = 18,
    MiddleFit = 19, TopFit = 20, BaseMid = 21, BottomMid = 22, MiddleMid = 23, TopMid = 24
  }
  public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
  public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
  public enum AnnotativeStates { NotApplicable = 0, False = 1, True = 2 }

  public class DBText : Entity
  {
    public Point3d Position { get; set; }
    public Point3d AlignmentPoint { get; set; }
    public string TextString { get; set; } = "";
    public double Height { get; set; } = 2.5;
    public double Rotation { get; set; }
    public double WidthFactor { get; set; } = 1;
    public double Oblique { get; set; }
    public double Thickness { get; set; }
    public ObjectId TextStyleId { get; set; }
    public string TextStyleName => TextStyleId.Target is TextStyleTableRecord t ? t.Name : "Standard";
    public TextHorizontalMode HorizontalMode { get; set; }
    public TextVerticalMode VerticalMode { get; set; }
    public Vector3d Normal { get; set; } = Vector3d.ZAxis;
    public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
    public AnnotativeStates Annotative { get; set; } = AnnotativeStates.False;
    public AttachmentPoint Justify
    {
      get
      {
        if (HorizontalMode == TextHorizontalMode.TextAlign) return AttachmentPoint.BaseAlign;
        if (HorizontalMode == TextHorizontalMode.TextFit) return AttachmentPoint.BaseFit;
        if (HorizontalMode == TextHorizontalMode.TextMid) return AttachmentPoint.BaseMid;
        var row = VerticalMode == TextVerticalMode.TextTop ? 0 : VerticalMode == TextVerticalMode.TextVerticalMid ? 1 : VerticalMode == TextVerticalMode.TextBottom ? 2 : 3;
        return (AttachmentPoint)(row * 3 + (int)HorizontalMode + 1);
      }
      set
      {
        var v = (int)value;
        if (v <= 12) { HorizontalMode = (TextHorizontalMode)((v - 1) % 3); var row = (v - 1) / 3; VerticalMode = row == 0 ? TextVerticalMode.TextTop : row == 1 ? TextVerticalMode.TextVerticalMid : row == 2 ? TextVerticalMode.TextBottom : TextVerticalMode.TextBase; }
        else if (value == AttachmentPoint.BaseAlign) HorizontalMode = TextHorizontalMode.TextAlign;
        else if (value == AttachmentPoint.BaseFit) HorizontalMode = TextHorizontalMode.TextFit;
        else HorizontalMode = TextHorizontalMode.TextMid;
      }
    }
    /// <summary>
    /// Only copies Position into AlignmentPoint for left-baseline text and otherwise does nothing,
    /// whereas AutoCAD recomputes the position from the alignment point for other justifications.
    /// </summary>
    public void AdjustAlignment(Database db) { if (IsDefaultAlignment) AlignmentPoint = Position; }
    /// <summary>
    /// Width is estimated from the character count rather than measured from the font. For example,
    /// height 2.5, width factor 1 and four characters give 2.5 × 1 × 0.8 × 4 = 8.
    /// </summary>
    internal double ApproxWidth => Height * WidthFactor * 0.8 * (TextString ?? "").Length;
    internal override IEnumerable<Point3d> ExtentPoints()
    {
      var dir = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0);
      var up = new Vector3d(-Math.Sin(Rotation), Math.Cos(Rotation), 0);
      return new[] { Position, Position + dir * ApproxWidth, Position + up * Height, Position + dir * ApproxWidth + up * Height };
    }
    internal override void Transform(Matrix3d m)
    {
      var dir = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
      var scale = dir.Length;
      Position = Position.TransformBy(m);
      AlignmentPoint = AlignmentPoint.TransformBy(m);
      Rotation = Math.Atan2(dir.Y, dir.X);
      if (scale > 0) Height *= scale;
    }
  }

  public class AttributeDefinition : DBText
  {
    public AttributeDefinition() { }
    public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
    { Position = position; TextString = text; Tag = tag; Prompt = prompt; TextStyleId = style; }
    public string Tag { get; set; } = "";
    public string Prompt { get; set; } = "";
    public bool Constant { get; set; }
    public bool Invisible { get; set; }
    public bool IsMTextAttributeDefinition { get; set; }
    public MText MTextAttributeDefinition { get; set; }
  }

  public class AttributeReference : DBText
  {
    public AttributeReference() { }
    public AttributeReference(Point3d position, string text, string tag, ObjectId style) { Position = position; TextString = text; Tag = tag; TextStyleId = style; }
    public string Tag { get; set; } = "";
    public bool Invisible { get; set; }
    public bool IsMTextAttribute { get; set; }
    public MText MTextAttribute { get; set; }
    /// <summary>Copies the definition's text properties, placed by the reference's transform.</summary>
    public void SetAttributeFromBlock(AttributeDefinition def, Matrix3d blockTransform)
    {
      Tag = def.Tag; TextString = def.TextString; Height = def.Height; Rotation = def.Rotation; WidthFactor = def.WidthFactor;
      Oblique = def.Oblique; TextStyleId = def.TextStyleId; HorizontalMode = def.HorizontalMode; VerticalMode = def.VerticalMode;
      Invisible = def.Invisible; Position = def.Position; AlignmentPoint = def.AlignmentPoint;
      Layer = def.Layer; Color = def.Color; Linetype = def.Linetype;
      IsMTextAttribute = def.IsMTextAttributeDefinition;
      if (def.MTextAttributeDefinition != null) MTextAttribute = (MText)def.MTextAttributeDefinition.Clone();
      Transform(blockTransform);
    }
    public void SetAttributeFromBlock(Matrix3d blockTransform) => Transform(blockTransform);
  }

  public delegate MTextFragmentCallbackStatus MTextFragmentCallback(MTextFragment fragment, object userData);
  public enum MTextFragmentCallbackStatus { Terminate = 0, Continue = 1 }

  public class MTextFragment
  {
    public string Text { get; internal set; }
    public Point3d Location { get; internal set; }
    public double WidthFactor { get; internal set; } = 1;
    public string Font { get; internal set; } = "";
    public Color Color { get; internal set; }
  }

  public class MText : Entity
  {
    public string Contents { get; set; } = "";
    /// <summary>The contents with formatting codes removed and paragraph breaks as new lines.</summary>
    public string Text => StripFormatting(Contents);
    public Point3d Location { get; set; }
    public double TextHeight { get; set; } = 2.5;
    public double Width { get; set; }
    public double Height { get; set; }
    public double Rotation { get; set; }
    public Vector3d Direction { get => new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0); set => Rotation = Math.Atan2(value.Y, value.X); }
    public Vector3d Normal { get; set; } = Vector3d.ZAxis;
    public ObjectId TextStyleId { get; set; }
    public string TextStyleName => TextStyleId.Target is TextStyleTableRecord t ? t.Name : "Standard";
    public AnnotativeStates Annotative { get; set; } = AnnotativeStates.False;
    /// <summary>
    /// Both sizes are estimates, not font measurements: 1.6 text heights per line and 0.8 per
    /// character of the longest line, with no wrapping at Width. Three lines at height 2.5 give 2.5
    /// × 3 × 1.6 = 12 tall.
    /// </summary>
    public double ActualHeight => TextHeight * Math.Max(1, Text.Split('\n').Length) * 1.6;
    public double ActualWidth => TextHeight * 0.8 * Text.Split('\n').Max(l => l.TrimEnd('\r').Length);
    public void ExplodeFragments(MTextFragmentCallback callback) => ExplodeFragments(callback, null);
    /// <summary>
    /// Gives one fragment per line with formatting already stripped, an empty Font and the entity's
    /// own color, whereas AutoCAD splits at every change of format.
    /// </summary>
    public void ExplodeFragments(MTextFragmentCallback callback, object userData)
    {
      var lines = Text.Split('\n');
      for (int i = 0; i < lines.Length; i++)
      {
        var f = new MTextFragment { Text = lines[i].TrimEnd('\r'), Location = Location - new Vector3d(0, TextHeight * 1.6 * (i + 1), 0), Color = Color };
        if (callback(f, userData) == MTextFragmentCallbackStatus.Terminate) break;
      }
    }
    internal static string StripFormatting(string s)
    {
      if (string.IsNullOrEmpty(s)) return "";
      s = s.Replace("\\\\", "\u0001").Replace("\\{", "\u0002").Replace("\\}", "\u0003");
      s = Regex.Replace(s, @"\\[PpNn]", "\r\n");
      s = Regex.Replace(s, @"\\[ACcFfHhQqTtWwpa][^;]*;", "");
      s = Regex.Replace(s, @"\\S([^;]*)[\^/#]([^;]*);", "$1/$2");
      s = Regex.Replace(s, @"\\[LlOoKk]", "");
      s = s.Replace("\\~", " ").Replace("{", "").Replace("}", "");
      return s.Replace("\u0001", "\\").Replace("\u0002", "{").Replace("\u0003", "}");
    }
    internal override IEnumerable<Point3d> ExtentPoints()
    {
      double w = Width > 0 ? Width : ActualWidth, h = ActualHeight;
      return new[] { Location, Location + new Vector3d(w, 0, 0), Location - new Vector3d(0, h, 0), Location + new Vector3d(w, -h, 0) };
    }
    internal override void Transform(Matrix3d m)
    {
      var dir = Direction.TransformBy(m);
      var scale = dir.Length;
      Location = Location.TransformBy(m);
      Rotation = Math.Atan2(dir.Y, dir.X);
      if (scale > 0) { TextHeight *= scale; Width *= scale; }
    }
    internal override IEnumerable<Entity> ExplodePieces()
    {
      var lines = Text.Split('\n');
      for (int i = 0; i < lines.Length; i++)
        yield return new DBText { TextString = lines[i].TrimEnd('\r'), Height = TextHeight, Rotation = Rotation, TextStyleId = TextStyleId, Position = Location - new Vector3d(0, TextHeight * (1 + 1.6 * i), 0) };
    }
  }

  /// <summary>Edits an MText's contents: selecting, stripping formatting and changing case.</summary>
  public class TextEditor
  {
    public enum ExitStatus { ExitQuit = 0, UpdateChanges = 1 }
    private readonly MText mtext;
    private string contents;
    private TextEditor(MText mtext) { this.mtext = mtext; contents = mtext.Contents; }
    public static TextEditor CreateTextEditor(MText mtext) => mtext == null ? null : new TextEditor(mtext);
    public TextEditorSelection Selection { get; private set; }
    public void SelectAll() { Selection = new TextEditorSelection(this); }
    internal string Contents { get => contents; set => contents = value; }
    public void Close(ExitStatus status) { if (status == ExitStatus.UpdateChanges) mtext.Contents = contents; }
  }

  public class TextEditorSelection
  {
    private readonly TextEditor editor;
    internal TextEditorSelection(TextEditor editor) { this.editor = editor; }
    public bool CanChangeCase => true;
    public string Text => MText.StripFormatting(editor.Contents);
    public void RemoveAllFormatting() { editor.Contents = MText.StripFormatting(editor.Contents).Replace("\r\n", "\\P"); }
    public void ChangeToUppercase() { editor.Contents = CaseOutsideCodes(editor.Contents, true); }
    public void ChangeToLowercase() { editor.Contents = CaseOutsideCodes(editor.Contents, false); }
    private static string CaseOutsideCodes(string s, bool upper) =>
      Regex.Replace(s, @"(\\[A-Za-z][^;\\{}]*;|\\[A-Za-z])|([^\\]+)", m => m.Groups[2].Success ? (upper ? m.Value.ToUpperInvariant() : m.Value.ToLowerInvariant()) : m.Value);
  }

  public class Field : DBObject
  {
    public Field() { }
    public Field(string code) { FieldCode = code; }
    public string FieldCode { get; set; } = "";
    public string Format { get; set; } = "";
    private string value;
    /// <summary>The evaluated value; before evaluation the field code with its %&lt;...&gt;% brackets removed.</summary>
    public string GetStringValue() => value ?? Regex.Replace(FieldCode ?? "", @"%<\\?[A-Za-z]*\s*|>%", "");
    /// <summary>
    /// Evaluates an object property field, \AcObjProp Object(%&lt;\_ObjId n&gt;%).Property \f "%prN": that
    /// property of the object whose id pointer is n, with N decimals; "####" when there is no such object.
    /// </summary>
    public void Evaluate()
    {
      var m = Regex.Match(FieldCode ?? "", @"\\AcObjProp Object\(%<\\_ObjId (\d+)>%\)\.(\w+)(?: \\f ""([^""]*)"")?");
      // Any other field code is left unevaluated here, whereas AutoCAD evaluates many kinds of
      // field.
      if (!m.Success) return;
      var db = Database ?? HostApplicationServices.WorkingDatabase;
      var obj = db.AllObjects.FirstOrDefault(o => !o.IsErased && o.IdPtr.ToString() == m.Groups[1].Value);
      var v = obj?.GetType().GetProperty(m.Groups[2].Value)?.GetValue(obj);
      var pr = Regex.Match(m.Groups[3].Value, @"%pr(\d+)");
      // Only the %prN precision is applied, defaulting to LUPREC, and other format codes such as
      // units are ignored, unlike AutoCAD.
      value = v == null ? "####" : v is double d ? d.ToString("F" + (pr.Success ? pr.Groups[1].Value : db.Luprec.ToString()), System.Globalization.CultureInfo.InvariantCulture)
        : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
    }
    public override string ToString() => FieldCode;
  }
}
