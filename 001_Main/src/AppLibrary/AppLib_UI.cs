/*
 * Static helpers for a WinForms UI. They build icon toolbar buttons on a panel, fill a two-column
 * option grid from row definitions, and move grid or table data to and from CSV files. Each button
 * is placed by a slot number the caller passes, then styled through SetButtons, which sets its
 * image, size, name and tooltip. The option grid is built in two steps: InitializeDataGridView
 * binds a blank label/value table, then CreateDataGridView swaps in the value cell each definition
 * asks for. GetComboItemIndex, GetDgvCheckedCount and dgvSkipCellNum then read that grid. CSV
 * export runs through WriteToStream and WriteItem, which quote fields and close the writer they
 * are given; import parses with TextFieldParser, and the remaining helpers turn strings into
 * report types, cell alignments and scaled decimal text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using Microsoft.VisualBasic.FileIO;

using Main.Properties;
using Main.Resources.Language;

using Common.Define;

namespace Main.AppLibrary
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so any form can call these helpers
    /// without an instance.
    /// </summary>
    public class AppLib_UI
    {
        /// <summary>
        /// 버튼 기본 설정
        /// </summary>
        /// <param name="_name"></param>
        /// <param name="_btn"></param>
        /// <param name="_tooltipDesc"></param>
        /// <param name="_img"></param>
        public static void SetButtons(string _name, Button _btn, string _tooltipDesc, Image _img)
        {
            // Every toolbar button gets the same look: a borderless flat 30x30 square with no tab
            // stop and a transparent hover color, so only the image shows.
            _btn.Image = _img;
            _btn.TabStop = false;
            _btn.FlatStyle = FlatStyle.Flat;
            _btn.FlatAppearance.BorderSize = 0;
            _btn.Size = new Size(30, 30);
            _btn.Name = _name;
            _btn.FlatAppearance.MouseOverBackColor = Color.Transparent;

			// A new ToolTip component is created on each call and attached to this one button. The
			// tip appears after 0.3 s of hover and hides after 1 s.
			ToolTip Tooltip = new ToolTip
			{
				AutoPopDelay = 1000,     //default : 5000
				InitialDelay = 300,      //default : 500
				ReshowDelay = 100,       //default : 100
				ShowAlways = true
			};            
            Tooltip.SetToolTip(_btn, _tooltipDesc);
        }

        public static void btn_MouseHover(object sender, EventArgs e)
        { }

        /// <summary>
        /// Creates one toolbar button, positions it by slot, wires its Click handler and adds it to
        /// _panel. _Lcnt is the slot counted from the left edge and _Rcnt the slot counted from the
        /// right; only the one for the button's side is used. The method never changes either
        /// counter, so the caller must pass a different slot for each button or the buttons
        /// overlap.
        /// </summary>
        public static void CreateButtons(Control _panel, int _Lcnt, int _Rcnt, ConstDefine.BtnList _btnType, EventHandler _btnEvent)
        {
            Button _btn = new Button();

            // Help, Favorite and Home go on the right side and stay pinned to the right edge when
            // the panel resizes; every other type goes on the left.
            if (_btnType == ConstDefine.BtnList.Help || 
                _btnType == ConstDefine.BtnList.Favorite || 
                _btnType == ConstDefine.BtnList.Home)
            {
                // Each slot is 36 px, a 30 px button plus a 6 px gap, with a 3 px margin; the 35
                // reserves one button width plus a 5 px edge gap. Example: panel width 400 and
                // _Rcnt 1 give x = 400 - 35 - 39 = 326, and _Rcnt 0 gives 362.
                _btn.Location = new Point(_panel.Width - 35 - (_Rcnt * 36 + 3), 3);
                _btn.Anchor = AnchorStyles.Right;
            }
            else
            {
                // Example: _Lcnt 2 gives x = 2 * 36 + 3 = 75, the third slot from the left.
                _btn.Location = new Point(_Lcnt * 36 + 3, 3);
                _btn.Anchor = AnchorStyles.Left;
            }

            // One shared handler can tell the buttons apart by the Name that SetButtons assigns
            // below.
            _btn.Click += new EventHandler(_btnEvent);

            // A type with no case here, such as DescReset in this overload, falls to default. The
            // button then keeps the WinForms default size and has no name, image or tooltip, but
            // it is still placed and added to the panel.
            switch (_btnType)
            {
                case ConstDefine.BtnList.Favorite:
                    SetButtons("btnFavor", _btn, DescList.FAVORITES, Properties.Resources.Col_favorite);
                    break;
                case ConstDefine.BtnList.Home:
                    SetButtons("btnHome", _btn, DescList.HOME, Properties.Resources.Col_home);
                    break;
                case ConstDefine.BtnList.Back:
                    SetButtons("btnBack", _btn, DescList.BACK, Properties.Resources.Col_back);
                    break;
                case ConstDefine.BtnList.Up:
                    SetButtons("btnUp", _btn, DescList.UP, Properties.Resources.Col_up);
                    break;
                case ConstDefine.BtnList.Down:
                    SetButtons("btnDown", _btn, DescList.DOWN, Properties.Resources.Col_down);
                    break;
                case ConstDefine.BtnList.Save:
                    SetButtons("btnSave", _btn, DescList.SAVE, Properties.Resources.Col_save);
                    break;
                case ConstDefine.BtnList.Excel:
                    SetButtons("btnExcel", _btn, DescList.EXCEL, Properties.Resources.Col_excel);
                    break;
                case ConstDefine.BtnList.Copy:
                    SetButtons("btnCopy", _btn, DescList.COPY, Properties.Resources.Col_copy);
                    break;
                case ConstDefine.BtnList.Paste:
                    SetButtons("btnPaste", _btn, DescList.PASTE, Properties.Resources.Col_paste);
                    break;
                case ConstDefine.BtnList.Import:
                    SetButtons("btnImport", _btn, DescList.IMPORT, Properties.Resources.Col_import);
                    break;
                case ConstDefine.BtnList.Export:
                    SetButtons("btnExport", _btn, DescList.EXPORT, Properties.Resources.Col_export);
                    break;
                case ConstDefine.BtnList.IPrint:
                    SetButtons("btnIPrint", _btn, DescList.PRINT, Properties.Resources.Col_print);
                    break;
                case ConstDefine.BtnList.Search:
                    SetButtons("btnSearch", _btn, DescList.SEARCH, Properties.Resources.Col_search);
                    break;
                case ConstDefine.BtnList.Create:
                    SetButtons("btnCreate", _btn, DescList.CREATE, Properties.Resources.Col_create);
                    break;
				case ConstDefine.BtnList.Update:
					SetButtons("btnUpdate", _btn, DescList.UPDATE, Properties.Resources.Col_update);
					break;
                case ConstDefine.BtnList.Remove:
                    SetButtons("btnRemove", _btn, DescList.REMOVE, Properties.Resources.Col_remove);
                    break;
                case ConstDefine.BtnList.FileOpen:
                    SetButtons("btnFileOpen", _btn, DescList.FILE_OPEN, Properties.Resources.Col_folder);
                    break;
                case ConstDefine.BtnList.View:
                    SetButtons("btnView", _btn, DescList.VIEW, Properties.Resources.Col_View);
                    break;
                case ConstDefine.BtnList.Reset:
                    SetButtons("btnReset", _btn, DescList.RESET, Properties.Resources.Col_reset);
                    break;
                case ConstDefine.BtnList.Help:
                    SetButtons("btnHelp", _btn, DescList.HELP, Properties.Resources.Col_help);
                    break;
                case ConstDefine.BtnList.Select:
                    SetButtons("btnSelect", _btn, DescList.SELECT, Properties.Resources.Col_select);
                    break;
                case ConstDefine.BtnList.KeyCode:
                    SetButtons("btnKeyCode", _btn, DescList.KEY_CODE, Properties.Resources.keycode);
                    break;
                default:
                    break;
            }
            _panel.Controls.Add(_btn);
        }


        /// <summary>
        /// Same layout and styling as the overload above. This one also wires MouseEnter and
        /// MouseLeave handlers, handles the DescReset type, and returns the new button so the
        /// caller can keep a reference to it.
        /// </summary>
        public static Button CreateButtons(Control _panel, int _Lcnt, int _Rcnt, ConstDefine.BtnList _btnType,
            EventHandler _btnEvent, EventHandler _btnEEvent, EventHandler _btnLEvent)
        {
            Button _btn = new Button();

            if (_btnType == ConstDefine.BtnList.Help ||
                _btnType == ConstDefine.BtnList.Favorite ||
                _btnType == ConstDefine.BtnList.Home)
            {
                _btn.Location = new Point(_panel.Width - 35 - (_Rcnt * 36 + 3), 3);
                _btn.Anchor = AnchorStyles.Right;
            }
            else
            {
                _btn.Location = new Point(_Lcnt * 36 + 3, 3);
                _btn.Anchor = AnchorStyles.Left;
            }

            _btn.Click += new EventHandler(_btnEvent);
            _btn.MouseEnter += new EventHandler(_btnEEvent);
            _btn.MouseLeave += new EventHandler(_btnLEvent);

            switch (_btnType)
            {
                case ConstDefine.BtnList.Favorite:
                    SetButtons("btnFavor", _btn, DescList.FAVORITES, Properties.Resources.Col_favorite);
                    break;
                case ConstDefine.BtnList.Home:
                    SetButtons("btnHome", _btn, DescList.HOME, Properties.Resources.Col_home);
                    break;
                case ConstDefine.BtnList.Back:
                    SetButtons("btnBack", _btn, DescList.BACK, Properties.Resources.Col_back);
                    break;
                case ConstDefine.BtnList.Up:
                    SetButtons("btnUp", _btn, DescList.UP, Properties.Resources.Col_up);
                    break;
                case ConstDefine.BtnList.Down:
                    SetButtons("btnDown", _btn, DescList.DOWN, Properties.Resources.Col_down);
                    break;
                case ConstDefine.BtnList.Save:
                    SetButtons("btnSave", _btn, DescList.SAVE, Properties.Resources.Col_save);
                    break;
                case ConstDefine.BtnList.Excel:
                    SetButtons("btnExcel", _btn, DescList.EXCEL, Properties.Resources.Col_excel);
                    break;
                case ConstDefine.BtnList.Copy:
                    SetButtons("btnCopy", _btn, DescList.COPY, Properties.Resources.Col_copy);
                    break;
                case ConstDefine.BtnList.Paste:
                    SetButtons("btnPaste", _btn, DescList.PASTE, Properties.Resources.Col_paste);
                    break;
                case ConstDefine.BtnList.Import:
                    SetButtons("btnImport", _btn, DescList.IMPORT, Properties.Resources.Col_import);
                    break;
                case ConstDefine.BtnList.Export:
                    SetButtons("btnExport", _btn, DescList.EXPORT, Properties.Resources.Col_export);
                    break;
                case ConstDefine.BtnList.IPrint:
                    SetButtons("btnIPrint", _btn, DescList.PRINT, Properties.Resources.Col_print);
                    break;
                case ConstDefine.BtnList.Search:
                    SetButtons("btnSearch", _btn, DescList.SEARCH, Properties.Resources.Col_search);
                    break;
                case ConstDefine.BtnList.Create:
                    SetButtons("btnCreate", _btn, DescList.CREATE, Properties.Resources.Col_create);
                    break;
                case ConstDefine.BtnList.Update:
                    SetButtons("btnUpdate", _btn, DescList.UPDATE, Properties.Resources.Col_update);
                    break;
                case ConstDefine.BtnList.Remove:
                    SetButtons("btnRemove", _btn, DescList.REMOVE, Properties.Resources.Col_remove);
                    break;
                case ConstDefine.BtnList.FileOpen:
                    SetButtons("btnFileOpen", _btn, DescList.FILE_OPEN, Properties.Resources.Col_folder);
                    break;
                case ConstDefine.BtnList.View:
                    SetButtons("btnView", _btn, DescList.VIEW, Properties.Resources.Col_View);
                    break;
                case ConstDefine.BtnList.Reset:
                    SetButtons("btnReset", _btn, DescList.RESET, Properties.Resources.Col_reset);
                    break;
                case ConstDefine.BtnList.Help:
                    SetButtons("btnHelp", _btn, DescList.HELP, Properties.Resources.Col_help);
                    break;
                case ConstDefine.BtnList.Select:
                    SetButtons("btnSelect", _btn, DescList.SELECT, Properties.Resources.Col_select);
                    break;
                case ConstDefine.BtnList.KeyCode:
                    SetButtons("btnKeyCode", _btn, DescList.KEY_CODE, Properties.Resources.keycode);
                    break;
                case ConstDefine.BtnList.DescReset:
                    // DescReset reuses the reset icon, and its tooltip joins the RESET and
                    // DESCRIPTION texts with a space.
                    SetButtons("btnDescReset", _btn, DescList.RESET + " " + DescList.DESCRIPTION, Properties.Resources.Col_reset);
                    break;
                default:
                    break;
            }
            // The button is added before it is returned, so the returned reference is already in
            // _panel.Controls.
            _panel.Controls.Add(_btn);
            return _btn;
        }

        #region "Datagridview common function"


        /// <summary>
        /// Binds a fresh two-column table (label, value) holding _rowCount blank rows. Run it
        /// before CreateDataGridView, which writes into rows 0 to its definition count minus one,
        /// so _rowCount must be at least that count.
        /// </summary>
        public static void InitializeDataGridView(DataGridView _dgv, int _rowCount, int _widthCol1, int _widthCol2)
        {
            DataTable _dt = new DataTable();
            _dt.Columns.Add(DescList.OPTION);
            _dt.Columns.Add(DescList.VALUE, typeof(object));     // keeps check box values bool (Mono shows a "True" string unchecked)

            for (int _i = 0; _i < _rowCount; _i++)
            {
                // Rows.Add("") fills only the label column, with an empty string. The value column
                // stays DBNull until CreateDataGridView sets it.
                _dt.Rows.Add("");
            }
            _dgv.DataSource = _dt;

            _dgv.Columns[0].Width = _widthCol1;
            _dgv.Columns[1].Width = _widthCol2;
            // Neither column sorts, so each row's position keeps matching the index of its
            // definition, which CreateDataGridView and the readers below rely on.
            _dgv.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns[0].ReadOnly = true;
            _dgv.EndEdit();     // the edit Mono began on the first label cell when bound would write it back empty
        }

        /// <summary>
        /// Turns each definition in _table into one grid row. Entry [1] picks the kind of value
        /// cell, entry [2] is the label shown in column 0, and entries from [3] on are options for
        /// that kind. Grid row i gets definition i, replacing the value cell that
        /// InitializeDataGridView created.
        /// </summary>
        public static void CreateDataGridView(DataGridView _dgv, List<string[]> _table)
        {
            for (int _i = 0; _i < _table.Count; _i++)
            {
                string[] _dataRow = _table[_i];

                string _p1 = _dataRow[1];    // data 속성
                string _p2 = _dataRow[2];    // 항목명칭

                // Column 0 is read-only, but ReadOnly only blocks user edits, so code can still
                // write the label.
                _dgv[0, _i].Value = _p2;

                switch (_p1)
                {
                    // NUO rows get a text cell holding "0" and are then hidden. Hidden rows are
                    // not counted by GetDgvCheckedCount, are stepped over by dgvSkipCellNum, and
                    // are left out of the grid CSV export.
                    case "NUO":
                        // Assigning a new cell object to a grid position changes the cell type for
                        // that one row, so a single column can mix text, check box and combo
                        // cells.
                        DataGridViewTextBoxCell _ctb = new DataGridViewTextBoxCell();
                        _dgv[1, _i] = _ctb;
                        _dgv[1, _i].Value = "0";
                        _dgv.Rows[_i].Visible = false;
                        break;

                    case "CHK":
                        DataGridViewCheckBoxCell _ccbBox = new DataGridViewCheckBoxCell();
                        _ccbBox.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        _dgv[1, _i] = _ccbBox;
                        // Check boxes start checked.
                        _dgv[1, _i].Value = true;
                        break;

                    case "CMB":
                        DataGridViewComboBoxCell _ccb = new DataGridViewComboBoxCell();

                        // Every entry after [2] becomes a combo item in order, so item k is entry
                        // [3 + k], the same positions GetComboItemIndex returns. No value is set,
                        // so the cell starts empty.
                        for (int _j = 3; _j < _dataRow.Length; _j++)
                        {
                            _ccb.Items.Add(_dataRow[_j]);
                        }
                        _dgv[1, _i] = _ccb;
                        break;

                    case "TXT":
                        DataGridViewTextBoxCell _ctDB = new DataGridViewTextBoxCell();
                        _ctDB.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

                        // Entry [3], when present, is the maximum input length and must be integer
                        // text, or Convert.ToInt32 throws FormatException. Example:
                        // {"x","TXT","Name","20"} allows 20 characters. The cell starts with no
                        // value.
                        if (_dataRow.Length > 3)
                        {
                            _ctDB.MaxInputLength = Convert.ToInt32(_dataRow[3]);
                        }

                        _dgv[1, _i] = _ctDB;
                        break;

                    default:
                        // Any other kind gets a plain text cell preset to "some text".
                        DataGridViewTextBoxCell _ctC = new DataGridViewTextBoxCell();
                        _dgv[1, _i] = _ctC;
                        _dgv[1, _i].Value = "some text";
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the position of _cmb among a definition's combo options, with entry [3] as
        /// position 0. Example: {"x","CMB","Mode","Off","On"} with "On" matches entry 4 and returns
        /// 1. The match is exact and case-sensitive, and no match also returns 0, the same result
        /// as a match on the first option.
        /// </summary>
        public static int GetComboItemIndex(string[] _dataRow, string _cmb)
        {
            for (int _j = 3; _j < _dataRow.Length; _j++)
            {
                if (_dataRow[_j] == _cmb)
                {
                    int _pos = _j - 3;
                    return _pos;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts rows whose cell in column _checkboxIndex converts to true and that are also
        /// visible; hidden rows are never counted.
        /// </summary>
        public static int GetDgvCheckedCount(DataGridView _dgv, int _checkboxIndex)
        {
            int _n = 0;
            for (int _i = 0; _i < _dgv.RowCount; _i++)
            {
                if (Convert.ToBoolean(_dgv[_checkboxIndex, _i].Value) == true && _dgv.Rows[_i].Visible == true)
                {
                    _n = _n + 1;
                }
            }
            return _n;
        }

        /// <summary>
        /// Styles an existing column by index: header text, width and alignment, with sorting
        /// turned off. The column must already exist, because this method does not add one.
        /// </summary>
        public static void CreateDgvColumn(DataGridView _dgv, int _colIndex, string _colName, int _colWidth, DataGridViewContentAlignment _colAlign)
        {
            _dgv.Columns[_colIndex].HeaderText = _colName;
            _dgv.Columns[_colIndex].Width = _colWidth;
            _dgv.Columns[_colIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns[_colIndex].DefaultCellStyle.Alignment = _colAlign;
        }

        /// <summary>
        /// 리스트에 특정 MODEL, BUYER INFO를 찾아 POS
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="_model"></param>
        /// <param name="_buyer"></param>
        /// <returns></returns>
        public static string[] GetModelBuyerInfoFromList(List<string[]> _list, string _model, string _buyer)
        {
            // The loop runs through the whole list without stopping. When several entries share
            // the model (entry [0]) and buyer (entry [1]), the last one wins; the result is null
            // when none match. Both comparisons are exact string equality.
            int _modelIndex = 0;
            int _buyerIndex = 1;

            string[] _findArr = null;

            for (int _i = 0; _i < _list.Count; _i++)
            {
                string[] _arr = _list[_i];

                if (_model == _arr[_modelIndex] && _buyer == _arr[_buyerIndex])
                {
                    _findArr = _list[_i];
                }
            }
            return _findArr;
        }

        public static ConstDefine.RptType GetReportType(string _str)
        {
            // Maps exactly X1, X2, Z1 and Z2 to the matching RptType. Any other input, including
            // null or different letter case, falls back to X1.
            ConstDefine.RptType _value = ConstDefine.RptType.X1;

            switch (_str)
            {
                case "X1":
                    _value = ConstDefine.RptType.X1;
                    break;

                case "X2":
                    _value = ConstDefine.RptType.X2;
                    break;

                case "Z1":
                    _value = ConstDefine.RptType.Z1;
                    break;

                case "Z2":
                    _value = ConstDefine.RptType.Z2;
                    break;
            }

            return _value;
        }

        public static DataTable ImportCsvToDgv()
        {
            // Shows an open dialog limited to .csv files and returns the parsed table, or null
            // when the user cancels. Errors from ConvertCSVtoDataTable are not caught here and
            // reach the caller.
            DataTable csvData = null;

            OpenFileDialog _ofd = new OpenFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv"
            };

            DialogResult _dialogResult = _ofd.ShowDialog();

            if (_dialogResult == DialogResult.OK)
            {
                csvData = ConvertCSVtoDataTable(_ofd.FileName);
            }
            return csvData;
        }

        /// <summary>
        /// CSV파일을 DataTable로 변환한다.
        /// </summary>
        /// <param name="strFilePath">CSV 파일 경로</param>
        /// <returns>CSV 데이터가 변환된 DataTable</returns>
        public static DataTable ConvertCSVtoDataTable(string strFilePath)
        {
            // The first record becomes the column names and every later record one row, with every
            // column typed as string. Commas inside quoted fields stay part of the value, and
            // surrounding spaces are kept because trimming is off. The using block disposes the
            // parser, which closes the file.
            using (TextFieldParser _sr = new TextFieldParser(strFilePath) { Delimiters = new[] { "," }, TrimWhiteSpace = false })
            {
                string[] _headers = _sr.ReadFields();
                DataTable _dt = new DataTable();

                foreach (string _header in _headers)
                {
                    // DataTable rejects duplicate column names, so a header row that repeats a
                    // name throws DuplicateNameException.
                    _dt.Columns.Add(_header);
                }
                while (!_sr.EndOfData)
                {
                    string[] _rows = _sr.ReadFields();
                    DataRow _dr = _dt.NewRow();

                    // Only as many fields as there are headers are copied. Extra fields in a
                    // record are dropped, and a record with fewer fields throws
                    // IndexOutOfRangeException.
                    for (int _i = 0; _i < _headers.Length; _i++)
                    {
                        _dr[_i] = _rows[_i];
                    }
                    _dt.Rows.Add(_dr);
                }
                return _dt;
            }
        }

        /// <summary>
        /// Writes the grid to a path the caller chooses and offers to open the result. _symbol is
        /// passed to WriteToStream, which puts it in front of TOTAL column values. The file is
        /// overwritten, not appended, and Encoding.UTF8 writes a byte order mark at its start.
        /// </summary>
        public static void ExportDgvToCsv(DataGridView _dgv, int _startColumnIndex, string _path, string _symbol)
        {
            try
            {
                StreamWriter _sw = new StreamWriter(_path, false, Encoding.UTF8);

                // WriteToStream closes _sw itself, so the file is complete before the user is
                // asked to open it.
                WriteToStream(_sw, _dgv, _startColumnIndex, true, false, _symbol);

                string _caption = DescList.FILE + " " + DescList.OPEN;
                string _msg = DescList.MSG_EXPORT_SUCCESS + "\r\n" + DescList.MSG_Q_OPEN_FILE +
                              "\r\n\n" + DescList.PATH + " : " + _path;

                if (MessageBox.Show(_msg, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process _process = new Process();

                    // Starts a process on the CSV path in a maximized window.
                    _process.StartInfo.FileName = _path;
                    _process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;

                    _process.Start();
                }
            }
            catch (Exception _ex)
            {
                // Any failure, from creating the file to starting the process, is shown as a
                // warning with the exception text; nothing is rethrown.
                MainForm.MainFormV.ShowWarningMsg(_ex.Message);
            }
        }

        /// <summary>
        /// Dialog-driven variant: it asks for the file name and writes without a TOTAL symbol. On
        /// any failure it shows the generic FAIL message instead of the exception text, and
        /// cancelling the dialog does nothing.
        /// </summary>
        public static void ExportDgvToCsv(DataGridView _dgv, int _startColumnIndex)
        {
            SaveFileDialog _sfg = new SaveFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv",
                Title = DescList.SAVE_AS
            };
            if (_sfg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // This StreamWriter constructor overwrites an existing file and writes UTF-8
                    // without a byte order mark, so this output differs from the path overload by
                    // the missing BOM.
                    StreamWriter _sw = new StreamWriter(_sfg.FileName);
                    WriteToStream(_sw, _dgv, _startColumnIndex, true, false, null);

                    string _caption = DescList.FILE + " " + DescList.OPEN;
                    string _msg = DescList.MSG_EXPORT_SUCCESS + "\r\n" + DescList.MSG_Q_OPEN_FILE;
                    if (MessageBox.Show(_msg, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process _process = new Process();
                        _process.StartInfo.FileName = _sfg.FileName;
                        _process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                        _process.Start();
                    }
                }
                catch
                {
                    MainForm.MainFormV.ShowMsgBox(DescList.FAIL);
                }
            }
        }

        /// <summary>
        /// Writes the grid's visible columns from _startColumnIndex on, and its visible rows, as
        /// comma-separated lines ending in CRLF, with an optional line of header texts first. The
        /// stream is closed at the end, so the caller's writer cannot be used afterwards.
        /// </summary>
        public static void WriteToStream(TextWriter stream, DataGridView _dgv, int _startColumnIndex, bool header, bool quoteall, string _symbol)
        {
            string _value;
            int _last = _dgv.Columns.Count - 1;     // the last visible column ends the line
            // The scan stops at _startColumnIndex even when that column is hidden. Example:
            // columns 0 to 4 with 3 and 4 hidden and start 0 give _last 2, so column 2 ends each
            // line and columns 3 and 4 are skipped.
            while (_last > _startColumnIndex && _dgv.Columns[_last].Visible == false)
            {
                _last--;
            }

            if (header)
            {
                // Header cells follow the same separator rules as data cells, so the header and
                // every row have the same number of fields.
                for (int i = _startColumnIndex; i < _dgv.Columns.Count; i++)
                {
                    if (_dgv.Columns[i].Visible == false)
                    {
                        // A hidden column can only be _last when every column from
                        // _startColumnIndex on is hidden. This line break still ends the line,
                        // which gives an empty line for the header and for each row.
                        if (i == _last)
                        {
                            stream.Write("\r\n");
                        }
                        continue;
                    }

                    WriteItem(stream, _dgv.Columns[i].HeaderText, quoteall);
                    if (i < _last)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }

            for (int r = 0; r < _dgv.Rows.Count; r++)
            {
                // Hidden rows are skipped entirely.
                if (_dgv.Rows[r].Visible == false)
                {
                    continue;
                }

                for (int i = _startColumnIndex; i < _dgv.Columns.Count; i++)
                {
                    if (_dgv.Columns[i].Visible == false)
                    {
                        if (i == _last)
                        {
                            stream.Write("\r\n");
                        }
                        continue;
                    }

                    // 응대비 합계옆에 기호 넣기완료
                    if (_dgv.Columns[i].Name.Equals(DescList.TOTAL))
                    {
                        // The symbol goes only in front of the column whose Name equals
                        // DescList.TOTAL. A null _symbol adds nothing, because string
                        // concatenation treats null as empty.
                        _value = _symbol + _dgv[i, r].Value.ToString();
                    }
                    else
                    {
                        _value = _dgv[i, r].Value.ToString();
                    }

                    // 텍스트 파일 변환 시 숫자 형식 문제 해결 
                    if (_value == "" || _value[0] == '+' || _value[0] == '-')
                    {
                        // Example: an empty cell is written as a single space, and "-12" as "
                        // -12". The empty test comes first, so _value[0] is never read on an empty
                        // string.
                        _value = " " + _dgv[i, r].Value.ToString();
                    }
                        
                    WriteItem(stream, _value, quoteall);
                    if (i < _last)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }

            // Closing here releases the file, so the callers' writers need no disposal of their
            // own.
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// Same save-dialog flow as the grid export, but it writes every column of a DataTable from
        /// _startColumnIndex on. It reports SUCCESS or FAIL in a message box instead of offering to
        /// open the file.
        /// </summary>
        public static void ExportDataTableToCsvFile(DataTable _dt, int _startColumnIndex)
        {
            SaveFileDialog _sfg = new SaveFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv",
                Title = DescList.SAVE_AS
            };
            if (_sfg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    StreamWriter _sw = new StreamWriter(_sfg.FileName);
                    WriteToStream(_sw, _dt, _startColumnIndex, true, false);
                    MainForm.MainFormV.ShowMsgBox(DescList.SUCCESS);
                }
                catch
                {
                    MainForm.MainFormV.ShowMsgBox(DescList.FAIL);
                }
            }
        }

        /// <summary>
        /// Table variant of WriteToStream, with no visibility rules, no TOTAL symbol and no
        /// leading-space handling. The header uses each column's Caption, which is the column name
        /// unless set otherwise, and the table's last column ends every line.
        /// </summary>
        public static void WriteToStream(TextWriter stream, DataTable table, int _startColumnIndex, bool header, bool quoteall)
        {
            if (header)
            {
                for (int i = _startColumnIndex; i < table.Columns.Count; i++)
                {
                    WriteItem(stream, table.Columns[i].Caption, quoteall);
                    if (i < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }

            foreach (DataRow r in table.Rows)
            {
                for (int i = _startColumnIndex; i < table.Columns.Count; i++)
                {
                    // r[i] hands the raw cell object to WriteItem, and a DBNull value writes as an
                    // empty field.
                    WriteItem(stream, r[i], quoteall);
                    if (i < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }

            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// 지정된 스트림에 객체를 쓰십시오. quoteall은 모든 항목을 인용해야하는지 여부를 지정합니다.
        /// </summary>
        /// <param name="stream">쓰는 객체</param>
        /// <param name="item">쓰는 객체</param>
        /// <param name="quoteall">모든 항목을 인용해야하는지 여부를 지정합니다</param>
        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            // A null item writes nothing, which leaves an empty field between the separators the
            // caller writes.
            if (item == null)
            {
                return;
            }
            string s = item.ToString();
            // A field is quoted when quoteall is set or when it contains a double quote, comma, LF
            // or CR, and inner quotes are doubled. Example: say "hi", ok becomes "say ""hi"", ok".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
            // Flushing after every field pushes each one to the underlying stream at once.
            stream.Flush();
        }

        #region Convert Dgv Decimal value

        /// <summary>
        /// Reads value as an integer count of the smallest unit and puts a decimal point
        /// decimalPalce digits from the right, for 1 to 3 places. Any other decimalPalce returns
        /// the integer without a point. Example: "1234" with 2 gives "12.34", and "7" with 3 gives
        /// "0.007".
        /// </summary>
        public static string ConvDecimalTtl(string value, int decimalPalce)
        {
            string _rv = "";
            string _inverseStr = "";

            if (decimalPalce == 1)
            {
                // The minus is stripped and written back in front, because dividing a negative
                // number would put the sign on both parts, as in "-12.-34". It also keeps the sign
                // for values below one: "-5" with 1 gives "-0.5".
                if (value.Contains("-"))
                {
                    _inverseStr = value.ToString().Replace("-", "");
                    _rv = string.Format("-{0:D0}.{1:D1}", Convert.ToInt32(_inverseStr) / 10, Convert.ToInt32(_inverseStr) % 10);
                }
                else
                {
                    _rv = string.Format("{0:D0}.{1:D1}", Convert.ToInt32(value) / 10, Convert.ToInt32(value) % 10);
                }
            }
            else if (decimalPalce == 2)
            {
                if (value.Contains("-"))
                {
                    _inverseStr = value.ToString().Replace("-", "");
                    _rv = string.Format("-{0:D0}.{1:D2}", Convert.ToInt32(_inverseStr) / 100, Convert.ToInt32(_inverseStr) % 100);
                }
                else
                {
                    _rv = string.Format("{0:D0}.{1:D2}", Convert.ToInt32(value) / 100, Convert.ToInt32(value) % 100);
                }
            }
            else if (decimalPalce == 3)
            {
                if (value.Contains("-"))
                {
                    _inverseStr = value.ToString().Replace("-", "");
                    _rv = string.Format("-{0:D0}.{1:D3}", Convert.ToInt32(_inverseStr) / 1000, Convert.ToInt32(_inverseStr) % 1000);
                }
                else
                {
                    _rv = string.Format("{0:D0}.{1:D3}", Convert.ToInt32(value) / 1000, Convert.ToInt32(value) % 1000);
                }
            }
            else
            {
                // Here the value is only reformatted as an integer, and "D0" drops leading zeros,
                // so "007" gives "7". As in the other branches, Convert.ToInt32 throws
                // FormatException for non-integer text and OverflowException outside the Int32
                // range.
                if (value.Contains("-"))
                {
                    _inverseStr = value.ToString().Replace("-", "");
                    _rv = string.Format("-{0:D0}", Convert.ToInt32(_inverseStr));
                }
                else
                {
                    _rv = string.Format("{0:D0}", Convert.ToInt32(value));
                }
            }

            return _rv;
        }

        /// <summary>
        /// PGM옥션 카운터는 전결합으로 100으로 나누어주어야 값이 맞게 나온다.
        /// </summary>
        /// <param name="value">AccTotal + DelTotal + VoidTotal + RefnTotal</param>
        /// <returns></returns>
        public static string ConvDecimalCnt(string value)
        {
            // Always divides by 100, and prints two decimals only when there is a remainder.
            // Examples: "300" gives "3", "1234" gives "12.34", and "-1250" gives "-12.50".
            string _rv = "";
            string _inverseStr = "";

            if (value.Contains("-"))
            {
                _inverseStr = value.ToString().Replace("-", "");
                // A negative whole multiple of 100 is divided with its sign, since integer
                // division keeps it: "-300" gives "-3". Otherwise the magnitude is split and the
                // minus written back in front, so "-5" gives "-0.05".
                if (Convert.ToInt32(_inverseStr) % 100 == 0)
                {
                    _rv = string.Format("{0:D0}", Convert.ToInt32(value) / 100);
                }
                else
                {
                    _rv = string.Format("-{0:D0}.{1:D2}", Convert.ToInt32(_inverseStr) / 100, Convert.ToInt32(_inverseStr) % 100);
                }

            }
            else
            {
                if (Convert.ToInt32(value) % 100 == 0)
                {
                    _rv = string.Format("{0:D0}", Convert.ToInt32(value) / 100);
                }
                else
                {
                    _rv = string.Format("{0:D0}.{1:D2}", Convert.ToInt32(value) / 100, Convert.ToInt32(value) % 100);
                }
            }

            return _rv;
        }

        #endregion

        #region Convert Dgv Alignment value

        public static DataGridViewContentAlignment ConvString2DgvCellAlign(string _str)
        {
            // Maps an alignment name to its enum value by exact, case-sensitive match on the
            // member names. Null, empty or unknown text gives MiddleCenter.
            DataGridViewContentAlignment _value = DataGridViewContentAlignment.MiddleCenter;

            switch (_str)
            {
                case nameof(DataGridViewContentAlignment.BottomCenter):
                    _value = DataGridViewContentAlignment.BottomCenter;
                    break;

                case nameof(DataGridViewContentAlignment.BottomLeft):
                    _value = DataGridViewContentAlignment.BottomLeft;
                    break;

                case nameof(DataGridViewContentAlignment.BottomRight):
                    _value = DataGridViewContentAlignment.BottomRight;
                    break;

                case nameof(DataGridViewContentAlignment.MiddleCenter):
                    _value = DataGridViewContentAlignment.MiddleCenter;
                    break;

                case nameof(DataGridViewContentAlignment.MiddleLeft):
                    _value = DataGridViewContentAlignment.MiddleLeft;
                    break;

                case nameof(DataGridViewContentAlignment.MiddleRight):
                    _value = DataGridViewContentAlignment.MiddleRight;
                    break;

                case nameof(DataGridViewContentAlignment.TopCenter):
                    _value = DataGridViewContentAlignment.TopCenter;
                    break;

                case nameof(DataGridViewContentAlignment.TopLeft):
                    _value = DataGridViewContentAlignment.TopLeft;
                    break;

                case nameof(DataGridViewContentAlignment.TopRight):
                    _value = DataGridViewContentAlignment.TopRight;
                    break;
            }

            return _value;
        }

        // 최초 데이터 또는 다음 값이 Display가 True 일때 까지 Runing 
        public static int dgvSkipCellNum(int startidx, DataGridView _dgv)
        {
            // Returns the index of the first visible row after startidx, or 0 when no later row is
            // visible; startidx itself is never tested. Example: five rows with rows 2 and 3
            // hidden and startidx 1: the loop stops at index 3 because row 4 is visible, and 4 is
            // returned.
            int index = 0;

            index = startidx;

            for (; index < _dgv.RowCount - 1; index++)
            {
                if (true == _dgv.Rows[index + 1].Visible)
                    break;
            }

            // Reaching RowCount - 1 means no visible row came after startidx, which also covers a
            // startidx at or past the last row. In that case the caller gets row 0, whether or not
            // row 0 is visible.
            if (index >= _dgv.RowCount - 1)
            {
                return 0;
            }


            index = index + 1;

            return index;
        }

        #endregion

        #region GetResource Path

        public static string GetResourcePath(string _model)
        {
            string _path = string.Empty;
            // Builds a model's folder path under Resource next to the executable, joined with
            // forward slashes; nothing checks that it exists. Example: model M1 gives StartupPath
            // followed by /Resource/M1.
            _path = Application.StartupPath + "/Resource/" + _model;
            return _path;
        }

        #endregion
        #endregion
    }
}
