/*
 * Holds one store's details and one register's details, and its static methods fill them from the
 * store and register tables read through Setting.SetStoreM and Setting.SetRegisterM. Rows are
 * matched by store ID, register ID, MAC address, description, list position or a named column.
 * Matched cells are copied by position, using the ordinals of the StoreData and EcrData enums as
 * column indexes. No state is shared between calls: each lookup queries its tables again and
 * returns a new instance. Two helpers work without the database, checking live connections held by
 * AcceptServer and building an instance from an EthernetCommInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.EcrData.Program;
using System.Data;
using Main.Communication;

namespace Main.MainForm
{
    public class EcrInfo
    {
        #region PROPERTY for Store
        /// <summary>
        /// Set from a register row's STORE_ID cell by the lookups by MAC or by column, or passed in
        /// to ConvertEthernetCommInfoToEcrInfo; the other lookups leave it at 0.
        /// </summary>
        public int StoreId
        {
            get;
            set;
        }
        /// <summary>
        /// The four store text properties are copied from store table columns 1 to 4 in StoreData
        /// order; when no store row matches they stay null.
        /// </summary>
        public string StoreDesc
        {
            get;
            set;
        }
        public string Tel
        {
            get;
            set;
        }
        public string Addr
        {
            get;
            set;
        }
        public string Comment
        {
            get;
            set;
        }
        #endregion
        #region PROPERTY for Register
        /// <summary>
        /// Only the lookups by MAC or by column set this; the store-and-register overloads leave it
        /// at 0.
        /// </summary>
        public int RegId
        {
            get;
            set;
        }
        /// <summary>
        /// The register text properties are copied from register table columns 2 to 14 in EcrData
        /// order, and stay null when no row matches.
        /// </summary>
        public string RegDesc
        {
            get;
            set;
        }
        public string Model
        {
            get;
            set;
        }
        public string Keyboard
        {
            get;
            set;
        }
        public string Printer
        {
            get;
            set;
        }
        public string Version
        {
            get;
            set;
        }
        public string CheckSum
        {
            get;
            set;
        }
        public string CommType
        {
            get;
            set;
        }
        public string CommPort
        {
            get;
            set;
        }
        public string BaudRate
        {
            get;
            set;
        }
        public string IPAddr
        {
            get;
            set;
        }
        public string MacAddr
        {
            get;
            set;
        }
        public string ProtoVer
        {
            get;
            set;
        }
        public string SerialPortCount
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Ordinals run ID=0 to COMMENT=4 and are used as column indexes: lookups start at DESC (1)
        /// and read four cells in a row, so this order must match the store table's column order.
        /// </summary>
        public enum StoreData
        {
            ID, DESC, TEL, ADDRESS, COMMENT
        }
        /// <summary>
        /// Ordinals run ID=0 to SERIAL_PORT_COUNT=14; lookups by store and register start at DESC
        /// (2) and read 13 cells, and lookups by MAC or column start at ID (0) and read all 15.
        /// Reordering members or table columns shifts every copied field.
        /// </summary>
        public enum EcrData
        {
            ID, STORE_ID, DESC, MODEL, KEYBOARD, PRINTER, VERSION, CHECKSUM, COMMTYPE, COMMPORT, BAUDRATE, IPADDR, MACADDR, PROTOVER, SERIAL_PORT_COUNT
        }

        #region Functions
        // select store ids from db
        public static int[] GetAllStoreId()
        {
            // IDs come back in the table's row order, which GetSelectedStoreInfo relies on to turn
            // a list index into a store ID; an empty table gives an empty array.
            DataTable storeInfos = Setting.SetStoreM.SelectTable();

            int[] result = new int[storeInfos.Rows.Count];

            for (int i = 0; i < storeInfos.Rows.Count; i++)
            {
                // The cell is parsed through its text, so a non-numeric ID throws FormatException.
                result[i] = Convert.ToInt32(storeInfos.Rows[i]["ID"].ToString());
            }

            return result;
        }

        public static void SetStore(int _storeid)
        {
            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            int v = Convert.ToInt16(EcrInfo.StoreData.DESC);
            EcrInfo eInfo = new EcrInfo();

            foreach (DataRow item in storeInfos.Rows)
            {
                if (_storeid == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }
        }

        public static EcrInfo GetAllEcrInfo(int _storeid, int _regid)
        {
            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            // v starts at 1, so the four reads below take the DESC, TEL, ADDRESS and COMMENT
            // columns by position.
            int v = Convert.ToInt16(EcrInfo.StoreData.DESC);
            EcrInfo eInfo = new EcrInfo();

            // v is not reset inside the loop, so the positional reads expect at most one store row
            // with this ID.
            foreach (DataRow item in storeInfos.Rows)
            {
                if (_storeid == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }

            // Every row this returns is copied without another ID check; an empty result leaves
            // the register fields null.
            DataTable regInfos = Setting.SetRegisterM.SelectTable(_storeid, _regid);
            // Resetting v to 2 skips the ID and STORE_ID columns, so the reads cover columns 2
            // through 14.
            v = Convert.ToInt16(EcrInfo.EcrData.DESC);

            foreach (DataRow item in regInfos.Rows)
            {
                eInfo.RegDesc = item[v++].ToString();
                eInfo.Model = item[v++].ToString();
                eInfo.Keyboard = item[v++].ToString();
                eInfo.Printer = item[v++].ToString();
                eInfo.Version = item[v++].ToString();
                eInfo.CheckSum = item[v++].ToString();
                eInfo.CommType = item[v++].ToString();
                eInfo.CommPort = item[v++].ToString();
                eInfo.BaudRate = item[v++].ToString();
                eInfo.IPAddr = item[v++].ToString();
                eInfo.MacAddr = item[v++].ToString();
                eInfo.ProtoVer = item[v++].ToString();
                eInfo.SerialPortCount = item[v++].ToString();
            }

            return eInfo;
        }
        public static EcrInfo GetAllEcrInfo(string _mac)
        {
            // The whole register table is scanned, so a MAC is matched across every store.
            DataTable regInfos = Setting.SetRegisterM.SelectTable();
            EcrInfo eInfo = new EcrInfo();
            // Starting at 0 also reads the ID and STORE_ID cells, which give RegId and StoreId.
            int v = Convert.ToInt16(EcrInfo.EcrData.ID);

            foreach (DataRow item in regInfos.Rows)
            {
                // Exact ordinal string equality: a MAC written with different case or separators
                // does not match.
                if (_mac == item["MACADDR"].ToString())
                {
                    eInfo.RegId = Convert.ToInt32(item[v++]);
                    eInfo.StoreId = Convert.ToInt32(item[v++]);
                    eInfo.RegDesc = item[v++].ToString();
                    eInfo.Model = item[v++].ToString();
                    eInfo.Keyboard = item[v++].ToString();
                    eInfo.Printer = item[v++].ToString();
                    eInfo.Version = item[v++].ToString();
                    eInfo.CheckSum = item[v++].ToString();
                    eInfo.CommType = item[v++].ToString();
                    eInfo.CommPort = item[v++].ToString();
                    eInfo.BaudRate = item[v++].ToString();
                    eInfo.IPAddr = item[v++].ToString();
                    eInfo.MacAddr = item[v++].ToString();
                    eInfo.ProtoVer = item[v++].ToString();
                    eInfo.SerialPortCount = item[v++].ToString();
                }
            }

            // The store lookup uses the StoreId just read from the matched register; with no match
            // it is still 0, so only a store with ID 0 could fill the store fields.
            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            v = Convert.ToInt16(EcrInfo.StoreData.DESC);

            foreach (DataRow item in storeInfos.Rows)
            {
                if (eInfo.StoreId == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }

            return eInfo;
        }
        /// <summary>
        /// Works like the MAC overload on any column. The DataRow indexer throws ArgumentException
        /// for a column name the table lacks, and cells compare by their text, so value "5" matches
        /// a numeric 5 and an empty string matches DBNull cells.
        /// </summary>
        public static EcrInfo GetAllEcrInfo(string column, string value)
        {
            DataTable regInfos = Setting.SetRegisterM.SelectTable();
            EcrInfo eInfo = new EcrInfo();
            int v = Convert.ToInt16(EcrInfo.EcrData.ID);

            foreach (DataRow item in regInfos.Rows)
            {
                if (value == item[column].ToString())
                {
                    eInfo.RegId = Convert.ToInt32(item[v++]);
                    eInfo.StoreId = Convert.ToInt32(item[v++]);
                    eInfo.RegDesc = item[v++].ToString();
                    eInfo.Model = item[v++].ToString();
                    eInfo.Keyboard = item[v++].ToString();
                    eInfo.Printer = item[v++].ToString();
                    eInfo.Version = item[v++].ToString();
                    eInfo.CheckSum = item[v++].ToString();
                    eInfo.CommType = item[v++].ToString();
                    eInfo.CommPort = item[v++].ToString();
                    eInfo.BaudRate = item[v++].ToString();
                    eInfo.IPAddr = item[v++].ToString();
                    eInfo.MacAddr = item[v++].ToString();
                    eInfo.ProtoVer = item[v++].ToString();
                    eInfo.SerialPortCount = item[v++].ToString();
                }
            }

            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            v = Convert.ToInt16(EcrInfo.StoreData.DESC);

            foreach (DataRow item in storeInfos.Rows)
            {
                if (eInfo.StoreId == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }

            return eInfo;
        }
        /// <summary>
        /// Fills only the store fields; IDs and register fields keep their defaults.
        /// </summary>
        public static EcrInfo GetStoreInfo(int _storeid)
        {
            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            int v = Convert.ToInt16(EcrInfo.StoreData.DESC);
            EcrInfo eInfo = new EcrInfo();

            foreach (DataRow item in storeInfos.Rows)
            {
                if (_storeid == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }

            return eInfo;
        }

        public static EcrInfo GetSelectedStoreInfo(int selectedIndex)
        {
            DataTable storeInfos = Setting.SetStoreM.SelectTable();
            // selectedIndex is a position in this array and must be from 0 to its length minus 1,
            // or IndexOutOfRangeException is thrown; the store table is read twice, once here and
            // once inside GetAllStoreId.
            int[] storeIds = GetAllStoreId();
            int v = Convert.ToInt16(EcrInfo.StoreData.DESC);
            EcrInfo eInfo = new EcrInfo();

            foreach (DataRow item in storeInfos.Rows)
            {
                if (storeIds[selectedIndex] == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.StoreDesc = item[v++].ToString();
                    eInfo.Tel = item[v++].ToString();
                    eInfo.Addr = item[v++].ToString();
                    eInfo.Comment = item[v++].ToString();
                }
            }

            return eInfo;
        }

        // select register ids from db
        public static int[] GetAllRegId(int _storeid)
        {
            // IDs come back in row order for one store; GetSelectedRegId and GetSelectedRegInfo
            // index into this array.
            DataTable storeInfos = Setting.SetRegisterM.SelectTable(_storeid);

            int[] result = new int[storeInfos.Rows.Count];

            for (int i = 0; i < storeInfos.Rows.Count; i++)
            {
                result[i] = Convert.ToInt32(storeInfos.Rows[i]["ID"].ToString());
            }

            return result;
        }

        public static int GetRegIdwithMac(int _storeid, string _mac)
        {
            // 0 is returned when no row has the MAC; the loop does not stop at a match, so with
            // duplicates the last matching row's ID wins.
            int result = 0;
            DataTable storeInfos = Setting.SetRegisterM.SelectTable(_storeid);

            for (int i = 0; i < storeInfos.Rows.Count; i++)
            {
                if (_mac == storeInfos.Rows[i]["MACADDR"].ToString())
                {
                    result = Convert.ToInt32(storeInfos.Rows[i]["ID"].ToString());
                }
            }

            return result;
        }
        public static int GetRegIdwithDesc(int _storeid, string _regdesc)
        {
            // Same rules as GetRegIdwithMac but matching the DESC column: 0 when nothing matches,
            // last match wins.
            int result = 0;
            DataTable storeInfos = Setting.SetRegisterM.SelectTable(_storeid);

            for (int i = 0; i < storeInfos.Rows.Count; i++)
            {
                if (_regdesc == storeInfos.Rows[i]["DESC"].ToString())
                {
                    result = Convert.ToInt32(storeInfos.Rows[i]["ID"].ToString());
                }
            }

            return result;
        }



        /// <summary>
        /// Fills only the register fields from columns 2 to 14; IDs and store fields keep their
        /// defaults.
        /// </summary>
        public static EcrInfo GetRegInfo(int _storeid, int _regid)
        {
            DataTable regInfos = Setting.SetRegisterM.SelectTable(_storeid, _regid);
            int v = Convert.ToInt16(EcrInfo.EcrData.DESC);
            EcrInfo eInfo = new EcrInfo();

            foreach (DataRow item in regInfos.Rows)
            {
                eInfo.RegDesc = item[v++].ToString();
                eInfo.Model = item[v++].ToString();
                eInfo.Keyboard = item[v++].ToString();
                eInfo.Printer = item[v++].ToString();
                eInfo.Version = item[v++].ToString();
                eInfo.CheckSum = item[v++].ToString();
                eInfo.CommType = item[v++].ToString();
                eInfo.CommPort = item[v++].ToString();
                eInfo.BaudRate = item[v++].ToString();
                eInfo.IPAddr = item[v++].ToString();
                eInfo.MacAddr = item[v++].ToString();
                eInfo.ProtoVer = item[v++].ToString();
                eInfo.SerialPortCount = item[v++].ToString();
            }

            return eInfo;
        }

        public static int GetSelectedRegId(int _storeid, int _selectedIndex)
        {
            DataTable regInfos = Setting.SetRegisterM.SelectTable(_storeid);
            // The ID array and the table come from the same query, so the ID at _selectedIndex is
            // found and returned; an out-of-range index throws instead.
            int[] regIds = GetAllRegId(_storeid);
            int result = 0;

            int v = Convert.ToInt16(EcrInfo.EcrData.DESC);

            foreach (DataRow item in regInfos.Rows)
            {
                if (regIds[_selectedIndex] == Convert.ToInt16(item["ID"].ToString()))
                {
                    result = regIds[_selectedIndex];
                }
            }

            return result;
        }

        public static EcrInfo GetSelectedRegInfo(int _storeid, int _selectedIndex)
        {
            DataTable regInfos = Setting.SetRegisterM.SelectTable(_storeid);
            // The list position picks the ID, and that ID then picks the row whose columns 2 to 14
            // are copied.
            int[] regIds = GetAllRegId(_storeid);
            int v = Convert.ToInt16(EcrInfo.EcrData.DESC);
            EcrInfo eInfo = new EcrInfo();

            foreach (DataRow item in regInfos.Rows)
            {
                if (regIds[_selectedIndex] == Convert.ToInt16(item["ID"].ToString()))
                {
                    eInfo.RegDesc = item[v++].ToString();
                    eInfo.Model = item[v++].ToString();
                    eInfo.Keyboard = item[v++].ToString();
                    eInfo.Printer = item[v++].ToString();
                    eInfo.Version = item[v++].ToString();
                    eInfo.CheckSum = item[v++].ToString();
                    eInfo.CommType = item[v++].ToString();
                    eInfo.CommPort = item[v++].ToString();
                    eInfo.BaudRate = item[v++].ToString();
                    eInfo.IPAddr = item[v++].ToString();
                    eInfo.MacAddr = item[v++].ToString();
                    eInfo.ProtoVer = item[v++].ToString();
                    eInfo.SerialPortCount = item[v++].ToString();
                }
            }

            return eInfo;
        }

        public static bool CheckConnectedEthernetEcr(string _mac)
        {
            bool result = false;
            // The list holds current connections, so this answers whether a register is connected
            // now rather than whether it is stored in the database.
            AcceptServer server = AcceptServer.getObject();
            List<EcrInfoWithMAC> myClient = server.ConnectECR;

            for (int i = 0; i < myClient.Count; i++)
            {
                // True if any connected entry's MacAddr equals the given MAC exactly.
                if (myClient[i].Info.MacAddr == _mac)
                {
                    result = true;
                }
            }

            return result;
        }

        public static EcrInfo ConvertEthernetCommInfoToEcrInfo(EthernetCommInfo _ecr, int storeid)
        {
            // RegDesc takes the IP address as a default description, CommType and SerialPortCount
            // are fixed text, and RegId, CommPort, BaudRate and the store text fields stay unset.
            EcrInfo eInfo = new EcrInfo();

            eInfo.StoreId = storeid;
            eInfo.RegDesc = _ecr.IPAddr;
            eInfo.Model = _ecr.Model;
            eInfo.CommType = "ETHERNET";
            eInfo.IPAddr = _ecr.IPAddr;
            eInfo.MacAddr = _ecr.MacAddr;
            eInfo.Version = _ecr.Version;
            eInfo.CheckSum = _ecr.CheckSum;
            eInfo.ProtoVer = _ecr.ProtocolVersion;
            eInfo.Keyboard = _ecr.KeyBoard;
            eInfo.Printer = _ecr.Printer;
            eInfo.SerialPortCount = "3 PORT";
            return eInfo;
        }
        #endregion
    }
}
