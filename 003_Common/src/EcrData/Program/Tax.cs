/*
 * Carries one tax record between the program and the register: the description text, then rate and
 * kind as 32-bit integers, then one byte per Gst member. Read takes the fields in the order Write
 * puts them out, and Getcmd names the command the record goes under.
 */
using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One tax: description, rate, kind (0 add-on, 1 VAT) and whether it is taxable by each of
    /// the three GST rates.
    /// </summary>
    public class Tax : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public enum Gst
        {
            GST_1,
            GST_2,
            GST_3
        }

        public string Description = "";
        public int TaxRate;
        public int TaxKind;
        /// <summary>
        /// Sized from the Gst enum, so three bytes, each reached by the Gst value cast to int.
        /// </summary>
        private byte[] gst = new byte[Enum.GetValues(typeof(Gst)).Length];

        public int GetGst(Gst _gst)
        {
            return gst[(int)_gst];
        }

        public void SetGst(Gst _gst, int _value)
        {
            // Keeps only the low byte, so 1 stays 1 but 257 is stored as 1.
            gst[(int)_gst] = (byte)_value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_TAX;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(TaxRate);
            writer.Write(TaxKind);
            writer.Write(gst);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            TaxRate = reader.ReadInt32();
            TaxKind = reader.ReadInt32();
            gst = reader.ReadBytes(gst.Length);
        }
    }
}
