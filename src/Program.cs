/*
 * Installs or removes virtual printer queues in the system-wide printer configuration, based on
 * the printer list from ClientSettings. Main accepts exactly one argument, matched
 * case-insensitively to a mode, and dispatches to one of the two routines. Each routine opens a
 * system-level configuration, walks the configured printers and compares them to installed queues
 * by name, ignoring case. Queues already in the wanted state are skipped, so running either mode
 * again leaves those queues unchanged.
 */
using Esatto.VirtualPrinter;
using Welvinex.DMS.VirtualPrinterClient2;
using System;
using System.Linq;

namespace Welvinex.DMS.VirtualPrinterClient.QueueInstaller
{
    class Program
    {
        private enum Mode
        {
            Install = 0,
            Uninstall = 1
        }

        static void Main(string[] args)
        {
            var mode = Mode.Install;
            // TryParse also accepts numeric text, so "1" means Uninstall, but "7" parses to an
            // undefined value that IsDefined then rejects.
            if (args.Length != 1 ||
                !Enum.TryParse(args[0], true, out mode) ||
                !Enum.IsDefined(mode))
            {
                Console.WriteLine("Usage: QueueInstaller.exe install|uninstall");
                Environment.Exit(-1);
            }

            switch (mode)
            {
                case Mode.Install:
                    InstallQueues();
                    break;

                case Mode.Uninstall:
                    UninstallQueues();
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        private static void InstallQueues()
        {
            // Every new queue uses PrintHandler's full type name and its assembly's file location
            // as the driver.
            var driverName = typeof(PrintHandler).FullName;
            var driverFileName = typeof(PrintHandler).Assembly.Location;
            using (var vps = new VirtualPrinterSystemConfiguration(VirtualPrinterConfigurationAccessLevel.System))
            {
                var queues = new ClientSettings().Printers;
                foreach (var desired in queues)
                {
                    // Matching ignores case, so "Invoices" counts as installed when "INVOICES"
                    // exists.
                    if (vps.Printers.Any(p => string.Equals(p.Name, desired.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        Console.WriteLine("Skipping " + desired.Name + " because it is already installed.");
                        continue;
                    }
                    Console.WriteLine("Installing " + desired.Name + "...");
                    vps.Printers.Add(desired.Name, driverName, driverFileName,
                        desired.PrintQueueLocation, desired.PrintQueueComment);
                }
            }
        }

        private static void UninstallQueues()
        {
            using (var vps = new VirtualPrinterSystemConfiguration(VirtualPrinterConfigurationAccessLevel.System))
            {
                var queues = new ClientSettings().Printers;
                foreach (var settings in queues)
                {
                    // FirstOrDefault yields null when no installed queue has a matching name.
                    var installed = vps.Printers.FirstOrDefault(
                        p => string.Equals(p.Name, settings.Name, StringComparison.OrdinalIgnoreCase));
                    if (installed == null)
                    {
                        Console.WriteLine("Skipping " + settings.Name + " because it is not installed.");
                        continue;
                    }
                    Console.WriteLine("Removing " + installed.Name + "...");
                    vps.Printers.Remove(installed);
                }
            }
        }
    }
}
