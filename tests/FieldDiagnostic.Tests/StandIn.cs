using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FieldDiagnostic.Tests
{
    /// <summary>
    /// Runs the analyzer stand-in (stubs/analyzer/analyzer.py) at /dev/ttyUSB0 for one test, with
    /// a short calibration and analysis delay.
    /// </summary>
    class StandIn : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";

        readonly Process _process;

        public StandIn(params string[] args)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while(!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));

            var script = Path.Combine(dir, "stubs", "analyzer", "analyzer.py");
            _process = Process.Start(new ProcessStartInfo("python3",
                "\"" + script + "\" --delay 0.2 " + string.Join(" ", args.Select(arg => "\"" + arg + "\"")))
                { UseShellExecute = false });
            Wizard.WaitFor(() => File.Exists(Port));
        }

        /// <summary>
        /// Stops the stand-in's process, so the port stays open but nothing answers, as an analyzer
        /// that is busy or hung.
        /// </summary>
        public void Freeze()
        {
            Process.Start(new ProcessStartInfo("kill", "-STOP " + _process.Id) { UseShellExecute = false }).WaitForExit();
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
            File.Delete(Port);
        }
    }
}
