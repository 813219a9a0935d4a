using System.Collections.Generic;
using System.IO;

namespace Common.EcrData
{
    /// <summary>
    /// The units of one program table or report, as moved by CommC: AddUnit(byte[]) takes a block
    /// or a whole file apart into units, ToArray puts units back into bytes.
    /// </summary>
    public class EcrData<T> where T : EcrDataUnit, new()
    {
        private static readonly int unitSize = SizeOf(new T());

        public List<T> DataUnit = new List<T>();

        public int UnitCount
        {
            get { return DataUnit.Count; }
        }

        /// <summary>The total length of the units' binary form.</summary>
        public int UnitLength
        {
            get { return UnitCount * unitSize; }
        }

        public void AddUnit(T unit)
        {
            DataUnit.Add(unit);
        }

        /// <summary>Adds every unit that the bytes hold; null or empty adds none.</summary>
        public void AddUnit(byte[] raw)
        {
            if (raw == null || raw.Length == 0)
                return;
            if (raw.Length % unitSize != 0)
                throw new InvalidDataException(typeof(T).Name + ": " + raw.Length + " bytes are no whole number of " + unitSize + "-byte units");

            using (BinaryReader reader = new BinaryReader(new MemoryStream(raw)))
            {
                for (int i = 0; i < raw.Length / unitSize; i++)
                {
                    T unit = new T();
                    unit.Read(reader);
                    DataUnit.Add(unit);
                }
            }
        }

        /// <summary>The binary form of unitCount units from firstUnit on.</summary>
        public byte[] ToArray(int firstUnit, int unitCount)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                for (int i = firstUnit; i < firstUnit + unitCount; i++)
                    DataUnit[i].Write(writer);
            }
            return stream.ToArray();
        }

        private static int SizeOf(T unit)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
                unit.Write(writer);
            return stream.ToArray().Length;
        }
    }
}
