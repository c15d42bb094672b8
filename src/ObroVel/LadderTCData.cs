namespace ObroVel
{
    /// <summary>
    /// Runtime value of a timer or counter: its status bits, accumulator and preset.
    /// </summary>
    public class LadderTCData
    {
        public byte statusBits;
        public int Accum;
        public int Preset;

        public override string ToString()
        {
            return "Status: " + statusBits + " Accum: " + Accum + " Preset: " + Preset;
        }
    }
}
