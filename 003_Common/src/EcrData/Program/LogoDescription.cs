/*
 * Holds 22 logo lines in a jagged array indexed by LogoType. Write and Read walk it the same way,
 * outer row then inner line, so the stream is the preamble lines, then the postamble lines, then
 * the endorsement lines, each a slot of LineLength.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The logo messages of a 2-inch printer: 6 preamble, 6 postamble and 10 endorsement lines
    /// of 32 bytes each.
    /// </summary>
    public class LogoDescription : EcrDataUnit
    {
        private const int LineLength = 32;

        /// <summary>
        /// The values index the outer array of lines, so their order must match the row order
        /// there: PREAMBLE 0, POSTAMBLE 1, ENDORSEMENT 2.
        /// </summary>
        public enum LogoType
        {
            PREAMBLE,
            POSTAMBLE,
            ENDORSEMENT
        }

        private string[][] lines =
        {
            new[] { "", "", "", "", "", "" },
            new[] { "", "", "", "", "", "" },
            new[] { "", "", "", "", "", "", "", "", "", "" }
        };

        /// <summary>
        /// _line must be below that row's length (6, 6 or 10); otherwise the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetLogoDesc(LogoType _type, int _line)
        {
            return lines[(int)_type][_line];
        }

        public void SetLogoDesc(LogoType _type, int _line, string _desc)
        {
            lines[(int)_type][_line] = _desc;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_LOGO_DESCRIPTION;
        }

        public override void Write(BinaryWriter writer)
        {
            foreach (string[] type in lines)
                foreach (string line in type)
                    WriteText(writer, line, LineLength);
        }

        public override void Read(BinaryReader reader)
        {
            foreach (string[] type in lines)
                for (int i = 0; i < type.Length; i++)
                    type[i] = ReadText(reader, LineLength);
        }
    }
}
