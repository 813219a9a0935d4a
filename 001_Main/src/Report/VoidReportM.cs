/*
 * Stores void-transaction report data in TB_REP_VOID and reads or deletes it again. ReportUp picks
 * the buffer type from the requested X1, X2, Z1 or Z2 type, passes the buffer to CommC.pgmUp, and
 * then hands it to InsertData. InsertData writes one row per data unit inside a transaction, all
 * under a single DATE_TIME stamp. SelectTable finds rows by store, register and type; SelectReport
 * and DeleteData also match that same stamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Common;
using Common.EcrData.Report;
using Common.EcrData;
using Common.Define;
using System.Data.SQLite;
using System.Data.Common;
using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Report
{
	class VoidReportM
	{
		static String tableName = "TB_REP_VOID";
		static SQLiteDatabase db = SQLiteDatabase.getObject();

		/// <summary>
		/// Same quote doubling as ReportSearchM; null gives an empty string.
		/// </summary>
		private static String EscapeSql( String _value )
		{
			return ( _value == null ) ? String.Empty : _value.Replace( "'", "''" );
		}

		public static void ReportUp( CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo )
		{
			try {
				#region - Set default value -
				// When the report info has no stamp, the current local time is used in yyyy-MM-dd
				// HH:mm:ss form. SelectReport and DeleteData must later match this string exactly.
				DateTime dtInfo = DateTime.Now;
				String strDateTime = String.Empty;
				if( _rptInfo.DateTime == null ) {
					strDateTime = dtInfo.ToString( "yyyy-MM-dd HH:mm:ss" );
				} else {
					strDateTime = _rptInfo.DateTime;
				}
				#endregion

				// Each case creates a buffer of the report-specific type, passes it to pgmUp and
				// stores whatever DataUnit entries it then holds. A type outside X1, X2, Z1 and Z2
				// stores nothing.
				switch( _rptInfo.Type ) {
					#region - X1 Report -
					case ConstDefine.RptType.X1:
						EcrData<VoidReportX1> voidReportX1 = new EcrData<VoidReportX1>();
						_comm.pgmUp<VoidReportX1>( voidReportX1 );
						InsertData<VoidReportX1>( voidReportX1, _storeid, _regid, _rptInfo.Type, strDateTime );
						break;
					#endregion

					#region - X2 Report -
					case ConstDefine.RptType.X2:
						EcrData<VoidReportX2> voidReportX2 = new EcrData<VoidReportX2>();
						_comm.pgmUp<VoidReportX2>( voidReportX2 );
						InsertData<VoidReportX2>( voidReportX2, _storeid, _regid, _rptInfo.Type, strDateTime );
						break;
					#endregion

					#region - Z1 Report -
					case ConstDefine.RptType.Z1:
						EcrData<VoidReportZ1> voidReportZ1 = new EcrData<VoidReportZ1>();
						_comm.pgmUp<VoidReportZ1>( voidReportZ1 );
						InsertData<VoidReportZ1>( voidReportZ1, _storeid, _regid, _rptInfo.Type, strDateTime );
						break;
					#endregion

					#region - Z2 Report -
					case ConstDefine.RptType.Z2:
						EcrData<VoidReportZ2> voidReportZ2 = new EcrData<VoidReportZ2>();
						_comm.pgmUp<VoidReportZ2>( voidReportZ2 );
						InsertData<VoidReportZ2>( voidReportZ2, _storeid, _regid, _rptInfo.Type, strDateTime );
						break;
					#endregion

					default: break;
				}
			} catch( TimeoutException ) {
				throw new Exception( DescList.TIME_OUT );
			} catch( Exception ex ) {
				if( ex.Message == "nack" ) {
					throw new Exception( DescList.NACK );
				} else {
					throw new Exception( ex.Message );
				}
			}
		}

		/// <summary>
		/// All rows share one DATE_TIME and TYPE, and ID is each unit's position, starting at 0. An
		/// empty DataUnit commits a transaction with no rows. Any failure rolls back every row of
		/// this call and rethrows.
		/// </summary>
		public static void InsertData<T>( EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, String _datetime )
			where T : DescBasicReport, new()
		{
			using( SQLiteConnection conn = new SQLiteConnection( SQLiteDatabase.DbConnection ) ) {
				conn.Open();
				using( SQLiteCommand cmd = new SQLiteCommand( conn ) ) {
					using( SQLiteTransaction tran = conn.BeginTransaction() ) {
						try {
							for( int i = 0; i < _dataBuf.DataUnit.Count; ++i ) {
								Dictionary<String, String> columns = new Dictionary<String, String>();
								columns.Add( "ID", "" + i );
								columns.Add( "STORE_ID", "" + _storeid );
								columns.Add( "REG_ID", "" + _regid );
								columns.Add( "DATE_TIME", _datetime );
								columns.Add( "TYPE", "" + _type.ToString() );
								// Quotes in the description are doubled before the value reaches
								// GetInsertQuery.
								columns.Add( "DESC", _dataBuf.DataUnit[ i ].Description.Replace( "'", "''" ) );
								columns.Add( "COUNT", "" + _dataBuf.DataUnit[ i ].Count );
								columns.Add( "TOTAL", "" + _dataBuf.DataUnit[ i ].Total );

								cmd.CommandText = db.GetInsertQuery( tableName, columns );
								cmd.ExecuteNonQuery();
							}
							tran.Commit();
						} catch {
							tran.Rollback();
							throw;
						} finally {
							conn.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns every column of one type across all dates; the ids are written inside quotes
		/// here, unlike the other queries.
		/// </summary>
		public static DataTable SelectTable( int _storeid, int _regid, ReportInfo _repInfo )
		{
			DataTable dt;
			String strQuery =
					"SELECT * FROM " + tableName +
					" WHERE STORE_ID = '" + _storeid +
					"'   AND REG_ID   = '" + _regid +
					"'   AND TYPE = '" + _repInfo.Type.ToString() + "';";
			dt = db.GetDataTable( strQuery );

			return dt;
		}

		/// <summary>
		/// Selects one stored report. DATE_TIME must equal the stamp exactly as ReportUp wrote it,
		/// so any other format returns no rows.
		/// </summary>
		public static DataTable SelectReport( int _storeid, int _regid, ReportInfo _repInfo )
		{
			DataTable dt;
			String strQuery =
					"SELECT DESC, COUNT, TOTAL FROM " + tableName +
                    " WHERE STORE_ID = " + _storeid +
					"   AND REG_ID   = " + _regid +
					"   AND TYPE     = '" + _repInfo.Type.ToString() +
					"'   AND DATE_TIME = '" + EscapeSql( _repInfo.DateTime ) + "'";
					
			dt = db.GetDataTable( strQuery );

			return dt;
		}

		/// <summary>
		/// Deletes one stored report. Errors are shown through MainFormV.ShowErrorMsg instead of
		/// being thrown, so callers are not told whether the delete succeeded.
		/// </summary>
		public static void DeleteData( int _storeid, int _regid, String _type, String _datetime )
		{
			using( SQLiteConnection conn = new SQLiteConnection( SQLiteDatabase.DbConnection ) ) {
				conn.Open();
				using( SQLiteCommand cmd = new SQLiteCommand( conn ) ) {
					try {
						String wheres = String.Format( "STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'",
								_storeid, _regid, EscapeSql( _type ), EscapeSql( _datetime ) );
						cmd.CommandText = db.GetDeleteQuery( tableName, wheres );
						cmd.ExecuteNonQuery();
					} catch( Exception ex ) {
						MainFormV.ShowErrorMsg( ex.Message );
					} finally {
						conn.Close();
					}
				}
			}
		}
	}
}
