/*
 * Drives a form that edits the key layout of a register keyboard, shown as a grid whose size and
 * merged keys depend on the selected model and keyboard type. LoadForm can take one of two paths.
 * With a stored layout, it reads it into TempBuf and the Temp lists and paints the grid through
 * CreateKeyboard and UpdateKeyboard. Without one, a background worker uploads default program
 * files and writes default styles with SetDefaultData, then calls LoadForm again.
 * SaveTempFontStyle copies grid edits back into the Temp lists, and Save or UpDown write them to
 * the database on a BackgroundWorker; UpDown also transfers the layout to or from the register.
 * Every cell maps to a flat key index computed as column times row count plus row, and each
 * background job disables the main form and shows a wait message until its completion handler
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.MainForm;
using Common.EcrData.Program;
using Common.Define;
using SpannedDataGridView;
using Main.Communication;
using System.ComponentModel;

namespace Main.Program
{
    /// <summary>
    /// Holds the selected register and its view, plus in-memory copies of the layout (TempBuf and
    /// the five Temp lists) that live between LoadForm and SaveFontStyle.
    /// </summary>
    class KeyboardLayoutC
    {
        /// <summary>
        /// Register whose StoreId and RegId key every database read and write, and whose Model,
        /// Keyboard and Printer values select the grid size and the blocked key positions.
        /// </summary>
        private EcrInfo SelectedEcr;

        private KeyboardLayoutV View;
        public string[] KbdStyle;

        /// <summary>
        /// Collects result messages raised during a transfer, one per line ending in \r\n; it is
        /// cleared at the start of each UpDownData run and compared as a whole in
        /// upDownWorker_RunWorkerCompleted.
        /// </summary>
        public string commResult { get; set; }

        /// <summary>
        /// Raised by UpDownData with each result message; the constructor subscribes GetCommResult
        /// to it.
        /// </summary>
        public event GetCommResult CommResult;

        /// <summary>
        /// Cleared by LoadForm and Save; when true, CheckValueChanged and the download path of
        /// UpDown ask whether to save before going on.
        /// </summary>
        public bool valueChanged;
        public DataGridView TempDgv;
        /// <summary>
        /// Key assignments written back together with the styles by SaveFontStyle; LoadForm reads
        /// them from the database and SetDefaultData rebuilds them.
        /// </summary>
        public ProgramKeyBoard TempBuf;
        /// <summary>
        /// Per-key lists indexed by the flat key index (column * row count + row), each holding one
        /// string per key: a label, a font converter string, ARGB integer text and an alignment
        /// name. SaveTempFontStyle replaces entries in place, so each list must already contain
        /// every index of the grid.
        /// </summary>
        public List<String> TempDesc;
        public List<String> TempFont;
        public List<String> TempFontColor;
        public List<String> TempBackColor;
        public List<String> TempTextAlign;

        /// <summary>
        /// Guards appends to commResult, which happen on the worker thread through the CommResult
        /// event.
        /// </summary>
        private Object lockThis = new Object();

        /// <summary>
        /// 생성자
        /// </summary>
        public KeyboardLayoutC(KeyboardLayoutV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            // UpDownData raises CommResult directly, so this subscription is what routes every
            // message into commResult.
            this.CommResult += new GetCommResult(GetCommResult);
            TempDgv = new DataGridView();
        }

        /// <summary>
        /// Reports whether any stored layout rows exist for the store and register by querying with
        /// a third argument of 0 and checking the row count; LoadForm uses it to choose between
        /// loading and creating defaults.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            System.Data.DataTable dataTable = KeyboardLayoutM.SelectTable(_storeid, _regid, 0);
            if (dataTable.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 키보드레이아웃 폼의 초기값을 설정한다.
        /// (데이터베이스값을 읽어서 폼에 바인딩한다.)
        /// </summary>
        public void LoadForm()
        {
            // Shift editing is offered only for models other than the three listed here.
            if (SelectedEcr.Model == "NR-500" || SelectedEcr.Model == "ER-230EJ" || SelectedEcr.Model == "ER-260EJ")
            {
                View.rdoShift.Enabled = false;
            }
            else
            {
                View.rdoShift.Enabled = true;
            }

            // With stored data, the right panel is hidden while the Temp copies are filled and the
            // grid is rebuilt, then shown again. TempDesc is read for shift type 0, matching
            // SaveTempFontStyle, which only copies back the unshifted layout.
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
				TempBuf = KeyboardLayoutM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempDesc = KeyboardLayoutM.GetDesc(SelectedEcr.StoreId, SelectedEcr.RegId, 0);
                TempFont = KeyboardLayoutM.GetFont(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempFontColor = KeyboardLayoutM.GetFontColor(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempBackColor = KeyboardLayoutM.GetBackColor(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempTextAlign = KeyboardLayoutM.GetTextAlign(SelectedEcr.StoreId, SelectedEcr.RegId);

                // CreateKeyboard must run before UpdateControls: it sets the grid size and
                // replaces every cell, so styles applied earlier would be lost.
                UpdateKbdLayout();
                UpdateControls();

                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            }
            else
            {
                // Without data the panel stays hidden; CreateDefaultData runs on a worker whose
                // completion handler shows the panel and calls LoadForm again, which then takes
                // the branch above.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
            // Cleared right after loading so freshly loaded values do not count as unsaved edits;
            // in the default branch this happens before the worker has finished.
            valueChanged = false;
        }

        /// <summary>
        /// 키보드레이아웃 설정 폼의 DataGridViw 컨트롤의 모양을 갱신한다.
        /// </summary>
        public void UpdateKbdLayout()
        {
            // Rebuilds the grid's shape and cells for the selected register, discarding any styles
            // on the old cells.
            CreateKeyboard(SelectedEcr, View.dgvKbdLayout);
        }

        /// <summary>
        /// 키보드레이아웃 설정폼의 키에 할당된 명칭, 폰트, 색상, 정렬을 읽어온다.
        /// </summary>
        public void UpdateControls()
        {
			// Passes the view's current shift type and false for resetDesc, so stored labels win
			// over function key names wherever they are not empty.
			UpdateKeyboard(SelectedEcr, View.dgvKbdLayout, View.ShiftType, false);
        }

        /// <summary>
        /// Sizes the grid for the register model and keyboard type and fills it with
        /// DataGridViewTextBoxCellEx cells, whose ColumnSpan and RowSpan merge wide or tall keys.
        /// The counts set here must match the maxCol and maxRow tables in UpdateKeyboard,
        /// SetDefaultData and SaveTempFontStyle and the multipliers in GetIndexKeyPosition. An
        /// unlisted model leaves the grid unchanged.
        /// </summary>
        public static void CreateKeyboard(EcrInfo _ecr, DataGridView _dgv)
        {
            switch (_ecr.Model)
            {
                case "ER-230EJ":
                    // ColumnCount is set before RowCount because a DataGridView cannot hold rows
                    // without columns.
                    _dgv.ColumnCount = 10;
                    _dgv.RowCount = 5;

                    for (int col = 0; col < _dgv.ColumnCount; col++)
                    {
                        _dgv.Columns[col].Width = 70;
                        DataGridViewColumn colStyle = _dgv.Columns[col];
                        colStyle.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        colStyle.DividerWidth = 10;

                        // Row heights and dividers are set again on every column pass, which
                        // leaves the same result; each cell is replaced so the span properties are
                        // available.
                        for (int row = 0; row < _dgv.RowCount; row++)
                        {
                            _dgv.Rows[row].Height = 60;
                            DataGridViewRow rowStyle = _dgv.Rows[row];
                            rowStyle.DividerHeight = 10;
                            _dgv[col, row] = new DataGridViewTextBoxCellEx();
                        }
                    }
                    //텐키키 merge
                    //(0~7,8~9)
                    DataGridViewTextBoxCellEx mergeCell = (DataGridViewTextBoxCellEx)_dgv[8, 3];
                    // The indexer order is [column, row]: the cells at column 8 in rows 3 and 4
                    // each span two columns, so columns 8 and 9 of the bottom two rows show as
                    // single keys, and CheckAllowKeyAssign blocks both halves.
                    mergeCell.ColumnSpan = 2;
                    mergeCell = (DataGridViewTextBoxCellEx)_dgv[8, 4];
                    mergeCell.ColumnSpan = 2;
                    break;
                case "ER-260EJ":
                    _dgv.ColumnCount = 7;
                    _dgv.RowCount = 7;
                    for (int col = 0; col < _dgv.ColumnCount; col++)
                    {
                        _dgv.Columns[col].Width = 70;
                        DataGridViewColumn colStyle = _dgv.Columns[col];
                        colStyle.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        colStyle.DividerWidth = 10;

                        for (int row = 0; row < _dgv.RowCount; row++)
                        {
                            _dgv.Rows[row].Height = 60;
                            DataGridViewRow rowStyle = _dgv.Rows[row];
                            rowStyle.DividerHeight = 10;
                            _dgv[col, row] = new DataGridViewTextBoxCellEx();
                        }
                    }
                    //텐키키 merge
                    mergeCell = (DataGridViewTextBoxCellEx)_dgv[6, 5];
                    // Column 6, row 5 spans two rows and joins with row 6 below it.
                    mergeCell.RowSpan = 2;
                    break;
                case "NR-300":
                case "NR-400":
                    _dgv.ColumnCount = 7;
                    _dgv.RowCount = 5;

                    for (int col = 0; col < _dgv.ColumnCount; col++)
                    {
                        _dgv.Columns[col].Width = 65;
                        DataGridViewColumn colStyle = _dgv.Columns[col];
                        colStyle.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        colStyle.DividerWidth = 10;

                        for (int row = 0; row < _dgv.RowCount; row++)
                        {
                            _dgv.Rows[row].Height = 65;
                            DataGridViewRow rowStyle = _dgv.Rows[row];
                            rowStyle.DividerHeight = 10;
                            _dgv[col, row] = new DataGridViewTextBoxCellEx();
                        }
                    }
                    //텐키키 merge
                    mergeCell = (DataGridViewTextBoxCellEx)_dgv[5, 3];
                    // Column 5 of rows 3 and 4 each spans into column 6.
                    mergeCell.ColumnSpan = 2;
                    mergeCell = (DataGridViewTextBoxCellEx)_dgv[5, 4];
                    mergeCell.ColumnSpan = 2;
                    break;
                case "NR-500":
                    if (_ecr.Keyboard == "48KEY")
                    {
                        // The 48KEY keyboard gets 12 columns by 4 rows, 48 cells, and its last row
                        // joins columns 10 and 11 into one key.
                        _dgv.ColumnCount = 12;
                        _dgv.RowCount = 4;

                        for (int col = 0; col < _dgv.ColumnCount; col++)
                        {
                            _dgv.Columns[col].Width = 65;
                            DataGridViewColumn colStyle = _dgv.Columns[col];
                            colStyle.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                            colStyle.DividerWidth = 10;
                                
                            for (int row = 0; row < _dgv.RowCount; row++)
                            {
                                _dgv.Rows[row].Height = 65;
                                DataGridViewRow rowStyle = _dgv.Rows[row];
                                rowStyle.DividerHeight = 10;
                                _dgv[col, row] = new DataGridViewTextBoxCellEx();
                            }
                        }
                        //텐키키 merge
                        mergeCell = (DataGridViewTextBoxCellEx)_dgv[10, 3];
                        mergeCell.ColumnSpan = 2;
                    }
                    else
                    {
                        // Any other keyboard value gets 15 by 6 cells with no merged keys.
                        _dgv.ColumnCount = 15;
                        _dgv.RowCount = 6;

                        for (int col = 0; col < _dgv.ColumnCount; col++)
                        {
                            _dgv.Columns[col].Width = 70;
                            DataGridViewColumn colStyle = _dgv.Columns[col];
                            colStyle.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                            colStyle.DividerWidth = 10;

                            for (int row = 0; row < _dgv.RowCount; row++)
                            {
                                _dgv.Rows[row].Height = 70;
                                DataGridViewRow rowStyle = _dgv.Rows[row];
                                rowStyle.DividerHeight = 10;
                                _dgv[col, row] = new DataGridViewTextBoxCellEx();
                            }
                        }
                    }
                    break;
            }
        }

        public void CheckValueChanged()
        {
            // Asks only when there are unsaved edits and starts the background Save on Yes; any
            // other answer leaves valueChanged set.
            if (valueChanged && MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
            {
                Save();
            }
        }

        /// <summary>
        /// 선택된 기능키에 대해 키보드레이아웃 폼의 명칭, 폰트, 색상, 정렬 값을 재설정한다.
        /// </summary>
		public static void UpdateKeyboard(EcrInfo _ecr, DataGridView _dgv, int _shiftType, bool resetDesc)
        {
            // Reads all style lists from the database rather than the Temp copies. Each cell's
            // label is the stored description, or the name of the function key assigned at that
            // index when the description is empty or resetDesc is true. The program key comes from
            // ProgramKey for shift type 0 and from ShiftPgmKey otherwise. Any exception, such as a
            // short list or an unparsable value, is shown as a warning with its stack trace and
            // stops painting at that cell.
            try
            {
                List<String> desc = KeyboardLayoutM.GetDesc(_ecr.StoreId, _ecr.RegId, _shiftType);
                List<String> font = KeyboardLayoutM.GetFont(_ecr.StoreId, _ecr.RegId);
                List<String> fontColor = KeyboardLayoutM.GetFontColor(_ecr.StoreId, _ecr.RegId);
                List<String> backColor = KeyboardLayoutM.GetBackColor(_ecr.StoreId, _ecr.RegId);
                List<String> textAlign = KeyboardLayoutM.GetTextAlign(_ecr.StoreId, _ecr.RegId);

                // The grid size table is the same as in CreateKeyboard; an unlisted model leaves
                // both values at zero, so no cell is painted.
                int maxCol = 0;
                int maxRow = 0;
                switch (_ecr.Model)
                {
                    case "ER-230EJ":
                        maxCol = 10;
                        maxRow = 5;
                        break;
                    case "ER-260EJ":
                        maxCol = 7;
                        maxRow = 7;
                        break;
                    case "NR-300":
                    case "NR-400":
                        maxCol = 7;
                        maxRow = 5;
                        break;
                    case "NR-500":
                        if (_ecr.Keyboard == "48KEY")
                        {
                            maxCol = 12;
                            maxRow = 4;
                        }
                        else
                        {
                            maxCol = 15;
                            maxRow = 6;
                        }
                        break;                    
                }

                int indexKey = 0;
                ushort programKey = 0;
                ProgramKeyBoard keyAssignData = KeyboardLayoutM.GetAllData(_ecr.StoreId, _ecr.RegId);
                for (int col = 0; col < maxCol; col++)
                {
                    for (int row = 0; row < maxRow; row++)
                    {
                        TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                        // Keys are numbered column by column: in the 10 by 5 layout, column 2, row
                        // 3 gives 2 * 5 + 3 = 13.
                        indexKey = col * maxRow + row;
						programKey = _shiftType == 0 ? keyAssignData.ProgramKey[indexKey] : keyAssignData.ShiftPgmKey[indexKey];
                        if (resetDesc)
                        {
                            _dgv[col, row].Value = FunctionKeyM.GetFunctionKeyDesc(_ecr.StoreId, _ecr.RegId, programKey);
                        }
                        else
                        {
                            _dgv[col, row].Value = desc[indexKey] == ""
                                ? FunctionKeyM.GetFunctionKeyDesc(_ecr.StoreId, _ecr.RegId, programKey)
                                : desc[indexKey];
                        }
                        
						// Stored font, colors and alignment apply only to the unshifted layout.
						// Empty stored values fall back to bold 9pt Calibri, fixed color integers
						// and MiddleCenter, and colors are kept as signed ARGB integers in text
						// and rebuilt with Color.FromArgb.
						if (_shiftType == 0)
						{
							System.Drawing.Font _font = (System.Drawing.Font)fontConverter.ConvertFromString(font[indexKey] == "" ? "Calibri, 9pt, style=Bold" : font[indexKey]);
							_dgv[col, row].Style.Font = _font;
							int fontColorInt32 = Convert.ToInt32(fontColor[indexKey] == "" ? "-16777216" : fontColor[indexKey]);
							System.Drawing.Color _fontColor = System.Drawing.Color.FromArgb(fontColorInt32);
							_dgv[col, row].Style.ForeColor = _fontColor;
							int backColorInt32 = Convert.ToInt32(backColor[indexKey] == "" ? "-1" : backColor[indexKey]);
							System.Drawing.Color _backColor = System.Drawing.Color.FromArgb(backColorInt32);
							_dgv[col, row].Style.BackColor = _backColor;
							_dgv[col, row].Style.Alignment = AppLib_UI.ConvString2DgvCellAlign(textAlign[indexKey] == "" ? "MiddleCenter" : textAlign[indexKey]);
						}
						else
						{
							// The shifted layout always uses the fallback style, whatever is
							// stored.
							System.Drawing.Font _font = (System.Drawing.Font)fontConverter.ConvertFromString("Calibri, 9pt, style=Bold");
							_dgv[col, row].Style.Font = _font;
							int fontColorInt32 = Convert.ToInt32("-16777216");
							System.Drawing.Color _fontColor = System.Drawing.Color.FromArgb(fontColorInt32);
							_dgv[col, row].Style.ForeColor = _fontColor;
							int backColorInt32 = Convert.ToInt32("-1");
							System.Drawing.Color _backColor = System.Drawing.Color.FromArgb(backColorInt32);
							_dgv[col, row].Style.BackColor = _backColor;
							_dgv[col, row].Style.Alignment = AppLib_UI.ConvString2DgvCellAlign("MiddleCenter");
						}
					}
                }
                
                //Setting
                _dgv.ColumnHeadersVisible = false;
                // Headers are hidden and sizing is locked so the fixed key widths and heights from
                // CreateKeyboard stay as set.
                _dgv.RowHeadersVisible = false;
                _dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                _dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                _dgv.AllowUserToResizeColumns = false;
                _dgv.AllowUserToResizeRows = false;                
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Resets every existing cell to the theme font at 9pt bold, black on white, centered, and
        /// applies the same header and sizing settings as UpdateKeyboard, without reading the
        /// database.
        /// </summary>
        public static void SetDgvDefalutOption(DataGridView _dgv)
        {
            for (int row = 0; row < _dgv.RowCount; row++)
            {
                for (int col = 0; col < _dgv.ColumnCount; col++)
                {
                    System.Drawing.Font _font = new System.Drawing.Font(ThemeInfo.FontName, 9F, System.Drawing.FontStyle.Bold);
                    _dgv[col, row].Style.Font = _font;
                    _dgv[col, row].Style.BackColor = System.Drawing.Color.White;
                    _dgv[col, row].Style.ForeColor = System.Drawing.Color.Black;
                    _dgv[col, row].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }
            _dgv.ColumnHeadersVisible = false;
            _dgv.RowHeadersVisible = false;
            _dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            _dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            _dgv.AllowUserToResizeColumns = false;
            _dgv.AllowUserToResizeRows = false;              
        }

        /// <summary>
        /// 키보드레이아웃 화면의 빈공간이 아닌 곳의 Row인덱스와 Col인덱스를 인수로 넘겨서 
        /// 실제 키보드의 Index 값을 리턴한다.
        /// </summary>
        public static int GetIndexKeyPosition(EcrInfo _ecr, int _row, int _col)
        {
            // Converts a grid position to the flat key index used by the stored lists; each
            // model's multiplier is its row count, matching col * maxRow + row elsewhere. For the
            // 12 by 4 layout, row 2 of column 5 gives 5 * 4 + 2 = 22. An unlisted model returns 0,
            // and the two halves of a merged key give different indexes.
            int indexKey = 0;
            switch (_ecr.Model)
            {
                case "ER-230EJ":
                    indexKey = _col * 5 + _row;
                    break;
                case "ER-260EJ":
                    indexKey = _col * 7 + _row;
                    break;
                case "NR-300":
                case "NR-400":
                    indexKey = _col * 5 + _row;
                    break;
                case "NR-500":
                    if (_ecr.Keyboard == "48KEY")
                    {
                        indexKey = _col * 4 + _row;
                    }
                    else
                    {
                        indexKey = _col * 6 + _row;
                    }
                    break;
            }
            return indexKey;
        }

        /// <summary>
        /// 모델에 따라 키 할당 설정값을 배열로 저장한 후에 전달받은 row, col 인덱스가 키 할당이 가능한
        /// 위치인지 여부를 리턴한다.
        /// </summary>
        public bool CheckAllowKeyAssign(int _row, int _col)
        {
            // Returns false when the position matches a blocked entry for the current shift type,
            // and true otherwise. Each entry is {row, column}, the reverse of the grid indexer
            // order. The lists depend on model and keyboard type; for one model they also depend
            // on whether Printer equals "2INCH,2ST", which blocks one extra position.
            bool flag = true;
            System.Collections.Generic.List<int[]> ProgramKeyCheckBox = null;
            System.Collections.Generic.List<int[]> ShiftPgmKeyCheckBox = null;

            switch (SelectedEcr.Model)
            {
                case "ER-230EJ":
                    // Row 3, columns 8 and 9 and row 4, columns 8 and 9 are all listed, covering
                    // both cells of each key merged in CreateKeyboard.
                    ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                    {
                        new int[]{0,0}     
                    ,new int[]{1,2},new int[]{2,2},new int[]{3,2},new int[]{4,2}
                    ,new int[]{1,3},new int[]{2,3},new int[]{3,3},new int[]{4,3}
                    ,new int[]{1,4},new int[]{2,4},new int[]{3,4},new int[]{4,4}
                    ,new int[]{0,9}    
                    ,new int[]{3,8},new int[]{3,9},new int[]{4,8},new int[]{4,9}
                    };
                    break;
                case "ER-260EJ":
                    ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                    {
                         new int[]{0,0},new int[]{3,0},new int[]{4,0},new int[]{5,0},new int[]{6,0}
                        ,new int[]{3,1},new int[]{4,1},new int[]{5,1},new int[]{6,1}
                        ,new int[]{3,2},new int[]{4,2},new int[]{5,2},new int[]{6,2}
                        ,new int[]{5,6},new int[]{6,6}
                    };
                    break;
                case "NR-300":
                case "NR-400":
                    ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                    {
                         new int[]{0,0},new int[]{1,0},new int[]{2,0},new int[]{3,0},new int[]{4,0}
                        ,new int[]{1,1},new int[]{2,1},new int[]{3,1},new int[]{4,1}
                        ,new int[]{1,2},new int[]{2,2},new int[]{3,2},new int[]{4,2}
                    };
                    // Only this case defines a separate blocked list for the shifted layout.
                    ShiftPgmKeyCheckBox = new System.Collections.Generic.List<int[]>
                    {
                         new int[]{0,0},new int[]{1,0},new int[]{2,0},new int[]{3,0},new int[]{4,0}
                        ,new int[]{0,1},new int[]{1,1},new int[]{2,1},new int[]{3,1},new int[]{4,1}
                        ,new int[]{0,2},new int[]{1,2},new int[]{2,2},new int[]{3,2},new int[]{4,2}
                        ,new int[]{0,3},new int[]{0,4}
                        ,new int[]{0,5},new int[]{1,5},new int[]{3,5},new int[]{4,5}
                        ,new int[]{0,6},new int[]{1,6},new int[]{2,6},new int[]{3,6},new int[]{4,6},new int[]{5,6}
                    };
                    break;
                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        if (SelectedEcr.Printer == "2INCH,2ST")
                        {
                            ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                            {
                                 new int[]{0,0},new int[]{0,1},new int[]{0,4},new int[]{1,4},new int[]{2,4},new int[]{3,4}
                                ,new int[]{0,5},new int[]{1,5},new int[]{2,5},new int[]{3,5}
                                ,new int[]{0,6},new int[]{1,6},new int[]{2,6},new int[]{3,6}
                                ,new int[]{3,10},new int[]{3,11}
                            };
                        }
                        else
                        {
                            ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                            {
					             new int[]{0,0},new int[]{0,4},new int[]{1,4},new int[]{2,4},new int[]{3,4}
                                ,new int[]{0,5},new int[]{1,5},new int[]{2,5},new int[]{3,5}
                                ,new int[]{0,6},new int[]{1,6},new int[]{2,6},new int[]{3,6}
                                ,new int[]{3,10},new int[]{3,11}
                            };
                        }
                    }
                    else
                    {
                        if (SelectedEcr.Printer == "2INCH,2ST")
                        {
                            ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                            {
                                 new int[]{0,10},new int[]{0,11}
                                ,new int[]{2,11},new int[]{3,11},new int[]{4,11},new int[]{5,11}
                                ,new int[]{2,12},new int[]{3,12},new int[]{4,12},new int[]{5,12}
                                ,new int[]{2,13},new int[]{3,13},new int[]{4,13},new int[]{5,13}
                                ,new int[]{5,14}    
                            };
                        }
                        else
                        {
                            ProgramKeyCheckBox = new System.Collections.Generic.List<int[]>
                            {
                                 new int[]{0,10}
                                ,new int[]{2,11},new int[]{3,11},new int[]{4,11},new int[]{5,11}
                                ,new int[]{2,12},new int[]{3,12},new int[]{4,12},new int[]{5,12}
                                ,new int[]{2,13},new int[]{3,13},new int[]{4,13},new int[]{5,13}
                                ,new int[]{5,14}    
                            };                            
                        }
                    }
                    break;
            }
            // View.ShiftType chooses which list is searched, and the search stops at the first
            // match.
            if (View.ShiftType == 0)
            {
                for (int i = 0; i < ProgramKeyCheckBox.Count; i++)
                {
                    int[] temp = ProgramKeyCheckBox[i];
                    if (_row == temp[0] && _col == temp[1])
                    {
                        flag = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ShiftPgmKeyCheckBox.Count; i++)
                {
                    int[] temp = ShiftPgmKeyCheckBox[i];
                    if (_row == temp[0] && _col == temp[1])
                    {
                        flag = false;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 키보드레이아웃 전체기능을 초기화 한다.
        /// </summary>
        public void CreateDefaultData()
        {
            // Runs the default setup on a BackgroundWorker; the wait message and the disabled main
            // form stay until createWorker_RunWorkerCompleted runs.
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread, and any exception reaches e.Error in the completion handler.
            // Function key data is uploaded first from the model's resource folder when none is
            // stored, since SetDefaultData looks up a function key name for every key. Then the
            // keyboard program file is uploaded (named by keyboard type for one model, fixed for
            // the rest), and SetDefaultData writes the default styles.
            string resFolder = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            string uploadFileName = string.Empty;

            if (!FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                FunctionKeyM.PgmUpDown(new CommC(resFolder + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);   
            }

            if (SelectedEcr.Model == "NR-500")
            {
                uploadFileName = SelectedEcr.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
            }
            else
            {
                uploadFileName = "keyboard.pgm";
            }
            KeyboardLayoutM.PgmUpDown(new CommC(resFolder + "/" + uploadFileName, 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);                         

            SetDefaultData();
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is re-enabled before the error check so a failure does not leave it locked;
            // on error the panel stays hidden and LoadForm is not called.
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            // LoadForm now finds the stored data and paints the grid.
            LoadForm();
            MainFormV.ClosePlzWait();
        }
        /// <summary>
        /// UI 상의 키보드레이아웃 값을 초기화 한다.
        /// </summary>
        public void SetDefaultData()
        {
            // Builds default layout data from the stored key assignments and writes it in one
            // call. TempBuf copies ProgramKey and ShiftPgmKey for every index, and each label
            // becomes the assigned function key's name. Every key gets the theme font at 9pt bold
            // as converter text, black and white as ARGB integer text, and MiddleCenter. It runs
            // on the create worker and does not touch the grid.
            List<String> desc = new List<String>();
            List<String> font = new List<String>();
            List<String> fontColor = new List<String>();
            List<String> backColor = new List<String>();
            List<String> textAlign = new List<String>();

            int maxCol = 0;
            int maxRow = 0;
            int indexKey = 0;
            ushort programKey = 0;
            ProgramKeyBoard keyAssignData = KeyboardLayoutM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            TempBuf = new ProgramKeyBoard();
            switch (SelectedEcr.Model)
            {
                case "ER-230EJ":
                    maxCol = 10;
                    maxRow = 5;
                    break;
                case "ER-260EJ":
                    maxCol = 7;
                    maxRow = 7;
                    break;
                case "NR-300":
                case "NR-400":
                    maxCol = 7;
                    maxRow = 5;
                    break;
                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        maxCol = 12;
                        maxRow = 4;
                    }
                    else
                    {
                        maxCol = 15;
                        maxRow = 6;
                    }
                    break;
            }

            // Indexes rise by one through this loop (column 0 rows first, then column 1), so list
            // position n holds key n.
            for (int col = 0; col < maxCol; col++)
            {
                for (int row = 0; row < maxRow; row++)
                {
                    TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                    indexKey = col * maxRow + row;
                    TempBuf.SetProgramKey(indexKey, keyAssignData.ProgramKey[indexKey]);                    
                    programKey = keyAssignData.ProgramKey[indexKey];
                    desc.Add(FunctionKeyM.GetFunctionKeyDesc(SelectedEcr.StoreId, SelectedEcr.RegId, programKey));
                    System.Drawing.Font _font = new System.Drawing.Font(ThemeInfo.FontName, 9F, System.Drawing.FontStyle.Bold);
                    string convertFont = fontConverter.ConvertToString(_font);
                    // The Font is disposed right after conversion because only its string form is
                    // kept.
                    _font.Dispose();
                    font.Add(convertFont);
                    System.Drawing.Color _fontColor = System.Drawing.Color.Black;
                    int _color = _fontColor.ToArgb();
                    string convertFontColor = _color.ToString();
                    fontColor.Add(convertFontColor);
                    System.Drawing.Color _backColor = System.Drawing.Color.White;
                    string convertBackColor = _backColor.ToArgb().ToString();
                    backColor.Add(convertBackColor);
                    string convertAlign = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter.ToString();
                    textAlign.Add(convertAlign);
                }
            }

            // A second pass copies the shift assignments into TempBuf at the same indexes.
            for (int col = 0; col < maxCol; col++)
            {
                for (int row = 0; row < maxRow; row++)
                {
                    indexKey = col * maxRow + row;
                    TempBuf.SetShiftPgmKey(indexKey, keyAssignData.ShiftPgmKey[indexKey]);
                    programKey = keyAssignData.ShiftPgmKey[indexKey];
                }
            }
            
            KeyboardLayoutM.UpdateKbdLayout(desc, font, fontColor, backColor, textAlign,
                SelectedEcr.StoreId, SelectedEcr.RegId, TempBuf);            
        }

        /// <summary>
        /// 키보드레이아웃 설정 폼의 기능 키 십자판을 복사한다.
        /// </summary>
        /// <param name="target">복사된 십자판이 저장될 변수</param>
        /// <param name="dataGridView">키보드레이아웃 폼의 키 십자판 컨트롤</param>
        public void CloneDataGridView(ref DataGridView target, DataGridView dataGridView)
        {
            // Builds a read-only copy of the grid in target: cloned columns are added first,
            // because rows need columns, then cloned rows, then non-null cell values are copied
            // explicitly. The value loop indexes the source by the target's own row and column
            // counts, so target must start empty. AllowUserToAddRows is turned off so target gets
            // no extra new-row line.
            target.ReadOnly = true;
            target.AllowUserToAddRows = false;

            //Columns 속성 복사.
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                DataGridViewColumn _column = (DataGridViewColumn)column.Clone();

                if (_column != null)
                {
                    target.Columns.Add(_column);
                }
            }

            //Rows 속성 복사.
            for (int i = 0; i < dataGridView.RowCount; i++)
            {
                DataGridViewRow _row = (DataGridViewRow)dataGridView.Rows[i].Clone();

                if (_row != null)
                {
                    target.Rows.Add(_row);
                }
            }

            //표시될 값 복사.
            for (int i = 0; i < target.RowCount; i++)
            {
                for (int j = 0; j < target.Columns.Count; j++)
                {
                    if (dataGridView.Rows[i].Cells[j].Value != null)
                    {
                        target.Rows[i].Cells[j].Value = dataGridView.Rows[i].Cells[j].Value;
                    }
                }
            }           
        }

        /// <summary>
        /// 키보드레이아웃을 DB에 쓴다.
        /// </summary>
        public void Save()
        {
            // Writes the Temp copies to the database on a BackgroundWorker through SaveFontStyle,
            // so grid edits must already have been copied into them by SaveTempFontStyle.
            // valueChanged is cleared as soon as the worker starts, not when it finishes.
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveFontStyle();
        }

        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enables the form and closes the wait message with either the error text or the
            // saved message.
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_SAVED, MessageBoxIcon.Information);
        }

        public void SaveTempFontStyle()
        {
            // Copies each grid cell back into the Temp lists at its flat index: text, font
            // converter string, fore and back colors as ARGB integer text, and alignment name.
            // Nothing is copied while the view shows the shifted layout. An empty cell is stored
            // as a single space, which UpdateKeyboard shows as is instead of falling back to the
            // function key name. LoadForm must have filled the lists first.
            int maxCol = 0;
            int maxRow = 0;
            switch (SelectedEcr.Model)
            {
                case "ER-230EJ":
                    maxCol = 10;
                    maxRow = 5;
                    break;
                case "ER-260EJ":
                    maxCol = 7;
                    maxRow = 7;
                    break;
                case "NR-300":
                case "NR-400":
                    maxCol = 7;
                    maxRow = 5;
                    break;
                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        maxCol = 12;
                        maxRow = 4;
                    }
                    else
                    {
                        maxCol = 15;
                        maxRow = 6;
                    }
                    break;
            }            

            for (int col = 0; col < maxCol; col++)
            {
                for (int row = 0; row < maxRow; row++)
                {
                    TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                    int indexKey = col * maxRow + row;

                    if (View.ShiftType == 0)
                    {
                        if (View.dgvKbdLayout[col, row].Value == null)
                        {
                            // RemoveAt followed by Insert at the same index replaces the entry
                            // while keeping the list length.
                            TempDesc.RemoveAt(indexKey);
                            TempDesc.Insert(indexKey, " ");
                        }
                        else
                        {
                            TempDesc.RemoveAt(indexKey);
                            TempDesc.Insert(indexKey, View.dgvKbdLayout[col, row].Value.ToString());
                        }
                       
                        string convertFont = fontConverter.ConvertToString(View.dgvKbdLayout[col, row].Style.Font);
                        TempFont.RemoveAt(indexKey);
                        TempFont.Insert(indexKey, convertFont);
                        System.Drawing.Color _fontColor = View.dgvKbdLayout[col, row].Style.ForeColor;
                        int _color = _fontColor.ToArgb();
                        string convertFontColor = _color.ToString();
                        TempFontColor.RemoveAt(indexKey);
                        TempFontColor.Insert(indexKey, convertFontColor);
                        System.Drawing.Color _backColor = View.dgvKbdLayout[col, row].Style.BackColor;
                        string convertBackColor = _backColor.ToArgb().ToString();
                        TempBackColor.RemoveAt(indexKey);
                        TempBackColor.Insert(indexKey, convertBackColor);
                        string convertAlign = View.dgvKbdLayout[col, row].Style.Alignment.ToString();
                        TempTextAlign.RemoveAt(indexKey);
                        TempTextAlign.Insert(indexKey, convertAlign);                            
                    }
                }
            }
        }

        public void SaveFontStyle()
        {
            // Writes TempBuf and the five Temp lists to the database in one call; the save worker
            // and the save-then-transfer path of UpDown both use it.
            KeyboardLayoutM.UpdateKbdLayout(TempDesc, TempFont, TempFontColor, TempBackColor, TempTextAlign,
                SelectedEcr.StoreId, SelectedEcr.RegId, TempBuf);
        }

        private void GetCommResult(string s)
        {
            // Appends one message and a line break, so after one successful transfer commResult is
            // exactly the success message plus \r\n, which upDownWorker_RunWorkerCompleted tests
            // for.
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }

        /// <summary>
        /// 키보드레이아웃 폼을 서버/포스와 동기화한다.
        /// </summary>
        public void UpDown()
        {
            // Only a download with unsaved edits and a Yes answer saves the Temp copies before
            // transferring. An upload or a No answer runs the transfer alone. Both workers report
            // through upDownWorker_RunWorkerCompleted.
            if ((View.CommDirection == ConstDefine.CommDirection.DOWNLOAD) && valueChanged && MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
            {
                BackgroundWorker saveDownWorker = new BackgroundWorker();
                saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                upDownWorker.RunWorkerAsync();
            }
        }

        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Saving runs before the transfer, so an exception from the save skips the transfer
            // and arrives as e.Error.
            SaveFontStyle();
            UpDownData();
        }

        private void UpDownData()
        {
            // Opens a serial or network link from the register settings and transfers the keyboard
            // program in View.CommDirection; on upload, function key data goes first in the same
            // direction when none is stored. Success raises one message and an exception raises
            // its text instead, so errors reach the user through commResult rather than through
            // e.Error.
            CommC comm = null;
            // Cleared before each run so the completion check compares only this run's messages.
            commResult = string.Empty;
            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    if (!FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                    {
                        FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                    }
                }

                KeyboardLayoutM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    CommResult(Resources.Language.DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(Resources.Language.DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception ex)
            {
                CommResult(ex.Message);
            }
            finally
            {
                try
                {
                    // Only the serial link is disposed; the empty catch also absorbs a null link
                    // left by a failed constructor, so it cannot replace the result already
                    // reported.
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success is recognized only when commResult is exactly one success message followed
            // by \r\n. Anything else, such as an exception message, closes the wait message as an
            // error without reloading the form. After success, LoadForm re-reads the stored layout
            // into the grid.
            View.mainFormV.Enabled = true;            
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if ((commResult == Resources.Language.DescList.MSG_UPLOADED + "\r\n") || (commResult == Resources.Language.DescList.MSG_DOWNLOADED + "\r\n"))
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                LoadForm();
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }            
        }
    }
}
