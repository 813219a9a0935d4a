using System;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One schedule of TimeAndDate: start and end time (HHmm) and a 0/1 value per Week day,
    /// Sunday to Saturday and then every day. It is no unit of its own; TimeAndDate carries it.
    /// </summary>
    public class TimeSchedule
    {
        public enum Week
        {
            Sun,
            Mon,
            Tue,
            Wed,
            Thu,
            Fri,
            Sat,
            Every
        }

        public ushort StartTime;
        public ushort EndTime;
        private byte[] week = new byte[Enum.GetValues(typeof(Week)).Length];

        public int GetWeek(Week _day)
        {
            return week[(int)_day];
        }

        public void SetWeek(Week _day, int _value)
        {
            week[(int)_day] = (byte)_value;
        }

        internal void Write(BinaryWriter writer)
        {
            writer.Write(StartTime);
            writer.Write(EndTime);
            writer.Write(week);
        }

        internal void Read(BinaryReader reader)
        {
            StartTime = reader.ReadUInt16();
            EndTime = reader.ReadUInt16();
            week = reader.ReadBytes(week.Length);
        }
    }
}
