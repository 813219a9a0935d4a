/*
 * Moves the register's six schedules and its clock setting as one record. Write and Read walk the
 * schedules in the order of the Type enum, each through TimeSchedule's own Write and Read, then
 * the date and time as 32-bit unsigned integers. Read fills the schedule objects created with the
 * instance, so those fields must not be null when it runs.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The six schedules of the register in Type order, then the date (yyyyMMdd) and time (HHmm)
    /// that a download sets the register's clock to.
    /// </summary>
    public class TimeAndDate : EcrDataUnit
    {
        public enum Type
        {
            PriceLevel,
            Shift1,
            Shift2,
            Shift3,
            PgmBackup,
            RepBackup
        }

        public TimeSchedule TimeSchedulePriceLevel = new TimeSchedule();
        public TimeSchedule TimeScheduleShift1 = new TimeSchedule();
        public TimeSchedule TimeScheduleShift2 = new TimeSchedule();
        public TimeSchedule TimeScheduleShift3 = new TimeSchedule();
        public TimeSchedule TimeSchedulePgmBackup = new TimeSchedule();
        public TimeSchedule TimeScheduleRepBackup = new TimeSchedule();
        public uint Date;
        public uint Time;

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_TIME_AND_DATE;
        }

        public override void Write(BinaryWriter writer)
        {
            // Each schedule is 2 + 2 bytes of times plus one byte per Week member (eight), so
            // twelve bytes; the six make 72 bytes before Date and Time, and 80 in all.
            TimeSchedulePriceLevel.Write(writer);
            TimeScheduleShift1.Write(writer);
            TimeScheduleShift2.Write(writer);
            TimeScheduleShift3.Write(writer);
            TimeSchedulePgmBackup.Write(writer);
            TimeScheduleRepBackup.Write(writer);
            writer.Write(Date);
            writer.Write(Time);
        }

        public override void Read(BinaryReader reader)
        {
            TimeSchedulePriceLevel.Read(reader);
            TimeScheduleShift1.Read(reader);
            TimeScheduleShift2.Read(reader);
            TimeScheduleShift3.Read(reader);
            TimeSchedulePgmBackup.Read(reader);
            TimeScheduleRepBackup.Read(reader);
            Date = reader.ReadUInt32();
            Time = reader.ReadUInt32();
        }
    }
}
