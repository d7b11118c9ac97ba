namespace Welvinex.DMS.VirtualPrinterClient2
{
    /// <summary>The driver of the virtual print queues that QueueInstaller adds.</summary>
    public class PrintHandler
    {
    }
}
