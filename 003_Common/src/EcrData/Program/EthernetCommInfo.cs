/*
 * Carries eight text fields of the register's network identity as one unit. Write sends them in a
 * fixed order, each through WriteText with the same slot length, and Read takes them back in that
 * same order, so the field list in Write and the sequence in Read must stay identical.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The register's network identity, uploaded at login and sent in answer to a network
    /// search. CheckSum holds "checksum/boot/app".
    /// </summary>
    public class EthernetCommInfo : EcrDataUnit
    {
        /// <summary>
        /// All eight fields share this one slot length, so the unit is eight slots of 32 in a row;
        /// changing it moves where every later field starts.
        /// </summary>
        private const int FieldLength = 32;

        public string MacAddr = "";
        public string IPAddr = "";
        public string Model = "";
        public string KeyBoard = "";
        public string Printer = "";
        public string Version = "";
        public string CheckSum = "";
        public string ProtocolVersion = "";

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_ETHERNET;
        }

        public override void Write(BinaryWriter writer)
        {
            // The array literal fixes the stream order; it must match the assignment order in
            // Read.
            foreach (string field in new[] { MacAddr, IPAddr, Model, KeyBoard, Printer, Version, CheckSum, ProtocolVersion })
                WriteText(writer, field, FieldLength);
        }

        public override void Read(BinaryReader reader)
        {
            MacAddr = ReadText(reader, FieldLength);
            IPAddr = ReadText(reader, FieldLength);
            Model = ReadText(reader, FieldLength);
            KeyBoard = ReadText(reader, FieldLength);
            Printer = ReadText(reader, FieldLength);
            Version = ReadText(reader, FieldLength);
            CheckSum = ReadText(reader, FieldLength);
            ProtocolVersion = ReadText(reader, FieldLength);
        }
    }
}
