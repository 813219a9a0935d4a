/*
 * Editing screen for the register's options. It builds its own tool buttons, wires grid and key
 * events, and passes every action to an NluC controller created for the register selected in the
 * main form. Data loads when the form is first shown, and a change check runs when it closes. Up
 * and Down record the transfer direction in CommDirection and then call the controller's UpDown.
 * Tab or Enter moves row by row through either grid, and Ctrl shortcuts map to back, save and grid
 * focus.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData.Program;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Common;

namespace Main.Program
{
    public class NluV : BaseEditForm
    {
        /// <summary>
        /// 컨테이너 컴포넌트 되는 클래스입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Context 정의
        /// </summary>
        public MainFormV mainFormV;
        private NluC Controller;
        /// <summary>
        /// Set by btnUp_Click and btnDown_Click just before Controller.UpDown, so it holds the
        /// direction of the latest transfer request.
        /// </summary>
        public ConstDefine.CommDirection CommDirection;

        #region Components
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Up;
        private System.Windows.Forms.Button Down;
        private System.Windows.Forms.Button Save;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;
        private System.Windows.Forms.Button Home;

        #endregion

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스는 삭제해야 하면 true이고 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 이 메서드의 내용을 
        /// 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "NluV";
        }
        #endregion

        /// <summary>
        /// The main form must already have a selected register, because the controller is built
        /// from mainFormV.selectedEcr here.
        /// </summary>
        public NluV(MainFormV _mainFormV)
        {
            InitializeComponent();

            mainFormV = _mainFormV;
            Controller = new NluC(this, mainFormV.selectedEcr);
            Shown += Form_Shown;
            FormClosing += Form_Closing;

            // Buttons are placed by position. Back, Up, Down and Save get x 0 to 3 on y 0, which
            // leaves x at 4. Help, Favorite and Home then stack at x 4 with y 0, 1 and 2.
            int x = 0;
            int y = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back, btnBack_Click
                , btnBack_MouseEnter, btnBack_MouseLeave);
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Up, btnUp_Click
                , btnUp_MouseEnter, btnUp_MouseLeave);
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Down, btnDown_Click
                , btnDown_MouseEnter, btnDown_MouseLeave);
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Save, btnSave_Click
                , btnSave_MouseEnter, btnSave_MouseLeave);

            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help, btnHelp_Click
                , btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Favorite, btnFavor_Click
                , btnFavor_MouseEnter, btnFavor_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Home, btnHome_Click
                , btnHome_MouseEnter, btnHome_MouseLeave);

            dgvList.MultiSelect = false;
            dgvOption.MultiSelect = false;
            // The option grid is read-only, so values change only through a double-click, which
            // calls Controller.ChangeValue.
            dgvOption.ReadOnly = true;

            dgvOption.CellDoubleClick += dgvOption_CellDoubleClick;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // Loading waits for the Shown event, so the form is already visible when the data is
            // read; focus then goes to the list grid.
            Controller.LoadForm();

            dgvList.Select();
        }

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            // Runs Controller.CheckValueChanged before every close, whatever started it; the close
            // itself is not cancelled here.
            Controller.CheckValueChanged();
        }

        #region Event Functions
        /// <summary>
        /// Each button shows its plain image while the pointer is over it and its Col_ image
        /// otherwise.
        /// </summary>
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

        private void btnFavor_Click(object sender, EventArgs e)
        {
            // Returns early when the current view is already a favorite, so it is never stored
            // twice; otherwise it is stored and the favorites tree is refreshed.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
            {
                return;
            }
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }
        private void btnHome_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.Home); }
        private void btnBack_Click(object sender, EventArgs e) { mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit); }
        private void btnUp_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UpDown();
        }
        private void btnDown_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }
        private void btnSave_Click(object sender, EventArgs e) { Controller.Save(); }
        private void btnHelp_Click(object sender, EventArgs e) { HelpV_Show(); }
        private void HelpV_Show()
        {
            // Centers the help window on the main form; for example, a left edge of 100 and a
            // width of 800 give x = 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            HelpV helpV = new HelpV(mainFormV.CurrentView.ToString(), x, y);
            helpV.Show();
        }
        private void dgvOption_CellDoubleClick(object sender, DataGridViewCellEventArgs e) { Controller.ChangeValue(); }
        #endregion      

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab and Enter move the focused grid's selection one step, using
            // AppLib_UI.dgvSkipCellNum to pick the next row, and wrap from the last row to the
            // first. Returning true stops the grid from also handling the key.
            if (dgvList.Focused == true)
            {
                if ((keyData == Keys.Tab || keyData == Keys.Return) && dgvList.CurrentCell.RowIndex < dgvList.Rows.Count)
                {
                    if (dgvList.CurrentCell.RowIndex == dgvList.Rows.Count - 1)
                    {
                        dgvList.CurrentCell = dgvList[0, 0];
                    }
                    else
                    {
                        dgvList.CurrentCell = dgvList.Rows[AppLib_UI.dgvSkipCellNum(dgvList.SelectedRows[0].Index, dgvList)].Cells[0];
                    }
                    return true;
                }
            }
            else
            {
                if (keyData == Keys.Tab || keyData == Keys.Return)
                {
                    if (dgvOption.CurrentCell.RowIndex < dgvOption.Rows.Count)
                    {
                        if (dgvOption.CurrentCell.RowIndex == dgvOption.Rows.Count - 1)
                        {
                            // The option grid keeps column 1 as the current column, while the list
                            // grid uses column 0.
                            dgvOption.CurrentCell = dgvOption[1, 0];
                        }
                        else
                        {
                            dgvOption.CurrentCell = dgvOption.Rows[AppLib_UI.dgvSkipCellNum(dgvOption.SelectedRows[0].Index, dgvOption)].Cells[1];
                        }
                        return true;
                    }
                }
            }

            // F1 opens help but does not consume the key, so the key still goes on to the switch
            // and the base handler.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }
            // Only the Control bit is removed, so Ctrl+S matches case Keys.S but Ctrl+Shift+S does
            // not. Each case then requires Control and otherwise breaks out to the base handler.
            Keys key = (keyData & ~Keys.Control);
            switch (key)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != Keys.Control) break;
                    // Ctrl+Backspace does the same as the Back button.
                    mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                    return true;
                case Keys.S:
                    if ((keyData & Keys.Control) != Keys.Control) break;
                    Controller.Save();
                    return true;
                case Keys.Right:
                    if ((keyData & Keys.Control) != Keys.Control) break;
                    // Ctrl+Right and Ctrl+Left move focus between the two grids.
                    dgvOption.Focus();
                    return true;
                case Keys.Left:
                    if ((keyData & Keys.Control) != Keys.Control) break;
                    dgvList.Focus();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

    }
}
