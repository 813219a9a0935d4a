using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The settings of one port, one value per OptionType. PortC walks OptionType by position
    /// against its option rows, so the members keep the TB_PORT column order.
    /// </summary>
    public class CommunicationOption : EcrDataUnit
    {
        public enum OptionType
        {
            BaudRate,
            Parity,
            DataBit,
            StopBit,
            Device,
            PrtType,
            DspType,
            ScaleType,
            KP_INITIAL_FEEDING_LINE,
            KP_ENDING_FEEDING_LINE,
            INITIAL_FEEDING_LINE_ON_SLIP,
            Eft,
            PrintLineOnHardCheckError
        }

        private ushort[] option = new ushort[Enum.GetValues(typeof(OptionType)).Length];

        public int GetCommOption(OptionType _type)
        {
            return option[(int)_type];
        }

        public void SetCommOption(OptionType _type, int _value)
        {
            option[(int)_type] = (ushort)_value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_COMMUNICATION_OPTION;
        }

        public override void Write(BinaryWriter writer)
        {
            foreach (ushort value in option)
                writer.Write(value);
        }

        public override void Read(BinaryReader reader)
        {
            for (int i = 0; i < option.Length; i++)
                option[i] = reader.ReadUInt16();
        }
    }
}
