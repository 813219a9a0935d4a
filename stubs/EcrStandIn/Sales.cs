/*
 * Register stand-in (stubs/EcrStandIn, not part of the program): the sales the register has rung
 * up, and the report records it builds from them when the program polls a report. A sale is one
 * line of words name=value:
 *     plu=CODE qty=N [amount=MINOR-UNITS] [clerk=N] [hour=0..23] [day=1..31] [void] [check=N]
 * The amount defaults to qty x the PLU's Price1 in program memory, and the PLU's description and
 * group come from there too; the stock report takes the stock table less what was sold; a sale with
 * check=N was rung on check N, which is still open (open table report); the mix and match report
 * counts what was sold of the PLUs whose MIX_AND_MATCH status names an entry of the mix and match
 * table. The clerk report has, for every clerk of the clerk table (clerk N is its N-th line), as many
 * lines as the clerk report logo: the first holds the clerk's sales. Counts that the report views show
 * with two decimals (PLU, group, stock, the first financial lines) are sent x100.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.EcrData;
using Common.EcrData.Program;

namespace EcrStandIn
{
    public class Sales
    {
        private class Sale
        {
            public ulong Plu;
            public int Qty = 1;
            public int Amount = -1;
            public int Clerk = 1;
            public int Hour = 12;
            public int Day = 1;
            public bool Void;
            public int Check;
        }

        private class Line
        {
            public ulong Plu;
            public string Description;
            public int Count;
            public int Total;
            public int MinStock;
        }

        private readonly List<Sale> sales = new List<Sale>();

        public void Add(string line)
        {
            line = line.Split('#')[0].Trim();
            if (line.Length == 0)
                return;
            Sale sale = new Sale();
            foreach (string word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = word.Split('=');
                string value = pair.Length > 1 ? pair[1] : "";
                switch (pair[0].ToLower())
                {
                    case "plu": sale.Plu = ulong.Parse(value); break;
                    case "qty": sale.Qty = int.Parse(value); break;
                    case "amount": sale.Amount = int.Parse(value); break;
                    case "clerk": sale.Clerk = int.Parse(value); break;
                    case "hour": sale.Hour = int.Parse(value); break;
                    case "day": sale.Day = int.Parse(value); break;
                    case "void": sale.Void = true; break;
                    case "check": sale.Check = int.Parse(value); break;
                    default: throw new FormatException("unknown word in sale: " + word);
                }
            }
            lock (sales)
                sales.Add(sale);
        }

        public void Load(string file)
        {
            foreach (string line in File.ReadAllLines(file))
                Add(line);
        }

        /// <summary>The units of a report record command, in their binary form.</summary>
        public byte[] Report(Register ecr, EcrDataCmd cmd, Type unitType)
        {
            List<Plu> plus = Table<Plu>(ecr);
            List<Sale> rung;
            lock (sales)
            {
                rung = sales.Select(s => new Sale
                {
                    Plu = s.Plu, Qty = s.Qty, Clerk = s.Clerk, Hour = s.Hour, Day = s.Day, Void = s.Void, Check = s.Check,
                    Amount = s.Amount >= 0 ? s.Amount : (int)plus.Where(p => p.PluCode == s.Plu).Select(p => p.Price1).FirstOrDefault() * s.Qty
                }).ToList();
            }
            List<Sale> sold = rung.Where(s => !s.Void).ToList();
            List<Line> lines = PluLines(plus, sold);

            List<EcrDataUnit> units = new List<EcrDataUnit>();
            string kind = cmd.ToString().Substring("ECR_RPT_".Length);
            kind = kind.Substring(0, kind.LastIndexOf('_'));
            switch (kind)
            {
                case "FINANCIAL":
                case "TRAIN_FINANCIAL":
                    // as many lines as the financial report logo has, the grand total last
                    int count = Math.Max(22, Table<FinancialReportLogo>(ecr).Count);
                    List<Sale> ringed = kind == "FINANCIAL" ? sold : new List<Sale>();
                    int gross = ringed.Sum(s => s.Amount);
                    int voided = kind == "FINANCIAL" ? rung.Where(s => s.Void).Sum(s => s.Amount) : 0;
                    for (int i = 0; i < count; i++)
                        units.Add(Unit(unitType));
                    Set(units[0], "Count", ringed.Sum(s => s.Qty) * 100);
                    Set(units[0], "Total", gross);
                    Set(units[1], "Count", ringed.Sum(s => s.Qty) * 100);
                    Set(units[1], "Total", gross - voided);
                    Set(units[count - 1], "Count", ringed.Count);
                    Set(units[count - 1], "Total", gross - voided);
                    break;
                case "TIME":
                    for (int hour = 0; hour < 24; hour++)
                        units.Add(Basic(unitType, sold.Where(s => s.Hour == hour)));
                    units.Add(Basic(unitType, sold));
                    break;
                case "DAY":
                    for (int day = 1; day <= 31; day++)
                        units.Add(Basic(unitType, sold.Where(s => s.Day == day)));
                    units.Add(Basic(unitType, sold));
                    break;
                case "PLU":
                    foreach (Line line in lines.Where(l => l.Count != 0))
                        units.Add(PluUnit(unitType, line));
                    break;
                case "BEST_BY_VALUE":
                    lines = lines.OrderByDescending(l => l.Total).Take(10).ToList();
                    goto case "PLU_TOP";
                case "BEST_BY_QUANTITY":
                    lines = lines.OrderByDescending(l => l.Count).Take(10).ToList();
                    goto case "PLU_TOP";
                case "WORST_BY_VALUE":
                    lines = lines.OrderBy(l => l.Total).Take(10).ToList();
                    goto case "PLU_TOP";
                case "WORST_BY_QUANTITY":
                    lines = lines.OrderBy(l => l.Count).Take(10).ToList();
                    goto case "PLU_TOP";
                case "PLU_TOP":
                    foreach (Line line in lines)
                        units.Add(PluUnit(unitType, line));
                    break;
                case "GROUP":
                    List<Group> groups = Table<Group>(ecr);
                    for (int g = 1; g <= Math.Max(groups.Count, plus.Select(p => p.GetGroup(1)).DefaultIfEmpty(0).Max()); g++)
                    {
                        List<ulong> inGroup = plus.Where(p => p.GetGroup(1) == g).Select(p => p.PluCode).ToList();
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", g <= groups.Count ? groups[g - 1].Description : "GROUP " + g);
                        Set(unit, "Count", sold.Where(s => inGroup.Contains(s.Plu)).Sum(s => s.Qty) * 100);
                        Set(unit, "Total", sold.Where(s => inGroup.Contains(s.Plu)).Sum(s => s.Amount));
                        units.Add(unit);
                    }
                    break;
                case "CLERK":
                    int clerkLines = Table<ClerkReportLogo>(ecr).Count;
                    for (int clerk = 1; clerk <= Table<Clerk>(ecr).Count; clerk++)
                    {
                        for (int i = 0; i < clerkLines; i++)
                        {
                            EcrDataUnit unit = i == 0 ? Basic(unitType, sold.Where(s => s.Clerk == clerk)) : Unit(unitType);
                            Set(unit, "ClerkNum", clerk);
                            units.Add(unit);
                        }
                    }
                    break;
                case "CLERK_DESC":
                    foreach (Clerk clerk in Table<Clerk>(ecr))
                    {
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", clerk.Description);
                        units.Add(unit);
                    }
                    break;
                case "STOCK":
                case "MINIMUM_STOCK":
                    // the stock table's items, less what was sold of them; the minimum from the PLU
                    foreach (Stock stock in Table<Stock>(ecr).Where(st => st.Code != 0))
                    {
                        Line line = lines.FirstOrDefault(l => l.Plu == stock.Code) ?? new Line { Plu = stock.Code, Description = "PLU " + stock.Code };
                        int left = stock.Total - line.Count;
                        if (kind == "MINIMUM_STOCK" && left >= line.MinStock)
                            continue;
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", line.Description);
                        Set(unit, "PluCode", line.Plu);
                        Set(unit, "Count", left * 100);
                        units.Add(unit);
                    }
                    break;
                case "VOID":
                    foreach (Line line in PluLines(plus, rung.Where(s => s.Void).ToList()).Where(l => l.Count != 0))
                    {
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", line.Description);
                        Set(unit, "Count", line.Count);
                        Set(unit, "Total", line.Total);
                        units.Add(unit);
                    }
                    break;
                case "EJ":
                case "EJ_3INCH":
                    for (int i = 0; i < rung.Count; i++)
                    {
                        Line line = PluLines(plus, new List<Sale> { rung[i] }).First(l => l.Plu == rung[i].Plu);
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", (rung[i].Void ? "VOID~" : "") + line.Description + "~" + rung[i].Qty + "~" + rung[i].Amount);
                        Set(unit, "ConsNo", i + 1);
                        Set(unit, "ClerkNo", rung[i].Clerk);
                        units.Add(unit);
                    }
                    break;
                case "MIX_MATCH":
                    List<MixAndMatch> offers = Table<MixAndMatch>(ecr);
                    for (int m = 1; m <= offers.Count; m++)
                    {
                        List<ulong> inOffer = plus.Where(p => p.GetStatus(Plu.Status.MIX_AND_MATCH) == m).Select(p => p.PluCode).ToList();
                        int qty = sold.Where(s => inOffer.Contains(s.Plu)).Sum(s => s.Qty);
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", offers[m - 1].Description);
                        Set(unit, "Count", qty);
                        Set(unit, "Total", offers[m - 1].Count == 0 ? 0 : qty / offers[m - 1].Count * (int)offers[m - 1].Price);
                        units.Add(unit);
                    }
                    break;
                case "OPEN_TABLE":
                    List<Clerk> clerks = Table<Clerk>(ecr);
                    foreach (IGrouping<int, Sale> check in sold.Where(s => s.Check != 0).GroupBy(s => s.Check).OrderBy(c => c.Key))
                    {
                        int clerk = check.First().Clerk;
                        EcrDataUnit unit = Unit(unitType);
                        Set(unit, "Description", clerk >= 1 && clerk <= clerks.Count ? clerks[clerk - 1].Description : "CLERK " + clerk);
                        Set(unit, "CheckNo", check.Key);
                        Set(unit, "ClerkNum", clerk);
                        Set(unit, "Amount", check.Sum(s => s.Amount));
                        units.Add(unit);
                    }
                    break;
            }

            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (EcrDataUnit unit in units)
                    unit.Write(writer);
            }
            return stream.ToArray();
        }

        /// <summary>One line per PLU of the program and per other PLU sold, with what was sold of it.</summary>
        private static List<Line> PluLines(List<Plu> plus, List<Sale> sold)
        {
            List<Line> lines = plus.Select(p => new Line
            {
                Plu = p.PluCode, Description = p.Description, MinStock = (int)p.MinimunStock
            }).ToList();
            foreach (ulong code in sold.Select(s => s.Plu).Distinct().Where(c => lines.All(l => l.Plu != c)))
                lines.Add(new Line { Plu = code, Description = "PLU " + code });
            foreach (Line line in lines)
            {
                line.Count = sold.Where(s => s.Plu == line.Plu).Sum(s => s.Qty);
                line.Total = sold.Where(s => s.Plu == line.Plu).Sum(s => s.Amount);
            }
            return lines;
        }

        private static List<T> Table<T>(Register ecr) where T : EcrDataUnit, new()
        {
            List<T> table = new List<T>();
            byte[] bytes = ecr.ReadTable(new T().Getcmd());
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                for (int i = 0; i < bytes.Length / ecr.UnitSize(new T().Getcmd()); i++)
                {
                    T unit = new T();
                    unit.Read(reader);
                    table.Add(unit);
                }
            }
            return table;
        }

        private static EcrDataUnit Unit(Type unitType)
        {
            return (EcrDataUnit)Activator.CreateInstance(unitType);
        }

        private static EcrDataUnit Basic(Type unitType, IEnumerable<Sale> sold)
        {
            EcrDataUnit unit = Unit(unitType);
            Set(unit, "Count", sold.Sum(s => s.Qty));
            Set(unit, "Total", sold.Sum(s => s.Amount));
            return unit;
        }

        private static EcrDataUnit PluUnit(Type unitType, Line line)
        {
            EcrDataUnit unit = Unit(unitType);
            Set(unit, "Description", line.Description);
            Set(unit, "PluCode", line.Plu);
            Set(unit, "Count", line.Count * 100);
            Set(unit, "Total", line.Total);
            return unit;
        }

        /// <summary>Sets a field of the record by name, converted to the field's type, if it has one.</summary>
        private static void Set(EcrDataUnit unit, string name, object value)
        {
            FieldInfo field = unit.GetType().GetField(name);
            if (field != null)
                field.SetValue(unit, Convert.ChangeType(value, field.FieldType));
        }
    }
}
