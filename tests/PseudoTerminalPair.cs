/*
 * Starts one socat process that links two pseudo-terminals and exposes them as symlinks in a fresh
 * temporary folder. The constructor waits for both links, and Dispose kills socat and deletes the
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace iEdge4.Tests
{
    /// <summary>
    /// Two linked pseudo-terminals made by socat: the program opens PortPath, the test plays the
    /// unit on UnitPath (or hands it to a receiver such as rb).
    /// </summary>
    internal sealed class PseudoTerminalPair : IDisposable
    {
        private readonly Process socat;
        private readonly string dir;

        public string PortPath { get; }
        public string UnitPath { get; }

        public PseudoTerminalPair()
        {
            // A Guid-named folder per pair keeps tests that run at the same time apart.
            dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            PortPath = Path.Combine(dir, "port");
            UnitPath = Path.Combine(dir, "unit");
            // raw and echo=0 let bytes pass through unchanged and send nothing back to the writer.
            socat = Process.Start(new ProcessStartInfo("socat",
                $"PTY,link={PortPath},raw,echo=0 PTY,link={UnitPath},raw,echo=0") { UseShellExecute = false });
            // Polls up to 100 × 50 ms, about five seconds, for socat to create both links.
            for (int i = 0; i < 100 && !(File.Exists(PortPath) && File.Exists(UnitPath)); i++)
            {
                Thread.Sleep(50);
            }
            if (!File.Exists(PortPath) || !File.Exists(UnitPath))
            {
                // Cleans up here because a throwing constructor leaves the caller no instance to
                // dispose.
                Dispose();
                throw new InvalidOperationException("socat made no pseudo-terminal pair");
            }
        }

        /// <summary>Opens the unit's end; reads give up after five seconds.</summary>
        public SerialPort OpenUnit()
        {
            SerialPort unit = new SerialPort(UnitPath, 115200) { ReadTimeout = 5000, WriteTimeout = 5000 };
            unit.Open();
            return unit;
        }

        public void Dispose()
        {
            try
            {
                // An InvalidOperationException from a process that is already gone is ignored, so
                // the folder is still deleted.
                if (!socat.HasExited)
                {
                    socat.Kill();
                    socat.WaitForExit(2000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                // The recursive delete removes the links along with the folder.
                Directory.Delete(dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
