using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One printed line of the electronic journal of a 3-inch printer: the line ('~' for a space),
    /// the consecutive number and the clerk number.
    /// </summary>
    public abstract class EjReport3Inch : EcrDataUnit
    {
        private const int LineLength = 48;

        public string Description = "";
        public int ConsNo;
        public int ClerkNo;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, LineLength);
            writer.Write(ConsNo);
            writer.Write(ClerkNo);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, LineLength);
            ConsNo = reader.ReadInt32();
            ClerkNo = reader.ReadInt32();
        }
    }

    public class EjReport3InchX1 : EjReport3Inch
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_EJ_3INCH_X1;
        }
    }

    public class EjReport3InchZ1 : EjReport3Inch
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_EJ_3INCH_Z1;
        }
    }
}
