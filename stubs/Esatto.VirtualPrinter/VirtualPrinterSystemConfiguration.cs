// Stand-in for the Esatto.VirtualPrinter library, which adds print queues to the Windows print spooler.
// It keeps the installed queues in VirtualPrinters.txt in Path.GetTempPath(), one tab-separated line a queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Esatto.VirtualPrinter
{
    /// <summary>
    /// Printers load from the file on construction and are saved only by Dispose, so undisposed
    /// changes are lost; the access level is ignored.
    /// </summary>
    public enum VirtualPrinterConfigurationAccessLevel
    {
        System
    }

    public class VirtualPrinter
    {
        public string[] Fields;

        public string Name => Fields[0];
    }

    public class VirtualPrinterCollection : List<VirtualPrinter>
    {
        public void Add(string name, string driverName, string driverFileName, string location, string comment)
        {
            Add(new VirtualPrinter { Fields = new[] { name, driverName, driverFileName, location, comment } });
        }
    }

    public class VirtualPrinterSystemConfiguration : IDisposable
    {
        private readonly string fileName = Path.Combine(Path.GetTempPath(), "VirtualPrinters.txt");

        public VirtualPrinterSystemConfiguration(VirtualPrinterConfigurationAccessLevel accessLevel)
        {
            if (File.Exists(fileName))
            {
                Printers.AddRange(File.ReadAllLines(fileName).Select(l => new VirtualPrinter { Fields = l.Split('\t') }));
            }
        }

        public VirtualPrinterCollection Printers { get; } = new VirtualPrinterCollection();

        public void Dispose()
        {
            File.WriteAllLines(fileName, Printers.Select(p => string.Join("\t", p.Fields)));
        }
    }
}
