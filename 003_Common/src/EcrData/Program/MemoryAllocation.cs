/*
 * Sends eleven unsigned 32-bit counts as one unit. Write emits them in declaration order and Read
 * assigns them in the same order, each taking four little-endian bytes through BinaryWriter and
 * BinaryReader, so the whole unit is 11 × 4 = 44 bytes.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// How the register divides its memory: the numbers of PLUs, clerks, groups, price levels and
    /// mix and match entries, the EJ lines, the checks, and the total and used memory.
    /// </summary>
    public class MemoryAllocation : EcrDataUnit
    {
        /// <summary>
        /// The wire order is the order of the Write and Read calls, which here follows the
        /// declaration order; moving a field in one method without the other shifts every later
        /// value.
        /// </summary>
        public uint PLUNum;
        public uint ClerkNum;
        public uint GroupNum;
        public uint PriceLevel;
        public uint MixAndMatchNum;
        public uint EjLine;
        public uint CheckNum;
        public uint CheckLine;
        public uint CheckType;
        public uint TotalMemory;
        public uint UsedMemory;

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_MEMORY_ALLOCATION;
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(PLUNum);
            writer.Write(ClerkNum);
            writer.Write(GroupNum);
            writer.Write(PriceLevel);
            writer.Write(MixAndMatchNum);
            writer.Write(EjLine);
            writer.Write(CheckNum);
            writer.Write(CheckLine);
            writer.Write(CheckType);
            writer.Write(TotalMemory);
            writer.Write(UsedMemory);
        }

        /// <summary>
        /// Reads exactly 44 bytes. A shorter stream makes ReadUInt32 throw EndOfStreamException
        /// after the earlier fields have already been overwritten.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            PLUNum = reader.ReadUInt32();
            ClerkNum = reader.ReadUInt32();
            GroupNum = reader.ReadUInt32();
            PriceLevel = reader.ReadUInt32();
            MixAndMatchNum = reader.ReadUInt32();
            EjLine = reader.ReadUInt32();
            CheckNum = reader.ReadUInt32();
            CheckLine = reader.ReadUInt32();
            CheckType = reader.ReadUInt32();
            TotalMemory = reader.ReadUInt32();
            UsedMemory = reader.ReadUInt32();
        }
    }
}
