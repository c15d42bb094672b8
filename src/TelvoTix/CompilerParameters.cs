using System.Security.Cryptography;

namespace TelvoTix
{
    public abstract class CompilerParameters
    {
        /// <summary>
        /// Per-platform address space sizes, which each platform supplies as limits.
        /// </summary>
        public abstract int MAX_REG_COUNT { get; } //max # of memory addresses
        public abstract int MAX_FLT_COUNT { get; } //max # of float addresses
        public abstract int MAX_BIN_COUNT { get; } //max # of bool addresses
        public abstract int MAX_TMR_COUNT { get; } //max # of timer addresses
        public abstract int MAX_CTR_COUNT { get; } //max # of counter addresses
        public abstract int MAX_INP_COUNT { get; } //max # of input addresses
        public abstract int MAX_OUT_COUNT { get; } //max # of output addresses
        public abstract int MAX_CW_COUNT { get; }
        public abstract int MAX_CB_COUNT { get; }

        public abstract int MAX_INTERLOCK { get; } //max number of interlocks allowed per host

        public abstract int COMMS_FILE_SIZE { get; } //max number of ints in comms file
    }

}
