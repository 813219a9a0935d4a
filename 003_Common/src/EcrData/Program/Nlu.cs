using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One NLU slot: the code of the PLU it calls up (0 for none).
    /// </summary>
    public class Nlu : EcrDataUnit
    {
        public ulong PluCode;

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_NLU;
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(PluCode);
        }

        public override void Read(BinaryReader reader)
        {
            PluCode = reader.ReadUInt64();
        }
    }
}
