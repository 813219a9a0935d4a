/*
 * Reads stored report rows from SQLite, using one table per report kind. GetReportTableName maps a
 * ConstDefine.RptCmdList value to its table. Each SelectList variant builds a SELECT on that table
 * and, except the first, filters by type, store and register, optionally also by date, date-time
 * or time of day. Every query then groups by DATE_TIME and sorts newest first, so each saved
 * report appears once. String inputs pass through EscapeSql before going inside quoted literals,
 * while numbers and enum names are concatenated directly.
 */
using System;
using System.Data;
using Common;
using Common.Define;

namespace Main.Report
{
	class ReportSearchM
	{
		/// <summary>
		/// One shared object from SQLiteDatabase.getObject serves every query in this class.
		/// </summary>
		static SQLiteDatabase db = SQLiteDatabase.getObject();

		/// <summary>
		/// Doubles each single quote so the value stays inside its quoted literal, turning it's
		/// into it''s; null becomes an empty string.
		/// </summary>
		private static String EscapeSql( String _value )
		{
			return ( _value == null ) ? String.Empty : _value.Replace( "'", "''" );
		}

		/// <summary>
		/// Any report kind not listed returns an empty string, which callers place into their query
		/// unchanged.
		/// </summary>
		private static String GetReportTableName( ConstDefine.RptCmdList _report )
		{
				String strTableName = string.Empty;

				switch( _report ) {
					#region - Financial Report -
					case ConstDefine.RptCmdList.Financial:
						strTableName = "TB_REP_FINANCIAL";
						break;
					#endregion
					#region - Time Zone Report -
					case ConstDefine.RptCmdList.Time:
						strTableName = "TB_REP_TIME";
						break;
					#endregion
					#region - PLU Report -
					case ConstDefine.RptCmdList.Plu:
						strTableName = "TB_REP_PLU";
						break;
					#endregion
					#region - Clerk Report -
					case ConstDefine.RptCmdList.Clerk:
						strTableName = "TB_REP_CLERK";
						break;
					#endregion
					#region - Group Report -
					case ConstDefine.RptCmdList.Group:
						strTableName = "TB_REP_GROUP";
						break;
					#endregion
					#region - Daily Report -
					case ConstDefine.RptCmdList.DayReport:
						strTableName = "TB_REP_DAY";
						break;
					#endregion
					#region - Stock Report -
					case ConstDefine.RptCmdList.StockReport:
						strTableName = "TB_REP_STOCK";
						break;
					#endregion
					#region - Training Financial Report -
					case ConstDefine.RptCmdList.TrainingFinancial:
						strTableName = "TB_REP_TRAIN_FINANCIAL";
						break;
					#endregion
					#region - Muliple number of Total Report -
					case ConstDefine.RptCmdList.MixMatch:
						strTableName = "TB_REP_MNM";
						break;
					#endregion
					#region - Minimum Stock Report -
					case ConstDefine.RptCmdList.MinimumStock:
						strTableName = "TB_REP_MIN_STOCK";
						break;
					#endregion
                    #region - E Journal Report -
                    case ConstDefine.RptCmdList.ElectronicJournal:
                        strTableName = "TB_REP_EJ";
                        break;
                    #endregion
                    #region - Open check Report -
                    case ConstDefine.RptCmdList.OpenTable:
                        strTableName = "TB_REP_OPEN_TABLE";
                        break;
                    #endregion
					#region - Void Report -
					case ConstDefine.RptCmdList.VoidTransaction:
						strTableName = "TB_REP_VOID";
						break;
                    #endregion
                    #region - Best By Value -
                    case ConstDefine.RptCmdList.BestByValue:
                        strTableName = "TB_REP_BESTBYVALUE";
                        break;
                    #endregion
                    #region - Best By Quantity -
                    case ConstDefine.RptCmdList.BestByQuantity:
                        strTableName = "TB_REP_BESTBYQUANTITY";
                        break;
                    #endregion
                    #region - Worst By Value -
                    case ConstDefine.RptCmdList.WorstByValue:
                        strTableName = "TB_REP_WORSTBYVALUE";
                        break;
                    #endregion
                    #region - Worst By Quantity -
                    case ConstDefine.RptCmdList.WorstByQuantity:
                        strTableName = "TB_REP_WORSTBYQUANTITY";
                        break;
                    #endregion
					default: break;
				}

				return strTableName;
		}

