namespace ChessSpider
{
    /// <summary>
    /// CPU speed is in MHz, RAM in whole gigabytes, and DiskType is free text.
    /// </summary>
    public class SystemPerformance
    {
        // Properties to store system performance metrics
        public int CpuSpeedMHz { get; set; }
        public int RamGB { get; set; }
        public string DiskType { get; set; }
    }
}
