using System;
using System.IO;
using System.Text;

namespace Common.EcrData
{
    /// <summary>
    /// One record of register data. Each unit has a fixed-length binary form: its fields in the
    /// order the models use, integers little-endian at their own width, text as a fixed number of
    /// UTF-8 bytes padded with zeros. The register and the .pgm files carry units in this form.
    /// </summary>
    public abstract class EcrDataUnit
    {
        /// <summary>The command that moves this kind of unit.</summary>
        public abstract EcrDataCmd Getcmd();

        public abstract void Write(BinaryWriter writer);

        public abstract void Read(BinaryReader reader);

        protected static void WriteText(BinaryWriter writer, string text, int length)
        {
            byte[] buff = new byte[length];
            if (text != null)
            {
                // cut at a character, never inside one
                int chars = text.Length;
                while (Encoding.UTF8.GetByteCount(text.Substring(0, chars)) > length)
                    chars--;
                Encoding.UTF8.GetBytes(text, 0, chars, buff, 0);
            }
            writer.Write(buff);
        }

        protected static string ReadText(BinaryReader reader, int length)
        {
            byte[] buff = reader.ReadBytes(length);
            int end = Array.IndexOf(buff, (byte)0);
            return Encoding.UTF8.GetString(buff, 0, end < 0 ? buff.Length : end);
        }
    }
}
