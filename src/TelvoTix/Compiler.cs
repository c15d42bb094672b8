using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace TelvoTix
{
    public abstract class Compiler
    {
        public static Action<XMLLadderProgram, TelvoTix_Project> OnCompileEnd;

        static Regex nameRegex = new Regex("^[A-Za-z][A-Za-z0-9_]*$");
        static Regex addressRegex = new Regex(@"^\s*([A-Za-z]+):(\d+)(?:\.([A-Za-z]+))?\s*$");

        /// <summary>
        /// Limits used by compilation.
        /// </summary>
        public CompilerParameters Parameters { get; set; }

        /// <summary>
        /// Returns null for a valid ladder name, otherwise the reason it is refused.
        /// </summary>
        public string CheckValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "A ladder name cannot be empty.";
            if (!nameRegex.IsMatch(name))
                return "A ladder name must start with a letter and hold only letters, digits and '_'.";
            return null;
        }

        /// <summary>
        /// Splits an address FILE:index[.ATTR]: parts[1] is the file, parts[2] the index and
        /// parts[3] the attribute. Text that is no address gives an empty array.
        /// </summary>
        public bool ParsePrimitiveAddress(object context, string address, out string[] parts)
        {
            Match match = addressRegex.Match(address ?? "");
            parts = match.Success ? match.Groups.Cast<Group>().Select(g => g.Value).ToArray() : new string[0];
            return match.Success;
        }
    }
}
