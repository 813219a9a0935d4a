/*
 * Editing screen for the register's mix & match tables. The list shows number and description;
 * the option grid edits the selected table, or the current option of every selected table. The
 * amount is kept as a whole number and shown with the register's decimal places. Up and Down record
 * the transfer direction in CommDirection and call the controller.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// Mix & Match Form 클래스
    /// </summary>
    public class MixAndMatchV : BaseForm.BaseEditForm
    {
        /// <summary>메인 폼</summary>
        public MainFormV mainFormV;
        /// <summary>
        /// Created in the constructor with the selected register; it holds the table data, the edit
        /// buffer and DecimalPlace.
        /// </summary>
        private MixAndMatchC Controller;
        /// <summary>
        /// Cell value captured in dgvOption_CellBeginEdit; dgvOption_CellEndEdit restores it when
        /// the input is rejected, and compares against it to skip unchanged edits.
        /// </summary>
        private object OldData;
        /// <summary>송수신 방향</summary>
        public ConstDefine.CommDirection CommDirection;

        #region 버튼 정의
        private Button Back;
        private Button Up;
        private Button Down;
        private Button Save;
        private Button Help;
        private Button Favorite;
        private Button Home;
        #endregion 버튼 정의

        /// <summary>
        /// Created in InitializeComponent, so Dispose has a container to release.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_mainFormV">메인 폼</param>
        public MixAndMatchV(MainFormV _mainFormV)
        {
            InitializeComponent();

            mainFormV = _mainFormV;
            // mainFormV is assigned first because its selectedEcr is passed to the controller.
            Controller = new MixAndMatchC(this, mainFormV.selectedEcr);

            this.Shown += new EventHandler(Form_Shown);
            this.FormClosing += new FormClosingEventHandler(Form_Closing);

            // Back, Up, Down and Save take columns 0 to 3 of row 0. Help takes column 4 of row 0,
            // and Favorite and Home take column 4 of rows 1 and 2.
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
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Home, btnHome_Click, btnHome_MouseEnter, btnHome_MouseLeave);

            // Grid events are attached after the grids exist, so they fire only during later
            // loading and editing.
            dgvList.SelectionChanged += new EventHandler(dgvList_SelectionChanged);
            dgvOption.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvOption_CellFormatting);
            dgvOption.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvOption_CellBeginEdit);
            dgvOption.CellEndEdit += new DataGridViewCellEventHandler(dgvOption_CellEndEdit);
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // dgvOption_CellFormatting and dgvOption_CellEndEdit both read DecimalPlace, so it is
            // set before LoadForm puts values into the grids.
            Controller.DecimalPlace = Controller.GetDecimalPlace();
            Controller.LoadForm();
            dgvList.Select();
        }

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whatever triggers it, so the controller can react to edits that
            // were not saved.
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
        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }
        private void btnFavor_MouseEnter(object sender, EventArgs e) { Favorite.Image = Properties.Resources.favorite; }
        private void btnFavor_MouseLeave(object sender, EventArgs e) { Favorite.Image = Properties.Resources.Col_favorite; }
        private void btnHome_MouseEnter(object sender, EventArgs e) { Home.Image = Properties.Resources.home; }
        private void btnHome_MouseLeave(object sender, EventArgs e) { Home.Image = Properties.Resources.Col_home; }

        /// <summary>
        /// EndEdit commits a cell still being edited, which runs dgvOption_CellEndEdit and updates
        /// the buffer before Save reads it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            dgvOption.EndEdit();
            Controller.Save();
        }

        /// <summary>
        /// Unlike Down, Up does not commit a pending cell edit before calling the controller.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UpDown();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // The pending edit is committed first so the value just typed is in the buffer that is
            // sent.
            dgvOption.EndEdit();
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }

        private void btnFavor_Click(object sender, EventArgs e)
        {
            // An entry already in the favorites is not inserted a second time.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        private void btnHome_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.Home); }
        private void btnBack_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit); }
        private void btnHelp_Click(object sender, EventArgs e) { HelpV_Show(); }

        private void HelpV_Show()
        {
            // Centre of the main window; for example, top 50 and height 600 give a Y of 350.
            int X = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int Y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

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
                // With several tables selected, the options shown are those of the first selected
                // row.
                Controller.UpdateControls(dgvList.SelectedRows[0].Index);
            }
        }

        /// <summary>
        /// Only the value column of the amount row is reformatted, and only the displayed text
        /// changes. A value of 150 with two decimal places goes to ConvDecimalTtl as "150", while
        /// the cell keeps 150; text that is not a whole number is shown as it is.
        /// </summary>
        private void dgvOption_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            long amount;
            if (e.ColumnIndex == 1 && e.RowIndex == (int)MixAndMatchC.MnmOptIdx.AMOUNT &&
                e.Value != null && long.TryParse(e.Value.ToString(), out amount))
            {
                e.Value = AppLib_UI.ConvDecimalTtl(amount.ToString(), Controller.DecimalPlace);
                e.FormattingApplied = true;
            }
        }

        private void dgvOption_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Saved before the description check, so OldData is set even when the edit is then
            // cancelled.
            OldData = dgvOption[e.ColumnIndex, e.RowIndex].Value;

            // The description belongs to one table, so it is not edited for several at once.
            if (dgvList.SelectedRows.Count != 1 && e.ColumnIndex == 1 && e.RowIndex == (int)MixAndMatchC.MnmOptIdx.DESCRIPTION)
            {
                e.Cancel = true;
            }
        }

        private void dgvOption_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgvOption[e.ColumnIndex, e.RowIndex];

            // An empty or blank entry is not accepted; the previous value is put back, and the
            // buffer is left unchanged.
            if (cell.Value == null || cell.Value == DBNull.Value || string.IsNullOrWhiteSpace(cell.Value.ToString()))
            {
                cell.Value = OldData;
                return;
            }

            long quantity;
            // The quantity must parse as a whole number, so "2.5" or "abc" restores the old value.
            if (e.RowIndex == (int)MixAndMatchC.MnmOptIdx.QUANTITY && !long.TryParse(cell.Value.ToString(), out quantity))
            {
                cell.Value = OldData;
                return;
            }

            if (e.RowIndex == (int)MixAndMatchC.MnmOptIdx.AMOUNT)
            {
                // A typed amount such as "1.5" is kept as 150 with two decimal places.
                decimal amount;
                // InvariantCulture makes "." the decimal point on every system, and
                // NumberStyles.Number also accepts a thousands separator: "1,000.5" with two
                // places is stored as 100050.
                if (decimal.TryParse(cell.Value.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
                {
                    // Each pass moves the decimal point one place; with zero places the typed
                    // value is only rounded, and Math.Round rounds halves to even, so "2.5"
                    // becomes 2.
                    for (int i = 0; i < Controller.DecimalPlace; i++)
                        amount *= 10;
                    cell.Value = Math.Round(amount).ToString("0", CultureInfo.InvariantCulture);
                }
                else
                {
                    // Unparsable amount text restores the old value, but processing continues to
                    // the comparison below.
                    cell.Value = OldData;
                }
            }

            // Values are compared as strings, so an amount typed as "1.50" that converts back to
            // the stored "150" triggers no buffer update.
            if (Convert.ToString(OldData) == Convert.ToString(cell.Value))
                return;

            // Only a changed, accepted value reaches the controller's buffer.
            Controller.SaveTempBuf();
        }
        #endregion dgv 동작

        #region KeyData 동작
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab || keyData == Keys.Return)
            {
                // The focused grid decides which grid moves: the list uses column 0, and the
                // option grid its value column 1.
                if (dgvList.Focused)
                {
                    if (dgvList.CurrentCell != null)
                    {
                        // From the last row the cursor wraps to row 0; otherwise dgvSkipCellNum
                        // picks the target row from the current one.
                        if (dgvList.CurrentCell.RowIndex == dgvList.Rows.Count - 1)
                            dgvList.CurrentCell = dgvList[0, 0];
                        else
                            dgvList.CurrentCell = dgvList.Rows[AppLib_UI.dgvSkipCellNum(dgvList.CurrentCell.RowIndex, dgvList)].Cells[0];
                        return true;
                    }
                }
                else if (dgvOption.CurrentCell != null)
                {
                    // Setting CurrentCell can throw InvalidOperationException; the exception is
                    // swallowed and the cell stays where it was.
                    try
                    {
                        if (dgvOption.CurrentCell.RowIndex == dgvOption.Rows.Count - 1)
                            dgvOption.CurrentCell = dgvOption[1, 0];
                        else
                            dgvOption.CurrentCell = dgvOption.Rows[AppLib_UI.dgvSkipCellNum(dgvOption.CurrentCell.RowIndex, dgvOption)].Cells[1];
                    }
                    catch (InvalidOperationException)
                    { }
                    // The key counts as handled even if the move failed, so the grid never applies
                    // its own Tab or Enter.
                    return true;
                }
            }

            // Help opens, but the key is not consumed; it continues to the switch and then to
            // base.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Each shortcut here needs Control; without it the case breaks out and the key goes to
            // base.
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
                        // Ctrl+S commits the open cell first, the same way btnSave_Click does.
                        dgvOption.EndEdit();
                        Controller.Save();
                        return true;
                    }
                    break;
                case Keys.Right:
                    if ((keyData & Keys.Control) != 0)
                    {
                        // Ctrl+Right and Ctrl+Left switch focus between the two grids.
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

            // Every key not handled above, including plain Back, S and the arrows, keeps its
            // normal behaviour.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion KeyData 동작

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the container, scaling mode and title are set; the grids and split panels come from
        /// the base form.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "MixAndMatchV";
        }
    }
}
