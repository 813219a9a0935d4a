using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The stock of one PLU: its code and the quantity on hand.
    /// </summary>
    public class Stock : EcrDataUnit
    {
        public ulong Code;
        public int Total;

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_STOCK;
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(Code);
            writer.Write(Total);
        }

        public override void Read(BinaryReader reader)
        {
            Code = reader.ReadUInt64();
            Total = reader.ReadInt32();
        }
    }
}
