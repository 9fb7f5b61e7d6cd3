// The start: does the CAD host's part and no more. Opens the model, makes it the active document (and its
// first plan view, or the one the model names, the active view), loads RMEOutput.dll, creates the command
// class named on the line, calls its Execute as the host does, prints the Result and message, and saves the
// document when a path is given.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: RevitHost.exe MODEL.json COMMAND.CLASS [SAVED.json]");
            return 2;
        }
        var app = new Autodesk.Revit.ApplicationServices.Application();
        var doc = app.OpenDocumentFile(args[0]);
        var uidoc = new UIDocument(doc);
        if (uidoc.ActiveView == null)
            uidoc.ActiveView = doc.OfType<ViewPlan>().FirstOrDefault() ?? doc.OfType<View>().FirstOrDefault();
        var uiapp = new UIApplication(app) { ActiveUIDocument = uidoc };

        var plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMEOutput.dll"));
        var command = (IExternalCommand)Activator.CreateInstance(plugin.GetType(args[1], true));
        string message = "";
        Result result;
        try
        {
            result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }
        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
        {
            result = Result.Cancelled;
        }
        catch (Exception ex)
        {
            result = Result.Failed;
            message = ex.ToString();
        }
        Console.WriteLine("Result: " + result + (string.IsNullOrEmpty(message) ? "" : " " + message));
        if (args.Length > 2) doc.SaveAs(args[2]);
        return 0;
    }
}
