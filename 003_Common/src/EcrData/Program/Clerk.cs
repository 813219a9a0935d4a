/*
 * Turns one clerk record to and from its 30-byte binary form: 16 bytes of description text, the
 * code as an 8-byte integer, then one byte for each Status value, in that order.
 */
using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One clerk: description, code (the clerk's password) and one 0/1 value per Status.
    /// ClerkM walks Status by position against the TB_CLERK columns after CODE.
    /// </summary>
    public class Clerk : EcrDataUnit
    {
        private const int DescriptionLength = 16;

        public enum Status
        {
            TRAIN_CLERK,
            ALLOW_X_REPORTS,
            ALLOW_Z_MODE,
            ALLOW_PGM_MODE,
            ALLOW_S_MODE,
            ALLOW_VOID_MODE
        }

        public string Description = "";
        public ulong Code;
        /// <summary>
        /// Sized by the number of Status members, so adding a member lengthens every unit's binary
        /// form.
        /// </summary>
        private byte[] status = new byte[Enum.GetValues(typeof(Status)).Length];

        public int GetStatus(Status _status)
        {
            return status[(int)_status];
        }

        public void SetStatus(Status _status, int _value)
        {
            // The value is cast to byte, so 256 is stored as 0.
            status[(int)_status] = (byte)_value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_CLERK;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(Code);
            writer.Write(status);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            Code = reader.ReadUInt64();
            status = reader.ReadBytes(status.Length);
        }
    }
}
