using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One group: description and one 0/1 value per Status. GroupM walks Status by position
    /// against the TB_GROUP columns after DESC, so the members keep that column order.
    /// </summary>
    public class Group : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public enum Status
        {
            ADD_TO_GROUP_TTL,
            SEND_TO_KP,
            KP_PORT_NUM_RCPT,
            KP_PORT1,
            KP_PORT2,
            PRINT_RED_ON_KP,
            KP_PORT3
        }

        public string Description = "";
        private byte[] status = new byte[Enum.GetValues(typeof(Status)).Length];

        public int GetStatus(Status _status)
        {
            return status[(int)_status];
        }

        public void SetStatus(Status _status, int _value)
        {
            status[(int)_status] = (byte)_value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_GROUP;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(status);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            status = reader.ReadBytes(status.Length);
        }
    }
}
