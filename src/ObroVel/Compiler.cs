/*
 * Validates a ladder program for the ObroVel device and stamps it with a checksum. Compile walks
 * every enabled contact of every enabled rung and sends each operand through CheckAddress.
 * CheckAddress compares the address index against the limit that CompilerParameters gives for its
 * file, and any failure goes into Messages. Compile then hashes the XML of all rungs into
 * program.Checksum, marks the program compiled only when no message was added, and raises
 * OnCompileEnd. The single instance reads its limits from the default hardware info set in the
 * private constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TelvoTix;

namespace ObroVel
{
    /// <summary>
    /// Compile resets program.tag to an empty set of these values.
    /// </summary>
    public enum ActivatedFeature
    {
        Extended_Lookup
    }

    /// <summary>
    /// Checks a ladder program against the limits of the ObroVel device and computes its
    /// checksum.
    /// </summary>
    public class Compiler : TelvoTix.Compiler
    {
        /// <summary>
        /// Built once and reused by every compile, since the checksum depends on the exact XML this
        /// serializer writes for the rung array.
        /// </summary>
        static XmlSerializer rungSerializer = new XmlSerializer(typeof(XMLRung[]));
        /// <summary>
        /// The only instance, since the constructor is private; IDE.Platform reaches it through
        /// Instance.
        /// </summary>
        static Compiler instance = new Compiler();

        public static Compiler Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The messages of the last compile.
        /// </summary>
        public List<DebugLocator> Messages { get; private set; } = new List<DebugLocator>();

        Compiler()
        {
            Parameters = new CompilerParameters(Device.HWInfo.Default);
        }

        /// <summary>
        /// Returns the program, now compiled, or null when it has errors.
        /// </summary>
        public XMLLadderProgram Compile(XMLLadderProgram program, TelvoTix_Project project)
        {
            // Each run makes a new list, so a list taken from an earlier compile keeps its
            // messages.
            Messages = new List<DebugLocator>();

            foreach (XMLRung rung in program.Rungs)
            {
                if (!rung.Enabled)
                    continue;
                foreach (XMLContact contact in rung.Contacts)
                {
                    if (!contact.Enabled)
                        continue;
                    switch ((EnumContactType)contact.ContactType)
                    {
                        case EnumContactType.NO_Contact:
                        case EnumContactType.NC_Contact:
                            // FIRST SCAN is not an address, so it skips the check.
                            if (contact.Source != "FIRST SCAN")
                                CheckAddress(contact.Source, contact, program);
                            break;
                        case EnumContactType.Output_Contact:
                            CheckAddress(contact.Destination, contact, program);
                            break;
                        case EnumContactType.Compare_Contact:
                            CheckAddress(contact.Arg1, contact, program);
                            CheckAddress(contact.Arg2, contact, program);
                            break;
                        case EnumContactType.Move_Contact:
                            CheckAddress(contact.Source, contact, program);
                            CheckAddress(contact.Destination, contact, program);
                            break;
                        case EnumContactType.SubroutineCall_Contact:
                            // Arg1 holds lines split on '\n' and the second line names the
                            // subroutine, so "x\nPump" looks up Pump in the project's library. An
                            // Arg1 with one line counts as missing, and a name found among main
                            // programs rather than subroutines is also refused.
                            string[] callData = (contact.Arg1 ?? "").Split('\n');
                            XMLLadderProgram subroutine = callData.Length > 1 ? project.LadderLibrary[callData[1]] : null;
                            if (subroutine == null || !subroutine.IsSubroutine)
                                Messages.Add(new DebugLocator(CompileMsg.ERROR, "Subroutine does not exist: " + contact.Arg1.Replace('\n', ' '), contact, program));
                            break;
                    }
                }
            }

            using (StringWriter writer = new StringWriter())
            {
                // Every rung is serialized, disabled ones too, so enabling or disabling a rung
                // changes the checksum even though disabled rungs skip the checks.
                rungSerializer.Serialize(writer, program.Rungs);
                int checksum = 17;
                foreach (char c in writer.ToString())
                    checksum = unchecked(checksum * 31 + c);
                // Clearing the sign bit keeps the stored checksum in 0 to 2147483647.
                program.Checksum = checksum & 0x7FFFFFFF;
            }

            program.tag = new HashSet<ActivatedFeature>();
            program.compiled = Messages.Count == 0;

            // Raised for failed compiles as well, before the null return.
            if (OnCompileEnd != null)
                OnCompileEnd(program, project);

            return program.compiled ? program : null;
        }

        /// <summary>
        /// An operand is a number or an address whose index lies within the limits of its file.
        /// </summary>
        void CheckAddress(string address, XMLContact contact, XMLLadderProgram program)
        {
            double number;
            string[] parts;
            FileType type;

            // A plain number is a constant and needs no limit.
            if (double.TryParse(address, out number))
                return;

            // Both the FILE:index form and a file name that FileType knows are required; failing
            // either reports Invalid address.
            if (!ParsePrimitiveAddress(null, address, out parts) || !Enum.TryParse(parts[1], true, out type))
            {
                Messages.Add(new DebugLocator(CompileMsg.ERROR, "Invalid address: " + address, contact, program));
                return;
            }

            // Indexed by the numeric value of the parsed FileType, so this order has to follow the
            // order of that enum's members.
            int[] limits = { Parameters.MAX_INP_COUNT, Parameters.MAX_OUT_COUNT, Parameters.MAX_REG_COUNT, Parameters.MAX_FLT_COUNT,
                Parameters.MAX_BIN_COUNT, Parameters.MAX_CW_COUNT, Parameters.MAX_CB_COUNT, Parameters.MAX_TMR_COUNT, Parameters.MAX_CTR_COUNT };
            int index;
            // Indexes are zero-based: against the 72 input limit, input index 71 passes and 72 is
            // out of range.
            if (!int.TryParse(parts[2], out index) || index >= limits[(int)type])
                Messages.Add(new DebugLocator(CompileMsg.ERROR, "Address out of range: " + address + " (" + type + " holds " + limits[(int)type] + ")", contact, program));
        }
    }

    /// <summary>
    /// The REG, FLT, BIN, CW and CB limits are read from the hardware info on every get; the other
    /// limits are fixed here.
    /// </summary>
    public class CompilerParameters : TelvoTix.CompilerParameters
    {
        Device.HWInfo hardware;

        public CompilerParameters(Device.HWInfo hardware)
        {
            this.hardware = hardware;
        }

        public override int MAX_REG_COUNT { get { return hardware.REGCount; } }
        public override int MAX_FLT_COUNT { get { return hardware.FLTCount; } }
        public override int MAX_BIN_COUNT { get { return hardware.BINCount; } }
        public override int MAX_CW_COUNT { get { return hardware.CWCount; } }
        public override int MAX_CB_COUNT { get { return hardware.CBCount; } }
        // A master module and 8 slave modules, 8 inputs and 8 outputs each.
        public override int MAX_INP_COUNT { get { return 72; } }
        public override int MAX_OUT_COUNT { get { return 72; } }
        public override int MAX_TMR_COUNT { get { return 64; } }
        public override int MAX_CTR_COUNT { get { return 64; } }
        public override int MAX_INTERLOCK { get { return 8; } }
        public override int COMMS_FILE_SIZE { get { return 64; } }
    }
}
