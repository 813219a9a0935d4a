/*
 * Serialises one PLU in a fixed order: code, description slot, two prices, one 16-bit value per
 * Status member in enum order, three group bytes, the linked code, two quantities, the minimum
 * stock and the last sold date. Read consumes the same sequence. Status and group values live in
 * private arrays and are reached only through index-based accessors.
 */
using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One PLU: code, description, two prices, one value per Status (AUTO_TARE and MIX_AND_MATCH
    /// hold numbers, the others 0 or 1), the three group numbers, the linked PLU, two quantities,
    /// the minimum stock and the date it last sold.
    /// </summary>
    public class Plu : EcrDataUnit
    {
        private const int DescriptionLength = 24;
        private const int GroupCount = 3;

        /// <summary>
        /// The members index the status array and fix the order of the status block on the wire.
        /// With the 33 members here that block is 66 bytes; inserting a member moves every later
        /// value and adds two bytes to each PLU.
        /// </summary>
        public enum Status
        {
            PRESET,
            PRESET_OVERRIDE,
            TAXABLE_BY_RATE1,
            TAXABLE_BY_RATE2,
            TAXABLE_BY_RATE3,
            TAXABLE_BY_RATE4,
            FOOD_STAMP_ELIGIBLE,
            NEGATIVE_ITEM,
            HASH,
            SINGLE_ITEM,
            NON_ADD_COMP,
            GALLONAGE_ITEM,
            INVENTORY_ITEM,
            DISABLE,
            SCALABLE,
            AUTO_SCALE,
            CONDIMENT,
            COMPULSORY_CONDIMENT_ENTRY,
            PRINT_ON_RECEIPT,
            DISPLAY_PLU,
            PRINT_ON_CHECK,
            PRINT_PRICE_ON_RECEIPT,
            PRINT_PRICE_ON_CHECK,
            DISABLE_PROMO,
            COUNTER_NOT_RESET,
            PRESET_OVERRIDE_IN_MGR_CONTROL,
            DISABLE_RETURN_AND_VOID,
            PRICE_CHANGE_ITEM,
            ALLOW_DISCOUNTS,
            PRINT_ON_JOURNAL,
            PRINT_PRICE_ON_JOURNAL,
            AUTO_TARE,
            MIX_AND_MATCH
        }

        public ulong PluCode;
        public string Description = "";
        public uint Price1;
        public uint Price2;
        private ushort[] status = new ushort[Enum.GetValues(typeof(Status)).Length];
        private byte[] group = new byte[GroupCount];
        public ulong PluLinkCode;
        public ushort Quantity1;
        public ushort Quantity2;
        public uint MinimunStock;
        public uint LastSoldDate;

        public int GetStatus(Status _status)
        {
            return status[(int)_status];
        }

        /// <summary>
        /// The int is cast to ushort, keeping the low 16 bits, so 70000 is stored as 4464.
        /// </summary>
        public void SetStatus(Status _status, int _value)
        {
            status[(int)_status] = (ushort)_value;
        }

        /// <summary>Group 1, 2 or 3 of the PLU.</summary>
        public int GetGroup(int _number)
        {
            return group[_number - 1];
        }

        /// <summary>
        /// _number counts from 1, so group 1 is stored at index 0 and group 3 at index 2, while 0
        /// or 4 throws IndexOutOfRangeException. The value is cast to byte, so anything above 255
        /// wraps around.
        /// </summary>
        public void SetGroup(int _number, int _group)
        {
            group[_number - 1] = (byte)_group;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_PLU;
        }

        /// <summary>
        /// Apart from the description slot, the unit takes 8 + 4 + 4 + 66 + 3 + 8 + 2 + 2 + 4 + 4 =
        /// 105 bytes.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.Write(PluCode);
            WriteText(writer, Description, DescriptionLength);
            writer.Write(Price1);
            writer.Write(Price2);
            foreach (ushort value in status)
                writer.Write(value);
            // The three group bytes are written raw with no length prefix, between the status
            // block and the linked code.
            writer.Write(group);
            writer.Write(PluLinkCode);
            writer.Write(Quantity1);
            writer.Write(Quantity2);
            writer.Write(MinimunStock);
            writer.Write(LastSoldDate);
        }

        public override void Read(BinaryReader reader)
        {
            PluCode = reader.ReadUInt64();
            Description = ReadText(reader, DescriptionLength);
            Price1 = reader.ReadUInt32();
            Price2 = reader.ReadUInt32();
            for (int i = 0; i < status.Length; i++)
                status[i] = reader.ReadUInt16();
            // Takes the next three bytes as the new group array, in the same position Write put
            // them.
            group = reader.ReadBytes(GroupCount);
            PluLinkCode = reader.ReadUInt64();
            Quantity1 = reader.ReadUInt16();
            Quantity2 = reader.ReadUInt16();
            MinimunStock = reader.ReadUInt32();
            LastSoldDate = reader.ReadUInt32();
        }
    }
}
