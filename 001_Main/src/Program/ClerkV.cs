/*
 * Editing screen for the register's clerks. The list shows number and description; the option grid
 * edits the selected clerk, or the current option of every selected clerk. A clerk code (password)
 * that another clerk already has is refused. Excel and Copy open their screens in place of this
 * one. Up and Down record the transfer direction in CommDirection and call the controller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>
    /// Clerk Form 클래스
    /// </summary>
    public class ClerkV : BaseForm.BaseEditForm
    {
        /// <summary>메인 폼</summary>
        public MainFormV mainFormV;
        /// <summary>
        /// This is built in the constructor from this view and mainFormV.selectedEcr, and every
        /// load, save, transfer and code check goes through it.
        /// </summary>
        private ClerkC Controller;
        /// <summary>
        /// This holds the option cell's value from when an edit began, set in CellBeginEdit.
        /// CellEndEdit puts it back whenever it refuses the new value.
        /// </summary>
        private object OldData;
        /// <summary>송수신 방향</summary>
        public ConstDefine.CommDirection CommDirection;

        #region 버튼 정의
        /// <summary>
        /// The buttons are kept as fields so that the hover handlers can swap their images.
        /// </summary>
        private Button Back;
        private Button Up;
        private Button Down;
        private Button Save;
        private Button Excel;
        private Button Copy;
        private Button Help;
        private Button Favorite;
        private Button Home;
        #endregion 버튼 정의

        /// <summary>
        /// This is created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_mainFormV">메인 폼</param>
        public ClerkV(MainFormV _mainFormV)
        {
            // Base constructors run before this body, so splitContainer1, dgvList and dgvOption
            // already exist when buttons and handlers are attached below.
            InitializeComponent();

            mainFormV = _mainFormV;
            // mainFormV must be assigned before this line, because selectedEcr is read from it
            // here.
            Controller = new ClerkC(this, mainFormV.selectedEcr);

            // Loading waits until Shown so the grids are on screen when they are filled. Closing
            // calls Controller.CheckValueChanged for any edits still held.
            this.Shown += new EventHandler(Form_Shown);
            this.FormClosing += new FormClosingEventHandler(Form_Closing);

            // The counters place the buttons as (column, row): Back (0,0), Up (1,0), Down (2,0),
            // Save (3,0), Excel (4,0) and Copy (5,0). Help, Favorite and Home then share column 6
            // at rows 0, 1 and 2.
            int buttonColSeg = 0;
            int buttonRowSeg = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Back, btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Up, btnUp_Click, btnUp_MouseEnter, btnUp_MouseLeave);
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Down, btnDown_Click, btnDown_MouseEnter, btnDown_MouseLeave);
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Save, btnSave_Click, btnSave_MouseEnter, btnSave_MouseLeave);
            Excel = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Excel, btnExcel_Click, btnExcel_MouseEnter, btnExcel_MouseLeave);
            // Copy gets the same handler for entering and leaving, so its image does not change.
            Copy = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Copy, btnCopy_Click, btnCopy_MouseMove, btnCopy_MouseMove);
            // From here the column stays at 6 and only the row is post-incremented.
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Home, btnHome_Click, btnHome_MouseEnter, btnHome_MouseLeave);

            dgvList.SelectionChanged += new EventHandler(dgvList_SelectionChanged);
            dgvOption.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvOption_CellBeginEdit);
            dgvOption.CellEndEdit += new DataGridViewCellEventHandler(dgvOption_CellEndEdit);
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // The list is filled before it is given focus, so keyboard navigation starts on the
            // loaded rows.
            Controller.LoadForm();
            dgvList.Select();
        }

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        #region 버튼 동작
        private void btnBack_MouseEnter(object sender, EventArgs e) { Back.Image = Properties.Resources.back; }
        private void btnBack_MouseLeave(object sender, EventArgs e) { Back.Image = Properties.Resources.Col_back; }
        private void btnUp_MouseEnter(object sender, EventArgs e) { Up.Image = Properties.Resources.up; }
        private void btnUp_MouseLeave(object sender, EventArgs e) { Up.Image = Properties.Resources.Col_up; }
        private void btnDown_MouseEnter(object sender, EventArgs e) { Down.Image = Properties.Resources.down; }
        private void btnDown_MouseLeave(object sender, EventArgs e) { Down.Image = Properties.Resources.Col_down; }
        private void btnSave_MouseEnter(object sender, EventArgs e) { Save.Image = Properties.Resources.save; }
        private void btnSave_MouseLeave(object sender, EventArgs e) { Save.Image = Properties.Resources.Col_save; }
        private void btnExcel_MouseEnter(object sender, EventArgs e) { Excel.Image = Properties.Resources.excel; }
        private void btnExcel_MouseLeave(object sender, EventArgs e) { Excel.Image = Properties.Resources.Col_excel; }
        // Copy has only its Col_ image, so it keeps it while the pointer is over it.
        private void btnCopy_MouseMove(object sender, EventArgs e) { Copy.Image = Properties.Resources.Col_copy; }
        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }
        private void btnFavor_MouseEnter(object sender, EventArgs e) { Favorite.Image = Properties.Resources.favorite; }
        private void btnFavor_MouseLeave(object sender, EventArgs e) { Favorite.Image = Properties.Resources.Col_favorite; }
        private void btnHome_MouseEnter(object sender, EventArgs e) { Home.Image = Properties.Resources.home; }
        private void btnHome_MouseLeave(object sender, EventArgs e) { Home.Image = Properties.Resources.Col_home; }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell still being typed in, which runs the CellEndEdit checks and
            // SaveTempBuf. The pending value is then part of what Save writes.
            dgvOption.EndEdit();
            Controller.Save();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            // CommDirection stays UPLOAD until Up or Down is pressed again.
            Controller.UpDown();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // As with Save, a cell still in edit is committed first so the value being typed goes
            // out with the download.
            dgvOption.EndEdit();
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // The sub-view gets this view as well as the main form, and this view is only hidden
            // while the sub-view is shown.
            Form excelV = new ExcelV(mainFormV, this);
            ShowSubForm(excelV);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Form copyV = new CopyV(mainFormV, this);
            ShowSubForm(copyV);
        }

        /// <summary>
        /// The form is hidden, not closed, so its Controller and grid contents remain. TopLevel
        /// must be false before the form is added to Controls, because WinForms refuses a top-level
        /// form as a child control.
        /// </summary>
        private void ShowSubForm(Form _form)
        {
            this.Hide();
            _form.TopLevel = false;
            _form.AutoScroll = true;
            mainFormV.spSub.Panel2.Controls.Add(_form);
            _form.Dock = DockStyle.Fill;
            _form.Show();
        }

        private void btnFavor_Click(object sender, EventArgs e)
        {
            // A view already in the favourites is not inserted again, and the tree is refreshed
            // only after an insert.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        private void btnHome_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.Home); }
        /// <summary>
        /// Back leads to the program-edit menu (FormList.ProgramEdit), not to whichever view came
        /// before.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit); }
        private void btnHelp_Click(object sender, EventArgs e) { HelpV_Show(); }

        private void HelpV_Show()
        {
            // The help box is centred on the main window using MainFormV's static position and
            // size. For example, CurrentLocationX 100 and CurrentWidth 800 give X = 500.
            int X = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int Y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            // CurrentView.ToString gives the FormList member name, which HelpV turns back into a
            // title.
            HelpV form = new HelpV(mainFormV.CurrentView.ToString(), X, Y);
            form.Show();
        }
        #endregion 버튼 동작

        #region dgv 동작
        private void dgvList_SelectionChanged(object sender, EventArgs e)
        {
            // LoadForm fills the list before it builds the option rows, then shows the first record.
            if (dgvList.SelectedRows.Count > 0 && dgvOption.RowCount > 0)
            {
                // Only the first entry of SelectedRows is passed, even when several rows are
                // selected.
                Controller.UpdateControls(dgvList.SelectedRows[0].Index);
            }
        }

        private void dgvOption_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The value is captured before any change, so CellEndEdit can compare against it or
            // restore it.
            OldData = dgvOption[e.ColumnIndex, e.RowIndex].Value;

            // Description and code belong to one clerk, so they are not edited for several at once.
            if (dgvList.SelectedRows.Count != 1 && e.ColumnIndex == 1 &&
                (e.RowIndex == (int)ClerkC.ClkOptIdx.DESCRIPTION || e.RowIndex == (int)ClerkC.ClkOptIdx.CODE))
            {
                // Column 1 holds the values, and column 0 is not guarded here.
                e.Cancel = true;
            }
        }

        private void dgvOption_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The checks run in order: unchanged, empty, non-numeric code, duplicate code. Only a
            // value that passes all of them reaches SaveTempBuf.
            DataGridViewCell cell = dgvOption[e.ColumnIndex, e.RowIndex];

            // The values are compared as text, so null and DBNull both read as "" and going
            // between them counts as no change. "012" and "12" differ and go on to the checks.
            if (Convert.ToString(OldData) == Convert.ToString(cell.Value))
                return;

            // An empty or whitespace-only value is never kept; the previous value comes back
            // silently.
            if (cell.Value == null || cell.Value == DBNull.Value || string.IsNullOrWhiteSpace(cell.Value.ToString()))
            {
                cell.Value = OldData;
                return;
            }

            ulong code;
            // A code must parse as ulong, so "-5", "12a" and anything above 18446744073709551615
            // are reverted. The parsed number itself is not used.
            if (e.RowIndex == (int)ClerkC.ClkOptIdx.CODE && !ulong.TryParse(cell.Value.ToString(), out code))
            {
                cell.Value = OldData;
                return;
            }

            // CheckCodeExist runs while the new value is already in the cell. A clash shows a
            // warning before the old value is restored.
            if (e.RowIndex == (int)ClerkC.ClkOptIdx.CODE && Controller.CheckCodeExist())
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SAME_NAME_EXIST);
                cell.Value = OldData;
                return;
            }

            Controller.SaveTempBuf();
        }
        #endregion dgv 동작

        #region KeyData 동작
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only plain Tab or Return match, so Shift+Tab goes to the default handling.
            if (keyData == Keys.Tab || keyData == Keys.Return)
            {
                if (dgvList.Focused)
                {
                    if (dgvList.CurrentCell != null)
                    {
                        // On the last row the cursor wraps to the first. Otherwise it moves to the
                        // row index that AppLib_UI.dgvSkipCellNum returns, in column 0 of the
                        // list.
                        if (dgvList.CurrentCell.RowIndex == dgvList.Rows.Count - 1)
                            dgvList.CurrentCell = dgvList[0, 0];
                        else
                            dgvList.CurrentCell = dgvList.Rows[AppLib_UI.dgvSkipCellNum(dgvList.CurrentCell.RowIndex, dgvList)].Cells[0];
                        // Returning true consumes the key, so the grid does not also make its own
                        // move.
                        return true;
                    }
                }
                else if (dgvOption.CurrentCell != null)
                {
                    // Setting CurrentCell throws InvalidOperationException when the current cell's
                    // edit cannot be committed or the call is reentrant. The cursor then stays
                    // put, but the key is still consumed.
                    try
                    {
                        if (dgvOption.CurrentCell.RowIndex == dgvOption.Rows.Count - 1)
                            dgvOption.CurrentCell = dgvOption[1, 0];
                        else
                            dgvOption.CurrentCell = dgvOption.Rows[AppLib_UI.dgvSkipCellNum(dgvOption.CurrentCell.RowIndex, dgvOption)].Cells[1];
                    }
                    catch (InvalidOperationException)
                    { }
                    return true;
                }
            }

            // F1 opens help but does not return, so the key continues through the checks below and
            // on to the base class.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Masking off Control lets each Ctrl combination match its case, and the bit is then
            // checked inside. A plain Backspace or arrow breaks out to normal editing, and
            // Ctrl+Shift+S matches no case because Shift stays in the value.
            switch (keyData & ~Keys.Control)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                        return true;
                    }
                    break;
                case Keys.S:
                    if ((keyData & Keys.Control) != 0)
                    {
                        // Ctrl+S follows the same commit-then-save order as the Save button.
                        dgvOption.EndEdit();
                        Controller.Save();
                        return true;
                    }
                    break;
                case Keys.Right:
                    if ((keyData & Keys.Control) != 0)
                    {
                        dgvOption.Focus();
                        return true;
                    }
                    break;
                case Keys.Left:
                    if ((keyData & Keys.Control) != 0)
                    {
                        dgvList.Focus();
                        return true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion KeyData 동작

        /// <summary>
        /// This releases components before the base form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This only creates the container and sets the text; the controls come from the base forms
        /// and the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "ClerkV";
        }
    }
}
