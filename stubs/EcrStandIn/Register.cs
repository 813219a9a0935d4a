/*
 * Register stand-in (stubs/EcrStandIn, not part of the program): the memory of the register it
 * plays. Program memory holds one table per program command, as the units' binary form; it starts
 * from the model's default program files and each download replaces a table. The unit types, and
 * so each command's unit size, are found among the program's own EcrDataUnit classes. The flash
 * holds the image logo bytes by address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.EcrData;
using Common.EcrData.Program;

namespace EcrStandIn
{
    public class Register
    {
        /// <summary>The default program files and the unit each holds (Common.EcrData.Program).</summary>
        private static readonly string[,] ProgramFiles =
        {
            { "plu.pgm", "Plu" }, { "group.pgm", "Group" }, { "tax.pgm", "Tax" }, { "options.pgm", "Options" },
            { "time.pgm", "TimeAndDate" }, { "function.pgm", "FunctionKey" }, { "clerk.pgm", "Clerk" },
            { "logodesc.pgm", "LogoDescription" }, { "logodesc_3inch.pgm", "LogoDescription3Inch" },
            { "finlogo.pgm", "FinancialReportLogo" }, { "clklogo.pgm", "ClerkReportLogo" }, { "stock.pgm", "Stock" },
            { "nlu.pgm", "Nlu" }, { "macro.pgm", "Macro" }, { "port.pgm", "CommunicationOption" },
            { "keyboard.pgm", "ProgramKeyBoard" }, { "mnm.pgm", "MixAndMatch" }, { "info.pgm", "MemoryAllocation" }
        };

        public readonly EthernetCommInfo Info;
        public readonly byte[] Password;
        public readonly Sales Sales = new Sales();

        private readonly Dictionary<EcrDataCmd, Type> unitTypes = new Dictionary<EcrDataCmd, Type>();
        private readonly Dictionary<EcrDataCmd, byte[]> memory = new Dictionary<EcrDataCmd, byte[]>();
        private readonly Dictionary<uint, byte> flash = new Dictionary<uint, byte>();
        /// <summary>The flash range each logo write covered: start command → first and last address.</summary>
        private readonly Dictionary<EcrDataCmd, uint[]> logos = new Dictionary<EcrDataCmd, uint[]>();
        private readonly string logoPath;
        private readonly object lockThis = new object();

        public Register(EthernetCommInfo info, byte[] password, string resourceDir, string logoPath)
        {
            this.Info = info;
            this.Password = password;
            this.logoPath = logoPath;

            foreach (Type type in typeof(EcrDataUnit).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(EcrDataUnit)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    EcrDataCmd cmd = ((EcrDataUnit)Activator.CreateInstance(type)).Getcmd();
                    if (!unitTypes.ContainsKey(cmd))
                        unitTypes.Add(cmd, type);
                }
            }

            memory[EcrDataCmd.ECR_PGM_ETHERNET] = ToBytes(info);
            LoadProgram(resourceDir);
        }

        private void LoadProgram(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Program.Log("no default program files in " + dir + ": program memory starts empty");
                return;
            }
            for (int i = 0; i < ProgramFiles.GetLength(0); i++)
            {
                string file = Path.Combine(dir, ProgramFiles[i, 0]);
                if (ProgramFiles[i, 0] == "keyboard.pgm")
                {
                    string own = Path.Combine(dir, "keyboard_" + Info.KeyBoard.ToLower() + ".pgm");
                    if (File.Exists(own))
                        file = own;
                }
                Type type = unitTypes.Values.FirstOrDefault(t => t.Name == ProgramFiles[i, 1]);
                if (type == null || !File.Exists(file))
                    continue;
                EcrDataCmd cmd = ((EcrDataUnit)Activator.CreateInstance(type)).Getcmd();
                byte[] table = File.ReadAllBytes(file);
                if (table.Length % UnitSize(cmd) != 0)
                {
                    Program.Log(file + " holds no whole number of " + type.Name + " units; left out");
                    continue;
                }
                memory[cmd] = table;
                Program.Log("loaded " + file + ": " + table.Length / UnitSize(cmd) + " " + type.Name);
            }
        }

        public static byte[] ToBytes(EcrDataUnit unit)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
                unit.Write(writer);
            return stream.ToArray();
        }

        /// <summary>The size of one unit of this command; 0 for a command that moves no units.</summary>
        public int UnitSize(EcrDataCmd cmd)
        {
            Type type;
            if (!unitTypes.TryGetValue(cmd, out type))
                return 0;
            return ToBytes((EcrDataUnit)Activator.CreateInstance(type)).Length;
        }

        /// <summary>
        /// A program table as it stands (an empty one for a unit command never written), or a report
        /// built from the sales.
        /// </summary>
        public byte[] ReadTable(EcrDataCmd cmd)
        {
            if (cmd >= EcrDataCmd.ECR_RPT_FINANCIAL_X1 && cmd < EcrDataCmd.IMAGE_LOGO_PRE)
                return Sales.Report(this, cmd, unitTypes[cmd]);
            lock (lockThis)
            {
                byte[] table;
                if (memory.TryGetValue(cmd, out table))
                    return table;
            }
            return new byte[0];
        }

        public void WriteTable(EcrDataCmd cmd, byte[] table)
        {
            lock (lockThis)
                memory[cmd] = table;
        }

        public void StartLogo(EcrDataCmd start)
        {
            lock (lockThis)
                logos.Remove(start);
        }

        public void WriteFlash(EcrDataCmd start, uint address, byte[] bytes, int offset, int count)
        {
            if (count <= 0)
                return;
            lock (lockThis)
            {
                for (int i = 0; i < count; i++)
                    flash[address + (uint)i] = bytes[offset + i];
                uint[] range;
                if (!logos.TryGetValue(start, out range))
                    logos[start] = range = new uint[] { address, address + (uint)count - 1 };
                range[0] = Math.Min(range[0], address);
                range[1] = Math.Max(range[1], address + (uint)count - 1);
            }
        }

        /// <summary>Writes each logo's flash range to its own file (unwritten bytes as 0xFF).</summary>
        public void SaveLogos()
        {
            lock (lockThis)
            {
                foreach (KeyValuePair<EcrDataCmd, uint[]> logo in logos)
                {
                    string file = logoPath + (logo.Key == EcrDataCmd.IMAGE_LOGO_PRE ? "-pre.bin" : "-post.bin");
                    byte[] bytes = new byte[logo.Value[1] - logo.Value[0] + 1];
                    for (uint i = 0; i < bytes.Length; i++)
                    {
                        byte b;
                        bytes[i] = flash.TryGetValue(logo.Value[0] + i, out b) ? b : (byte)0xFF;
                    }
                    File.WriteAllBytes(file, bytes);
                    Program.Log("logo written to " + file + ": " + bytes.Length + " bytes from 0x" + logo.Value[0].ToString("X8"));
                }
            }
        }
    }
}
