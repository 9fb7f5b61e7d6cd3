using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RMEOutput.Tests
{
    /// <summary>
    /// Runs a command as README's start command does (the host program's Main on a model file, picks on
    /// standard input), in this process, so that the test can act in its dialogs as a user would: drive is
    /// called on the dialog thread each time a form becomes visible (clicks there should go through BeginInvoke).
    /// Returns what the run printed.
    /// </summary>
    static class HostRun
    {
        public static string Dir => AppDomain.CurrentDomain.BaseDirectory;

        public static string Model(string name, string json)
        {
            string path = Path.Combine(Path.GetTempPath(), "rme-" + Guid.NewGuid().ToString("N") + "-" + name);
            File.WriteAllText(path, json);
            return path;
        }

        public static string Run(string model, string command, string saved, string input, Action<Form> drive)
        {
            var main = Assembly.LoadFrom(Path.Combine(Dir, "RevitHost.exe")).EntryPoint;
            var output = new StringWriter();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var shown = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    shown.IntersectWith(open);
                    foreach (var f in open.Where(f => shown.Add(f))) drive?.Invoke(f);
                };
                timer.Start();
                TextWriter oldOut = Console.Out;
                TextReader oldIn = Console.In;
                Console.SetOut(output);
                Console.SetIn(new StringReader(input ?? ""));
                try { main.Invoke(null, new object[] { new[] { model, command, saved } }); }
                catch (Exception ex) { error = ex; }
                finally { timer.Stop(); Console.SetOut(oldOut); Console.SetIn(oldIn); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException(output.ToString());
            if (error != null) throw new Exception(output.ToString(), error);
            return output.ToString();
        }
    }
}
