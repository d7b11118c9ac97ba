/*
 * Reads printer definitions from ClientSettings.json in the application's base directory when
 * constructed; each entry names a printer and gives its queue location and comment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Welvinex.DMS.VirtualPrinterClient2
{
    public class ClientSettings
    {
        public ClientSettings()
        {
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ClientSettings.json"));
            // The JSON must be a top-level array of printer objects; a file holding just null
            // leaves Printers null.
            Printers = JsonSerializer.Deserialize<List<PrinterSettings>>(json);
        }

        public List<PrinterSettings> Printers { get; }
    }

    public class PrinterSettings
    {
        public string Name { get; set; }
        public string PrintQueueLocation { get; set; }
        public string PrintQueueComment { get; set; }
    }
}
