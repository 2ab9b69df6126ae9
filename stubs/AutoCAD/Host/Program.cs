// Start program of the plain AutoCAD stand-in: does NETLOAD's part and runs one command with queued answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
  /// <summary>
  /// AcadHost.exe [--plugin PATH | PATH.dll | default] COMMAND [answers...]
  /// Answers are queued for the command's prompts: numbers as double, "x,y[,z]" as Point3d, anything else as text.
  /// </summary>
  internal static class Program
  {
    private static int Main(string[] args)
    {
      var list = args.ToList();
      var plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Realtime.AutoCAD.Toolkit.dll");
      var at = list.FindIndex(a => a == "--plugin");
      if (at >= 0 && at + 1 < list.Count) { plugin = list[at + 1]; list.RemoveRange(at, 2); }
      else if (list.Count > 0 && list[0].EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) { plugin = list[0]; list.RemoveAt(0); }
      else if (list.Count > 0 && list[0] == "default") list.RemoveAt(0);
      if (list.Count == 0)
      {
        Console.WriteLine("usage: AcadHost.exe [--plugin PATH | PATH.dll | default] COMMAND [answers...]");
        return 1;
      }
      var applications = new List<IExtensionApplication>();
      try
      {
        var assembly = Assembly.LoadFrom(plugin);
        Type[] types;
        try { types = assembly.GetTypes(); }
        catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }

        Application.DocumentManager.Add("acad.dwt");
        foreach (var t in types.Where(t => Try(() => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)))
        {
          var app = (IExtensionApplication)Activator.CreateInstance(t, true);
          app.Initialize();
          applications.Add(app);
        }

        var command = list[0];
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var method = types.SelectMany(t => Try(() => t.GetMethods(all)) ?? new MethodInfo[0])
          .FirstOrDefault(m => Try(() => m.GetCustomAttributes<CommandMethodAttribute>().Any(c => string.Equals(c.GlobalName, command, StringComparison.OrdinalIgnoreCase))));
        if (method == null)
        {
          Console.WriteLine("Unknown command: " + command);
          return 1;
        }
        foreach (var answer in list.Skip(1)) Editor.Answers.Enqueue(Parse(answer));
        Console.WriteLine("Command: " + command);
        var target = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true);
        method.Invoke(target, null);
        return 0;
      }
      catch (System.Exception ex)
      {
        Console.WriteLine((ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).ToString());
        return 1;
      }
      finally
      {
        // Terminate runs as soon as this single command ends, whereas AutoCAD calls it only when
        // the application shuts down.
        foreach (var app in applications)
        {
          try { app.Terminate(); }
          catch (System.Exception ex) { Console.WriteLine(ex.Message); }
        }
      }
    }

    /// <summary>A type or method that cannot be loaded here (for example it names WPF) is skipped.</summary>
    private static T Try<T>(Func<T> f)
    {
      try { return f(); }
      catch (System.Exception ex) when (ex is TypeLoadException || ex is FileNotFoundException || ex is BadImageFormatException) { return default(T); }
    }

    private static object Parse(string answer)
    {
      if (double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
      var parts = answer.Split(',');
      if (parts.Length >= 2 && parts.Length <= 3)
      {
        var v = new double[3];
        if (parts.Select((p, i) => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])).All(ok => ok))
          return new Point3d(v);
      }
      return answer;
    }
  }
}
