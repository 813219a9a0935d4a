/*
 * Looks up and updates register records in the TB_ECR table of the local SQLite database, matching
 * on MAC address and, for updates, also on IP address. SearchRegister reads the matching rows and
 * stores the found store and register ids in the static StoreId and RegId properties, so callers
 * must run it before reading them. UpdateData writes an EcrInfoWithMAC's reported details back
 * onto the matching rows. Both methods open a new connection on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using System.Net.Sockets;


using Common;
using Common.Define;
using Common.EcrData.Program;
using Common.protocolLow;



using Main.Resources.Language;
using Main.AppLibrary;
using Main.MainForm;


namespace Main.Communication
{
    /// <summary>
    /// Holds only static state, so its ids are shared by the whole process, and each successful
    /// SearchRegister call replaces them for every reader.
    /// </summary>
    public class ServerM
    {
        private static string tableName = "TB_ECR";
        
        /// <summary>
        /// Store id of the last register found by SearchRegister; it is left unchanged when no row
        /// matches.
        /// </summary>
        public static int StoreId
        {
            get;set;
        }

        public static int RegId
        {
            get; set;
        }

        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        #region SearchRegister
        /// <summary>
        /// Returns true when at least one row has the given MAC, and a null MAC is bound as an
        /// empty string. When several rows match, the loop leaves StoreId and RegId holding the
        /// last row's values. Both columns go through Convert.ToInt16, so a stored value above
        /// 32767 throws OverflowException.
        /// </summary>
        public static bool SearchRegister(string _macaddr)
        {
            bool result = false;

            DataTable dt = new DataTable();
            string query = "SELECT * FROM " + tableName + " WHERE MACADDR = @macaddr;";

            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@macaddr", _macaddr ?? string.Empty);

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                }
            }

            result = dt.Rows.Count > 0;
            if (result)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    StoreId = Convert.ToInt16(dr["STORE_ID"].ToString());
                    RegId = Convert.ToInt16(dr["ID"].ToString());
                }
            }

            return result;
        }
        #endregion
        #region UpdateData
        public static void UpdateData(EcrInfoWithMAC _unit)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        Dictionary<string, string> param = new Dictionary<string, string>();

                        param.Add("MODEL", _unit.Info.Model);
                        param.Add("KEYBOARD", _unit.Info.KeyBoard);
                        param.Add("PRINTER", _unit.Info.Printer);
                        param.Add("VERSION", _unit.Info.Version);
                        param.Add("CHECKSUM", _unit.Info.CheckSum);
                        param.Add("PROTOCOL_VER", _unit.Info.ProtocolVersion);
                        param.Add("IPADDR", _unit.Info.IPAddr);
                        param.Add("MACADDR", _unit.Info.MacAddr);

                        string conditions = "MACADDR=@macaddr OR IPADDR=@ipaddr";

                        List<string> assignments = new List<string>();
                        foreach (KeyValuePair<string, string> item in param)
                        {
                            string paramName = "@p_" + item.Key.ToLower();
                            assignments.Add(item.Key + "=" + paramName);
                            cmd.Parameters.AddWithValue(paramName, item.Value ?? string.Empty);
                        }

                        cmd.CommandText = "UPDATE " + tableName + " SET " + string.Join(", ", assignments.ToArray()) + " WHERE " + conditions + ";";
                        cmd.Parameters.AddWithValue("@macaddr", _unit.Info.MacAddr ?? string.Empty);
                        cmd.Parameters.AddWithValue("@ipaddr", _unit.Info.IPAddr ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }    
        }
        #endregion
    }   
    /// <summary>
    /// Pairs a register's reported Ethernet details with its TCP client; UpdateData reads only
    /// Info.
    /// </summary>
    public class EcrInfoWithMAC
    {
        public EthernetCommInfo Info;
        public TcpIpClient Client;

        #region Contructor
        public EcrInfoWithMAC(EthernetCommInfo info, TcpIpClient client)
        {
            Info = info;
            Client = client;
        }
        #endregion
    }
}
