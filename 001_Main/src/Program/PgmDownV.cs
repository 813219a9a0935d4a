/*
 * Shows a form for sending programs down to the device held in the main form's selectedEcr, using
 * two checkbox grids: dgvList for programs and dgvOption for registers. A PgmDownC controller
 * fills both grids, owns their header checkbox cells and runs the download. Text it reports
 * through its CommResult event is added to commResult under a lock. The Shown event loads the
 * lists. Clicking a row toggles its check, and the header check is kept in step with the rows.
 * Keyboard handling moves Tab/Enter through the rows and adds F1 help and Ctrl+Backspace to go
 * home.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Data;
using System.ComponentModel;
using Main.MainForm;
using Common.Define;
using Main.BaseForm;
using Main.AppLibrary;
using Main.Properties;

namespace Main.Program
{
    public partial class PgmDownV : BaseEditForm
    {
        /// <summary>
        /// The main form is used for navigation, for favorites, and for the screen position of the
        /// help window.
        /// </summary>
        public MainFormV mainFormV;
        /// <summary>
        /// The controller loads the grids and holds pgmHeader and regHeader, which the mouse-up
        /// handlers check and uncheck.
        /// </summary>
        PgmDownC Controller;
        bool clicked;
        CheckBoxState state;
        public ConstDefine.CommType CommType;

        private Button Back;
        private Button Down;
        private Button Help;
        private Button Favorite;

        /// <summary>
        /// Makes each append to commResult happen one at a time in GetCommResult.
        /// </summary>
        private object lockThis = new object();

        public PgmDownV(MainFormV _mainFormV)
        {
            this.InitializeComponent();

            mainFormV = _mainFormV;
            // The controller is created after InitializeComponent, so the grids and panels already
            // exist when it receives this view.
            Controller = new PgmDownC(this, mainFormV.selectedEcr);

            Controller.CommResult += new GetCommResult(GetCommResult);

            ThemeInfo.SetThemeAllControls(this.pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
			ThemeInfo.SetThemeDataGridView(dgvOption);

            ThemeInfo.SetDataGridViewStyle(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvOption);

            int x = 0, y = 0;

            // The post-increments place the buttons on a grid: Back at (0,0) and Down at (1,0),
            // which leaves x at 2. Help and Favorite then step y, landing at (2,0) and (2,1).
            Back = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back, btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
            Down = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Down, btnDown_Click, btnDown_MouseEnter, btnDown_MouseLeave);

            Help = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);

            // ReadOnly is false so the checkbox values in column 0 can be set. Toggling is done by
            // dgvList_CellMouseUp, not by direct cell editing.
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.ReadOnly = false;
            dgvList.CellMouseUp += new DataGridViewCellMouseEventHandler(dgvList_CellMouseUp);

            // Set up the same way as dgvList, except ReadOnly is not changed here and row header
            // width resizing is turned off.
            dgvOption.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvOption.AllowUserToAddRows = false;
            dgvOption.AllowUserToDeleteRows = false;
            dgvOption.RowHeadersVisible = false;
            dgvOption.AllowUserToResizeColumns = false;
            dgvOption.AllowUserToResizeRows = false;
            dgvOption.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvOption.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvOption.CellMouseUp += new DataGridViewCellMouseEventHandler(dgvOption_CellMouseUp);

        }
        /// <summary>
        /// Collects every message from the controller, each one ending in CRLF. It is never cleared
        /// here.
        /// </summary>
        public string commResult
        {
            get; set;
        }

        /// <summary>
        /// Set to 1 once the form is shown. One flag serves both grids, so the first mouse-up in
        /// either grid is ignored and clears the flag.
        /// </summary>
        int load;
        private void PgmUpDownV_Shown(object sender, EventArgs e)
        {
            // Loads the program list first, then the register list, then applies the default
            // register, and finally focuses dgvList.
            Controller.UpdateDownProgramList();
            Controller.UpdateRegisterList();
            Controller.SetDefaultRegister();
            dgvList.Select();
            load = 1;
        }

        /// <summary>
        /// The hover handlers swap images: entering shows the plain resource, and leaving restores
        /// the Col_ variant.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.Col_back;
        }

        private void btnDown_MouseEnter(object sender, EventArgs e)
        {
            Down.Image = Properties.Resources.down;
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            Down.Image = Properties.Resources.Col_down;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.Col_favorite;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // Starts the transfer in the DOWNLOAD direction. Progress text comes back through
            // GetCommResult.
            Controller.CommPgmUpDown(ConstDefine.CommDirection.DOWNLOAD);
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Back goes to the Home child form, the same target as Ctrl+Backspace.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnFavor_Click(object sender, EventArgs e)
        {
            // Adds a favorite only if the current view is not already one, and then refreshes the
            // favorites tree.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView) == true)
            {
                return;
            }
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        private void dgvList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (load == 1)
            {
                load = 0;
                return;
            }
            // A RowIndex of -1 means the header was clicked, and that is not handled here.
            // Otherwise the row's column 0 value is inverted.
            if (e.RowIndex >= 0)
            {
                dgvList[0, e.RowIndex].Value = !Convert.ToBoolean(dgvList[0, e.RowIndex].Value);

                //헤더셀 체크박스 인식
                int k = 0;
                // The header is checked only when every row is checked. For example, values
                // true,false,true stop at row 1 with k=1, which leaves the header unchecked.
                for (int i = 0; i < dgvList.RowCount; i++)
                {
                    if (!(Convert.ToBoolean(dgvList[0, i].Value)))
                    {
                        Controller.pgmHeader.Checked = false;

                        k = 1;
                        break;
                    }
                }
                if (k == 0)
                {
                    Controller.pgmHeader.Checked = true;
                }

                // The header cell is assigned again and the grid is repainted so the header
                // checkbox shows its new state.
                dgvList.Columns[0].HeaderCell = Controller.pgmHeader;
                dgvList.Refresh();
            }
        }

        /// <summary>
        /// Works like dgvList_CellMouseUp but on dgvOption, keeping regHeader in step with its
        /// rows.
        /// </summary>
        private void dgvOption_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (load == 1)
            {
                load = 0;
                return;
            }
            if (e.RowIndex >= 0)
            {
                dgvOption[0, e.RowIndex].Value = !Convert.ToBoolean(dgvOption[0, e.RowIndex].Value);

                //헤더셀 체크박스 인식
                int k = 0;
                for (int i = 0; i < dgvOption.RowCount; i++)
                {
                    if (!(Convert.ToBoolean(dgvOption[0, i].Value)))
                    {
                        Controller.regHeader.Checked = false;

                        k = 1;
                        break;
                    }
                }
                if (k == 0)
                {
                    Controller.regHeader.Checked = true;
                }

                dgvOption.Columns[0].HeaderCell = Controller.regHeader;
                dgvOption.Refresh();
            }
        }

        #region Comm Event

        private void GetCommResult(string strComm)
        {
            lock (lockThis)
            {
                // Adds each reported line to commResult while holding lockThis.
                commResult += strComm + "\r\n";
            }
        }

        #endregion

        private void HelpV_Show()
        {
            // Centers the help window on the main form. For example, left 100 and width 800 give x
            // = 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            HelpV Help = new HelpV(mainFormV.CurrentView.ToString(), x, y);
            Help.Show();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (dgvList.Focused)
            {
                // In dgvList, Tab or Enter moves to column 0 of the row given by dgvSkipCellNum,
                // or wraps from the last row back to row 0. Returning true consumes the key.
                if ((keyData == Keys.Tab || keyData == Keys.Return) && dgvList.CurrentCell != null && dgvList.CurrentCell.RowIndex < dgvList.Rows.Count)
                {
                    if (dgvList.CurrentCell.RowIndex == dgvList.Rows.Count - 1)
                    {
                        dgvList.CurrentCell = dgvList[0, 0];
                    }
                    else
                    {
                        dgvList.CurrentCell = (dgvList.Rows[AppLib_UI.dgvSkipCellNum(dgvList.CurrentCell.RowIndex, dgvList)]).Cells[0];
                    }

                    return true;
                }
            }
            else if (dgvOption.ContainsFocus)
            {
                // ContainsFocus is true even when focus is in a cell's editing control. Navigation
                // here uses column 1 and the index of the first selected row, not the current
                // cell.
                if (keyData == Keys.Tab || keyData == Keys.Return)
                {
                    if (dgvOption.CurrentCell != null && dgvOption.CurrentCell.RowIndex < dgvOption.Rows.Count)
                    {
                        if (dgvOption.CurrentCell.RowIndex == dgvOption.Rows.Count - 1)
                        {
                            dgvOption.CurrentCell = dgvOption[1, 0];
                        }
                        else
                        {
                            dgvOption.CurrentCell = (dgvOption.Rows[AppLib_UI.dgvSkipCellNum(dgvOption.SelectedRows[0].Index, dgvOption)]).Cells[1];
                        }

                        return true;
                    }
                }
            }

            // F1 opens help but does not return, so the key still goes on to the base handler.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // The Control bit is removed so that Ctrl+Backspace matches Keys.Back. The full
            // keyData is then checked for Control, so a plain Backspace passes through to the base
            // handler.
            Keys k = keyData & ~Keys.Control;
            switch (k)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
