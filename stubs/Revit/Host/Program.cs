// Plain stand-in for Revit's start: reads an add-in manifest, starts its applications, prints the
// ribbon they build, opens a stand-in document and runs the named command on it.
// Usage: RevitHost.exe <path-to-.addin> [CommandClassFullName] [pick answers...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace RevitHost
{
    /// <summary>
    /// Loads each assembly named in the manifest, creates each Application and DBApplication class,
    /// calls OnStartup, raises ApplicationInitialized and prints the ribbon. It then opens an empty
    /// Project1.rvt from the temp folder with its events and runs the class named by the second
    /// argument as a command, with the remaining arguments queued as pick answers. Finally it
    /// closes the document and calls OnShutdown on each application that started.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: RevitHost.exe <path-to-.addin> [CommandClassFullName] [pick answers...]");
                return 1;
            }
            try
            {
                var manifest = Path.GetFullPath(args[0]);
                var folder = Path.GetDirectoryName(manifest);
                var entries = XDocument.Load(manifest).Root.Elements("AddIn")
                    .Select(a => new
                    {
                        Type = (string)a.Attribute("Type"),
                        Assembly = Path.Combine(folder, ((string)a.Element("Assembly")).Trim().Replace('\\', Path.DirectorySeparatorChar)),
                        ClassName = ((string)a.Element("FullClassName")).Trim(),
                    }).ToList();

                var app = new Application();
                var controlled = new ControlledApplication(app);
                var uiControlled = new UIControlledApplication(controlled);
                var applications = new List<IExternalApplication>();
                var dbApplications = new List<IExternalDBApplication>();
                var commandAssemblies = new List<Assembly>();

                // As Revit does, an add-in that fails to start is reported and the others still load.
                var exit = 0;
                foreach (var entry in entries)
                {
                    var assembly = Assembly.LoadFrom(entry.Assembly);
                    commandAssemblies.Add(assembly);
                    if (entry.Type == "Command") continue;
                    var type = assembly.GetType(entry.ClassName);
                    // An unknown class returns 2 at once, so no later add-in loads, whereas Revit
                    // reports the add-in and goes on.
                    if (type == null) { Console.WriteLine("Unknown class: " + entry.ClassName); return 2; }
                    try
                    {
                        if (entry.Type == "Application")
                        {
                            var a = (IExternalApplication)Activator.CreateInstance(type);
                            Console.WriteLine("OnStartup " + entry.ClassName + ": " + a.OnStartup(uiControlled));
                            applications.Add(a);
                        }
                        else if (entry.Type == "DBApplication")
                        {
                            var a = (IExternalDBApplication)Activator.CreateInstance(type);
                            Console.WriteLine("OnStartup " + entry.ClassName + ": " + a.OnStartup(controlled));
                            dbApplications.Add(a);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Add-in " + entry.ClassName + " failed to start: " + ex);
                        exit = 3;
                    }
                }
                controlled.RaiseApplicationInitialized();
                PrintRibbon(uiControlled);

                var docPath = Path.Combine(Path.GetTempPath(), "RevitHost", "Project1.rvt");
                Directory.CreateDirectory(Path.GetDirectoryName(docPath));
                if (!File.Exists(docPath)) File.WriteAllText(docPath, string.Empty);
                controlled.RaiseDocumentOpening();
                var doc = app.OpenDocumentFile(docPath);
                controlled.RaiseDocumentOpened(doc);

                if (args.Length > 1)
                {
                    var commandType = commandAssemblies.Select(a => a.GetType(args[1])).FirstOrDefault(t => t != null);
                    if (commandType == null) { Console.WriteLine("Unknown class: " + args[1]); exit = 2; }
                    else
                    {
                        foreach (var answer in args.Skip(2)) Selection.Answers.Enqueue(answer);
                        var command = (IExternalCommand)Activator.CreateInstance(commandType);
                        var data = new ExternalCommandData(new UIApplication(app, doc));
                        var message = string.Empty;
                        var result = command.Execute(data, ref message, new ElementSet());
                        Console.WriteLine("Result: " + result);
                        if (!string.IsNullOrEmpty(message)) Console.WriteLine("Message: " + message);
                    }
                }

                controlled.RaiseDocumentClosing(doc);
                doc.Close(false);
                controlled.RaiseDocumentClosed(doc);
                foreach (var a in applications) a.OnShutdown(uiControlled);
                foreach (var a in dbApplications) a.OnShutdown(controlled);
                return exit;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return 3;
            }
        }

        private static void PrintRibbon(UIControlledApplication ui)
        {
            foreach (var tab in ui.TabNames)
            {
                var panels = ui.GetRibbonPanels(tab);
                if (panels.Count == 0) continue;
                Console.WriteLine("Tab: " + tab);
                foreach (var panel in panels)
                {
                    Console.WriteLine("  Panel: " + panel.Name);
                    foreach (var item in panel.GetItems())
                    {
                        var stack = panel.StackIndexOf(item) > 0 ? " [stack " + panel.StackIndexOf(item) + "]" : string.Empty;
                        switch (item)
                        {
                            case PushButton b: Console.WriteLine("    Button: " + b.Name + " \"" + b.ItemText + "\" -> " + b.ClassName + stack); break;
                            default: Console.WriteLine("    ---"); break;
                        }
                    }
                }
            }
        }
    }
}
