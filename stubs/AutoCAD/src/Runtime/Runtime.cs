// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Runtime.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Runtime
{
  /// <summary>
  /// The runtime types have no native side: DisposableWrapper wraps nothing, so UnmanagedObject is
  /// always IntPtr.Zero, and Dispose and AttachUnmanagedObject do nothing. ProgressMeter writes to
  /// standard output instead of AutoCAD's status bar.
  /// </summary>
  [Flags]
  public enum CommandFlags { Modal = 0, NoTileMode = 32, Session = 0x200000 }

  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public sealed class CommandMethodAttribute : Attribute
  {
    public CommandMethodAttribute(string globalName) : this(null, globalName, null, CommandFlags.Modal) { }
    public CommandMethodAttribute(string globalName, CommandFlags flags) : this(null, globalName, null, flags) { }
    public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) : this(groupName, globalName, null, flags) { }
    /// <summary>
    /// groupName and localizedNameId are dropped, so only GlobalName and Flags can be read back,
    /// unlike AutoCAD's attribute, which also exposes GroupName and LocalizedNameId.
    /// </summary>
    public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
    { GlobalName = globalName; Flags = flags; }
    public string GlobalName { get; }
    public CommandFlags Flags { get; }
  }

  public interface IExtensionApplication
  {
    void Initialize();
    void Terminate();
  }

  public enum ErrorStatus
  {
    OK = 0, NotApplicable = 3, InvalidInput = 5, KeyNotFound = 83, DuplicateKey = 84, NullObjectId = 73,
    WasErased = 86, WrongObjectType = 50, NotOpenForWrite = 81, NoActiveTransactions = 280,
    InvalidLayer = 9, UserBreak = -5002, FileNotFound = 400, InvalidIndex = 26
  }

  public class Exception : System.Exception
  {
    public Exception() : this(ErrorStatus.NotApplicable) { }
    public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
    public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
    public ErrorStatus ErrorStatus { get; }
  }

  public abstract class DisposableWrapper : IDisposable
  {
    public IntPtr UnmanagedObject => IntPtr.Zero;
    public void Dispose() { }
  }

  public class RXObject : DisposableWrapper
  {
    public static RXClass GetClass(Type type) => RXClass.GetClass(type);
    public RXClass GetRXClass() => RXClass.GetClass(GetType());
  }

  /// <summary>One instance per .NET type, so classes compare by reference.</summary>
  public class RXClass : RXObject
  {
    private static readonly Dictionary<Type, RXClass> classes = new Dictionary<Type, RXClass>();
    private RXClass(Type type) { Type = type; }
    internal Type Type { get; }
    public static new RXClass GetClass(Type type)
    {
      lock (classes)
      {
        if (!classes.TryGetValue(type, out var c)) classes[type] = c = new RXClass(type);
        return c;
      }
    }
    public string Name => "AcDb" + (Type.Name.StartsWith("DB") ? Type.Name.Substring(2) : Type.Name);
    public string DxfName => DatabaseServices.DxfNames.Of(Type);
    public bool IsDerivedFrom(RXClass other) => other != null && other.Type.IsAssignableFrom(Type);
    public override string ToString() => Name;
  }

  public static class Interop
  {
    public static void AttachUnmanagedObject(DisposableWrapper wrapper, IntPtr unmanagedPointer, bool autoDelete) { }
  }

  public enum LispDataType : short { Int16 = 5003 }

  /// <summary>Writes progress to standard output.</summary>
  public class ProgressMeter : IDisposable
  {
    private int limit, pos;
    public void Start() { pos = 0; }
    public void Start(string displayString) { pos = 0; Console.WriteLine(displayString); }
    public void SetLimit(int max) { limit = max; }
    public void MeterProgress() { pos++; }
    public void Stop() { Console.WriteLine("Done " + pos + "/" + limit); }
    public void Dispose() { }
  }

  public static class Converter
  {
    public static string DistanceToString(double value) => value.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture);
  }
}
