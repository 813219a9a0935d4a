/*
 * Keeps thirteen 100-slot byte arrays of option values and a block of miscellaneous settings, and
 * moves them as one unit. Write emits the thirteen arrays as raw bytes in a fixed group order. It
 * then writes the store name, five currency logos, five round end/value pairs, the limits, the
 * tare weights, the machine number, the passwords and the KP start number. Read consumes the same
 * sequence into the same fields. Every accessor is a plain indexed get or set on one array, so
 * only the runtime checks the indexes.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The register options: 100 one-byte slots in each of the 13 option groups (System to
    /// Journa, the order of TB_OPTIONS), then the values of TB_OPTIONS_MISC in its column order.
    /// </summary>
    public class Options : EcrDataUnit
    {
        /// <summary>
        /// Each group is 100 bytes on the wire, and Read asks for this many bytes per group.
        /// </summary>
        private const int SlotCount = 100;
        private const int StoreNameLength = 8;
        /// <summary>
        /// The store name slot of 8 comes first, then five currency logo slots of 5 each.
        /// </summary>
        private const int CurrencyLogoLength = 5;

        /// <summary>
        /// The declaration order does not fix the stream. The groups array in Write and the
        /// sequence in Read do, and both must list the groups identically.
        /// </summary>
        private byte[] systemOption = new byte[SlotCount];
        private byte[] printOption = new byte[SlotCount];
        private byte[] reportOption = new byte[SlotCount];
        private byte[] taxOption = new byte[SlotCount];
        private byte[] currencyOption = new byte[SlotCount];
        private byte[] roundOption = new byte[SlotCount];
        private byte[] logoOption = new byte[SlotCount];
        private byte[] kpOption = new byte[SlotCount];
        private byte[] barcodeOption = new byte[SlotCount];
        private byte[] ejOption = new byte[SlotCount];
        private byte[] trainModeOption = new byte[SlotCount];
        private byte[] tableOption = new byte[SlotCount];
        private byte[] journaOption = new byte[SlotCount];

        public string StoreName = "";
        private string[] currencyLogo = { "", "", "", "", "" };
        /// <summary>
        /// Both arrays hold five entries. Write loops over the length of roundEnd and pairs each
        /// end with the roundValue at the same index, so the two lengths must match.
        /// </summary>
        private int[] roundEnd = new int[5];
        private int[] roundValue = new int[5];
        public uint DrawerLimit;
        public uint CheckChgLimit;
        private uint[] tareWeight = new uint[5];
        public uint MachineNum;
        public uint TrainPassword;
        /// <summary>
        /// Four mode passwords and two EFT passwords go onto the wire as consecutive 32-bit values,
        /// on either side of KpStartNum.
        /// </summary>
        private uint[] modePassword = new uint[4];
        public uint KpStartNum;
        private uint[] eftPassword = new uint[2];

        /// <summary>
        /// The index runs from 0 to 99; anything else throws IndexOutOfRangeException. Every other
        /// option-group accessor below works the same way on its own array.
        /// </summary>
        public byte GetSystemOption(int _index)
        {
            return systemOption[_index];
        }

        /// <summary>
        /// The int is cast to byte, keeping only the low 8 bits: 300 is stored as 44 and -1 as 255.
        /// The same holds for every option-group setter.
        /// </summary>
        public void SetSystemOption(int _index, int _value)
        {
            systemOption[_index] = (byte)_value;
        }

        public byte GetPrintOption(int _index)
        {
            return printOption[_index];
        }

        public void SetPrintOption(int _index, int _value)
        {
            printOption[_index] = (byte)_value;
        }

        public byte GetReportOption(int _index)
        {
            return reportOption[_index];
        }

        public void SetReportOption(int _index, int _value)
        {
            reportOption[_index] = (byte)_value;
        }

        public byte GetTaxOption(int _index)
        {
            return taxOption[_index];
        }

        public void SetTaxOption(int _index, int _value)
        {
            taxOption[_index] = (byte)_value;
        }

        public byte GetCurrencyOption(int _index)
        {
            return currencyOption[_index];
        }

        public void SetCurrencyOption(int _index, int _value)
        {
            currencyOption[_index] = (byte)_value;
        }

        public byte GetRoundOption(int _index)
        {
            return roundOption[_index];
        }

        public void SetRoundOption(int _index, int _value)
        {
            roundOption[_index] = (byte)_value;
        }

        public byte GetLogoOption(int _index)
        {
            return logoOption[_index];
        }

        public void SetLogoOption(int _index, int _value)
        {
            logoOption[_index] = (byte)_value;
        }

        public byte GetKPOption(int _index)
        {
            return kpOption[_index];
        }

        public void SetKPOption(int _index, int _value)
        {
            kpOption[_index] = (byte)_value;
        }

        public byte GetBarcodeOption(int _index)
        {
            return barcodeOption[_index];
        }

        public void SetBarcodeOption(int _index, int _value)
        {
            barcodeOption[_index] = (byte)_value;
        }

        public byte GetEJOption(int _index)
        {
            return ejOption[_index];
        }

        public void SetEJOption(int _index, int _value)
        {
            ejOption[_index] = (byte)_value;
        }

        public byte GetTrainModeOption(int _index)
        {
            return trainModeOption[_index];
        }

        public void SetTrainModeOption(int _index, int _value)
        {
            trainModeOption[_index] = (byte)_value;
        }

        public byte GetTableOption(int _index)
        {
            return tableOption[_index];
        }

        public void SetTableOption(int _index, int _value)
        {
            tableOption[_index] = (byte)_value;
        }

        public byte GetJournaOption(int _index)
        {
            return journaOption[_index];
        }

        public void SetJournaOption(int _index, int _value)
        {
            journaOption[_index] = (byte)_value;
        }

        /// <summary>
        /// Index 0 to 4 for currency logos. The same five-entry range applies to round end, round
        /// value and tare weight, while mode passwords take 0 to 3 and EFT passwords 0 or 1.
        /// </summary>
        public string GetCurrencyLogo(int _index)
        {
            return currencyLogo[_index];
        }

        public void SetCurrencyLogo(int _index, string _logo)
        {
            currencyLogo[_index] = _logo;
        }

        /// <summary>
        /// Stored as a signed int and written with the int overload, so negative values survive a
        /// Write and Read round trip.
        /// </summary>
        public int GetRoundEnd(int _index)
        {
            return roundEnd[_index];
        }

        public void SetRoundEnd(int _index, int _value)
        {
            roundEnd[_index] = _value;
        }

        public int GetRoundValue(int _index)
        {
            return roundValue[_index];
        }

        public void SetRoundValue(int _index, int _value)
        {
            roundValue[_index] = _value;
        }

        public uint GetTareWeight(int _index)
        {
            return tareWeight[_index];
        }

        public void SetTareWeight(int _index, uint _value)
        {
            tareWeight[_index] = _value;
        }

        public uint GetModePassword(int _index)
        {
            return modePassword[_index];
        }

        public void SetModePassword(int _index, uint _value)
        {
            modePassword[_index] = _value;
        }

        public uint GetEftPassword(int _index)
        {
            return eftPassword[_index];
        }

        public void SetEftPassword(int _index, uint _value)
        {
            eftPassword[_index] = _value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_OPTIONS;
        }

        public override void Write(BinaryWriter writer)
        {
            // Lists the option groups in stream order. BinaryWriter writes a byte array as its raw
            // bytes with no length prefix, so the thirteen groups add 13 × 100 = 1300 bytes.
            byte[][] groups = { systemOption, printOption, reportOption, taxOption, currencyOption, roundOption, logoOption,
                                kpOption, barcodeOption, ejOption, trainModeOption, tableOption, journaOption };
            foreach (byte[] slots in groups)
                writer.Write(slots);
            // The text slots follow the option groups: first the store name, then each currency
            // logo in index order.
            WriteText(writer, StoreName, StoreNameLength);
            foreach (string logo in currencyLogo)
                WriteText(writer, logo, CurrencyLogoLength);
            // Interleaves end and value per index (end0, value0, end1, value1, and so on), which
            // gives ten 4-byte values.
            for (int i = 0; i < roundEnd.Length; i++)
            {
                writer.Write(roundEnd[i]);
                writer.Write(roundValue[i]);
            }
            // The remaining fixed-width values are two limits, five tare weights, the machine
            // number, the training password, four mode passwords, the KP start number and two EFT
            // passwords: 16 unsigned 4-byte values, or 64 bytes.
            writer.Write(DrawerLimit);
            writer.Write(CheckChgLimit);
            foreach (uint value in tareWeight)
                writer.Write(value);
            writer.Write(MachineNum);
            writer.Write(TrainPassword);
            foreach (uint value in modePassword)
                writer.Write(value);
            writer.Write(KpStartNum);
            foreach (uint value in eftPassword)
                writer.Write(value);
        }

        public override void Read(BinaryReader reader)
        {
            // Each group takes the next 100 bytes, in the same order as the groups array in Write;
            // reordering only one side would load values into the wrong group.
            systemOption = reader.ReadBytes(SlotCount);
            printOption = reader.ReadBytes(SlotCount);
            reportOption = reader.ReadBytes(SlotCount);
            taxOption = reader.ReadBytes(SlotCount);
            currencyOption = reader.ReadBytes(SlotCount);
            roundOption = reader.ReadBytes(SlotCount);
            logoOption = reader.ReadBytes(SlotCount);
            kpOption = reader.ReadBytes(SlotCount);
            barcodeOption = reader.ReadBytes(SlotCount);
            ejOption = reader.ReadBytes(SlotCount);
            trainModeOption = reader.ReadBytes(SlotCount);
            tableOption = reader.ReadBytes(SlotCount);
            journaOption = reader.ReadBytes(SlotCount);
            StoreName = ReadText(reader, StoreNameLength);
            // The logo, round, tare and password arrays are filled in place, so their fixed
            // lengths decide how many values are read.
            for (int i = 0; i < currencyLogo.Length; i++)
                currencyLogo[i] = ReadText(reader, CurrencyLogoLength);
            // Reads the pairs interleaved, as Write emitted them; reading all the ends first would
            // mix values across the two arrays.
            for (int i = 0; i < roundEnd.Length; i++)
            {
                roundEnd[i] = reader.ReadInt32();
                roundValue[i] = reader.ReadInt32();
            }
            DrawerLimit = reader.ReadUInt32();
            CheckChgLimit = reader.ReadUInt32();
            for (int i = 0; i < tareWeight.Length; i++)
                tareWeight[i] = reader.ReadUInt32();
            MachineNum = reader.ReadUInt32();
            TrainPassword = reader.ReadUInt32();
            for (int i = 0; i < modePassword.Length; i++)
                modePassword[i] = reader.ReadUInt32();
            KpStartNum = reader.ReadUInt32();
            for (int i = 0; i < eftPassword.Length; i++)
                eftPassword[i] = reader.ReadUInt32();
        }
    }
}
