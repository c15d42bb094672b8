/*
 * Builds .NET exceptions from exception data reported by a device, with the message text composed
 * once in the constructor. The ladder variant lets the base build the address, code and
 * description, then appends rung details to the same protected message field.
 */
using System;

namespace ObroVel
{
    public class FirmwareException : System.Exception
    {
        uint exceptionAddress;
        uint exceptionCode;
        /// <summary>
        /// Protected so the derived constructor can append to the text after the base constructor
        /// fills it.
        /// </summary>
        protected string message;

        public uint ExceptionAddress
        {
            get { return exceptionAddress; }
        }

        public uint ExceptionCode
        {
            get { return exceptionCode; }
        }

        public override string Message
        {
            get { return message; }
        }

        public FirmwareException(Device.ExceptionData exceptionData)
        {
            exceptionAddress = exceptionData.address;
            exceptionCode = exceptionData.type & 0x4EFFFFFFu;

            string[] exceptionList = { "Interrupt", "Undefined", "Undefined", "Undefined", 
                "Load/fetch address error", "Store address error", "Instruction bus error", "Data bus error", "Syscall", "Breakpoint", "Reserved instruction", 
                "Coprocessor unusable", "Arithmetic overflow", "Trap", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved" };

            // Codes of 19 or more fall past the table's end and get a generic description instead
            // of throwing.
            string exceptionDescription = (exceptionCode < exceptionList.Length) ? exceptionList[exceptionCode] : "Unknown Error";

            message = String.Format("Firmware Address: 0x{0:X}\nError Code: {1}\nDescription: {2}",
                exceptionAddress, exceptionCode, exceptionDescription);
        }

        public override string ToString()
        {
            return Message;
        }
    }

    public class LadderProgramException : FirmwareException
    {
        int rungNumber;
        int subRungNumber;

        public int RungNumber
        {
            get { return rungNumber; }
        }

        public int SubRungNumber
        {
            get { return subRungNumber; }
        }

        public LadderProgramException(Device.ExceptionData exceptionData)
            :
            base(exceptionData)
        {
            // Both rung numbers share one 32-bit value. For 0x00030007, the low half gives rung 7
            // and the high half gives subroutine rung 3.
            rungNumber = (int)(exceptionData.rungNumber & 0x0000ffff);
            subRungNumber = (int)((exceptionData.rungNumber >> 16) & 0x0000ffff);
            // The base constructor runs first, so message already holds the base text when this
            // appends to it.
            message += String.Format("\n\nLadder Rung: {0}\nSubroutine Rung: {1}", rungNumber, subRungNumber);
        }
    }
}
