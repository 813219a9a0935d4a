using Common.EcrData;

namespace Common.Library
{
    public static class Lib_Convert
    {
        /// <summary>The first unit that the bytes hold, in the units' binary form.</summary>
        public static T fromBytes<T>(byte[] data) where T : EcrDataUnit, new()
        {
            EcrData<T> units = new EcrData<T>();
            units.AddUnit(data);
            return units.DataUnit[0];
        }
    }
}
