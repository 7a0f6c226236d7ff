namespace MotornoiseAnalyzeHelper
{
    public enum NoiseType { Motor, Gear, SyncMagnet, AsyncMagnet }

    /// <summary>
    /// One noise line of a profile. Begin and End are its frequencies in Hz, computed by Form1.
    /// </summary>
    public class FrequencyProfile
    {
        public string Name { get; set; }
        public NoiseType Type { get; set; }
        public double? Begin { get; set; }
        public double? End { get; set; }
        public double? Multiplier { get; set; }
        public double? Divisor { get; set; }
        public double? Sideband { get; set; }
        public bool Enabled { get; set; }
    }
}