		/// <summary>
		/// Applies no filter: every row of the table, collapsed to one per DATE_TIME and ordered
		/// newest first. For each group, SQLite takes the other column values from one of its rows.
		/// </summary>
		public static DataTable SelectList( ConstDefine.RptCmdList _report )
		{
			String strTableName = ReportSearchM.GetReportTableName( _report );

			DataTable dt;
			String strQuery = "SELECT * FROM " + strTableName + " GROUP BY DATE_TIME ORDER BY DATE_TIME DESC;";
			dt = db.GetDataTable( strQuery );

			return dt;
		}

		/// <summary>
		/// The type is compared by enum name, so RptType.X1 is written as TYPE = 'X1', matching how
		/// VoidReportM.InsertData stores it. The store and register ids are inserted as bare
		/// numbers.
		/// </summary>
		public static DataTable SelectList( int _store_id, int _regid, ConstDefine.RptCmdList _report, ConstDefine.RptType _type )
		{
			String strTableName = ReportSearchM.GetReportTableName( _report );

			DataTable dt;
			String strQuery =
					"SELECT * FROM " + strTableName +
					" WHERE TYPE = '" + _type.ToString() +
					"'   AND STORE_ID = " + _store_id +
					"   AND REG_ID = " + _regid +
					" GROUP BY DATE_TIME ORDER BY DATE_TIME DESC;";
			dt = db.GetDataTable( strQuery );

			return dt;
		}

		/// <summary>
		/// The range is half-open: a row stamped exactly _fromdatetime is included, one stamped
		/// exactly _todatetime is not. Both strings go through SQLite datetime(), so they must be
		/// in a form it parses.
		/// </summary>
		public static DataTable SelectListWithDateTime( int _store_id, int _regid, ConstDefine.RptCmdList _report, ConstDefine.RptType _type,
				String _fromdatetime, String _todatetime )
		{
			String strTableName = ReportSearchM.GetReportTableName( _report );

			DataTable dt;
			String strQuery =
					"SELECT * FROM " + strTableName +
					" WHERE TYPE = '" + _type.ToString() +
					"'   AND STORE_ID = " + _store_id +
					"   AND REG_ID = " + _regid +
					"   AND DATE_TIME >= datetime('" + EscapeSql( _fromdatetime ) + "')" +
					"   AND DATE_TIME < datetime('" + EscapeSql( _todatetime ) + "') " +
					" GROUP BY DATE_TIME ORDER BY DATE_TIME DESC;";
			dt = db.GetDataTable( strQuery );

			return dt;
		}

		/// <summary>
		/// Whole-day range, inclusive at both ends: a from date D becomes D 00:00:00 and a to date
		/// E becomes E 23:59:59. Passing the same date twice therefore returns that one day, and
		/// inputs must carry no time part of their own.
		/// </summary>
		public static DataTable SelectListWithDate( int _store_id, int _regid, ConstDefine.RptCmdList _report, ConstDefine.RptType _type,
				String _fromdate, String _todate )
		{
			String strTableName = ReportSearchM.GetReportTableName( _report );

			DataTable dt;
			String strQuery =
					"SELECT * FROM " + strTableName +
					" WHERE TYPE = '" + _type.ToString() +
					"'   AND STORE_ID = " + _store_id +
					"   AND REG_ID = " + _regid +
					"   AND DATE_TIME >= datetime('" + EscapeSql( _fromdate ) + " 00:00:00')" +
					"   AND DATE_TIME <= datetime('" + EscapeSql( _todate ) + " 23:59:59') " +
					" GROUP BY DATE_TIME ORDER BY DATE_TIME DESC;";
			dt = db.GetDataTable( strQuery );

			return dt;
		}


		/// <summary>
		/// Compares only the time of day, so matching rows can come from any date. Both bounds are
		/// inclusive. A window that crosses midnight, such as 22:00 to 02:00, matches nothing,
		/// because no time is both at least 22:00 and at most 02:00.
		/// </summary>
		public static DataTable SelectListWithTime( int _store_id, int _regid, ConstDefine.RptCmdList _report, ConstDefine.RptType _type,
				String _fromtime, String _totime )
		{
			String strTableName = ReportSearchM.GetReportTableName( _report );

			DataTable dt;
			String strQuery =
					"SELECT * FROM " + strTableName +
					" WHERE TYPE = '" + _type.ToString() +
					"'   AND STORE_ID = " + _store_id +
					"   AND REG_ID = " + _regid +
					"   AND time(DATE_TIME) >= time('" + EscapeSql( _fromtime ) + "')" +
					"   AND time(DATE_TIME) <= time('" + EscapeSql( _totime ) + "') " +
					" GROUP BY DATE_TIME ORDER BY DATE_TIME DESC;";
			dt = db.GetDataTable( strQuery );

			return dt;
		}

	}
}
