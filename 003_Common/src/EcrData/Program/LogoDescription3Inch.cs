/*
 * Mirrors the 2-inch logo unit with slots of 48. The jagged array indexed by LogoType holds rows
 * of 6, 6 and 10 lines, and Write and Read walk it row by row and line by line, so the stream is
 * 22 slots of 48 in enum order.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The logo messages of a 3-inch printer: 6 preamble, 6 postamble and 10 endorsement lines
    /// of 48 bytes each. Its LogoType values equal LogoDescription.LogoType's.
    /// </summary>
    public class LogoDescription3Inch : EcrDataUnit
    {
        private const int LineLength = 48;

        /// <summary>
        /// The order must match the rows of lines: PREAMBLE picks row 0 and ENDORSEMENT row 2. A
        /// new member with no matching row makes the lookups throw.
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
            return EcrDataCmd.ECR_PGM_LOGO_DESCRIPTION_3INCH;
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
