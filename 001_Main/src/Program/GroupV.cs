using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Main.AppLibrary;
using Main.Resources.Language;
using Common.Define;
using Main.MainForm;
using Main.Properties;

/****************************************************************
 1. 함 수 명    : GroupV
 2. 설       명   : Group Form
       
 3. 주요기능   : 
       (1) 그룹 관리
 
 ****************************************************************/
namespace Main.Program
{
    /// <summary>
    /// Group Form 클래스
    /// </summary>
    public class GroupV : BaseForm.BaseEditForm
    {
        /// <summary>메인 폼</summary>
        public MainFormV mainFormV;
        private GroupC Controller;
        private object OldData;
        /// <summary>송수신 방향</summary>
        public ConstDefine.CommDirection CommDirection;
        #region 버튼 정의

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

        private IContainer components;
        
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_mainFormV">메인 폼</param>
        public GroupV(MainFormV _mainFormV)
        {
            InitializeComponent();

            #region 변수 초기화
            mainFormV = _mainFormV;
            #endregion 변수 초기화

            #region 클래스 초기화
            Controller = new GroupC(this, mainFormV.selectedEcr);
            #endregion 클래스 초기화            

            #region Event handler
            this.Controller.UpdateDgvOption();
            this.Shown += new EventHandler(Form_Shown);
            this.FormClosing += new FormClosingEventHandler(Form_Closing);
            #endregion Event handler

            #region 버튼 초기화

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
            Copy = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg++, buttonRowSeg,
                ConstDefine.BtnList.Copy, btnCopy_Click, btnCopy_MouseMove, btnCopy_MouseMove);
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonColSeg, buttonRowSeg++,
                ConstDefine.BtnList.Home, btnHome_Click, btnHome_MouseEnter, btnHome_MouseLeave);
            #endregion 버튼 초기화

            #region dgv event
            dgvList.SelectionChanged += new EventHandler(dgvList_SelectionChanged);
            dgvOption.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvOption_CellBeginEdit);
            dgvOption.CellEndEdit += new DataGridViewCellEventHandler(dgvOption_CellEndEdit);
            #endregion dgv event
        }
        /// <summary>
        /// 폼 show event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Form_Shown(object sender, EventArgs e)
        {
            this.Controller.LoadForm();
            dgvList.Select();
        }
        /// <summary>
        /// form closing event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        #region 버튼 동작

        /// <summary>
        /// 뒤로가기 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.back;
        }
        /// <summary>
        /// 뒤로가기 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.Col_back;
        }
        /// <summary>
        /// UP 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnUp_MouseEnter(object sender, EventArgs e)
        {
            Up.Image = Properties.Resources.up;
        }
        /// <summary>
        /// UP 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            Up.Image = Properties.Resources.Col_up;
        }
        /// <summary>
        /// DOWN 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnDown_MouseEnter(object sender, EventArgs e)
        {
            Down.Image = Properties.Resources.down;
        }
        /// <summary>
        /// DOWN 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            Down.Image = Properties.Resources.Col_down;
        }
        /// <summary>
        /// SAVE 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.save;
        }
        /// <summary>
        /// SAVE 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.Col_save;
        }
        /// <summary>
        /// 엑셀 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnExcel_MouseEnter(object sender, EventArgs e)
        {
            Excel.Image = Properties.Resources.excel;
        }
        /// <summary>
        /// 엑셀 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            Excel.Image = Properties.Resources.Col_excel;
        }
        /// <summary>
        /// 복사 버튼 mouse enter/leave (Copy has only its Col_ image)
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnCopy_MouseMove(object sender, EventArgs e)
        {
            Copy.Image = Properties.Resources.Col_copy;
        }
        /// <summary>
        /// 도움말 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.help;
        }
        /// <summary>
        /// 도움말 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.Col_help;
        }
        /// <summary>
        /// 즐겨찾기 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.favorite;
        }
        /// <summary>
        /// 즐겨찾기 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.Col_favorite;
        }
        /// <summary>
        /// 홈 버튼 mouse enter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHome_MouseEnter(object sender, EventArgs e)
        {
            Home.Image = Properties.Resources.home;
        }
        /// <summary>
        /// 홈 버튼 mouse leave
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHome_MouseLeave(object sender, EventArgs e)
        {
            Home.Image = Properties.Resources.Col_home;
        }

        /// <summary>
        /// SAVE Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Controller.Save();
        }
        /// <summary>
        /// COPY Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            Form copyV = new CopyV(mainFormV, this);
            this.Hide();
            copyV.TopLevel = false;
            copyV.AutoScroll = true;
            mainFormV.spSub.Panel2.Controls.Add(copyV);
            copyV.Dock = DockStyle.Fill;
            copyV.Show();
        }
        /// <summary>
        /// UP Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnUp_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UpDown();
        }
        /// <summary>
        /// DOWN Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnDown_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }
        /// <summary>
        /// EXCEL Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            Form excelV = new ExcelV(mainFormV, this);
            this.Hide();
            excelV.TopLevel = false;
            excelV.AutoScroll = true;
            mainFormV.spSub.Panel2.Controls.Add(excelV);
            excelV.Dock = DockStyle.Fill;
            excelV.Show();
        }
        /// <summary>
        /// Favorite Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }
        /// <summary>
        /// HOME Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }
        /// <summary>
        /// BACK Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
        }
        /// <summary>
        /// HELP Button 클릭
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        private void HelpV_Show()
        {
            int X = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int Y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            HelpV form = new HelpV(mainFormV.CurrentView.ToString(), X, Y);
            form.Show();
        }
        #endregion 버튼 동작

        #region dgv Group List 동작

        /// <summary>
        /// Group List Cell Selected Changed 이벤트
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void dgvList_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvList != null)
            {
                if (dgvList.SelectedRows.Count > 0)
                {
                    DataGridViewRow row = dgvList.SelectedRows[0];

                    if (row != null)
                        Controller.UpdateControls(row.Index);
                }
            }
        }

        #endregion dgv Group List 동작

        #region dgv Group Option List 동작

        /// <summary>
        /// Group Option List Cell Begin Edit 이벤트
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DataGridViewCellCancelEventArgs</param>
        private void dgvOption_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            OldData = dgvOption[e.ColumnIndex, e.RowIndex].Value; //update전 값 고정

            //group name이 수정되면 다른 group option이 수정되지 않음
            if (dgvList != null)
            {
                if (dgvList.SelectedRows.Count != 1)
                {
                    if (e.ColumnIndex == 1 && e.RowIndex == 0)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
        /// <summary>
        /// Group Option List Cell End Edit 이벤트
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
            private void dgvOption_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //update전 값과 비교하여 수정 여부 확인
            if (!Equals(OldData, dgvOption[e.ColumnIndex, e.RowIndex].Value))
            {
                if (dgvOption[e.ColumnIndex, e.RowIndex].Value == DBNull.Value ||
                    (string.IsNullOrWhiteSpace(dgvOption[e.ColumnIndex, e.RowIndex].Value.ToString())))
                {
                    dgvOption[e.ColumnIndex, e.RowIndex].Value = OldData;

                    return;
                }
                else
                {
                    Controller.SaveTempBuf();
                }
            }
        }
        #endregion dgv Group Option List 동작

        #region KeyData 동작

        /// <summary>
        /// 키 이벤트
        /// </summary>
        /// <param name="msg">메세지</param>
        /// <param name="keyData">키 데이터</param>
        /// <returns>성공 여부</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (dgvList.Focused)
            {
                if (keyData == Keys.Tab || keyData == Keys.Return)
                {
                    if (dgvList.CurrentCell.RowIndex < dgvList.Rows.Count)
                    {
                        if (dgvList.CurrentCell.RowIndex == (dgvList.Rows.Count - 1))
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
            }
            else
            {
                if (keyData == Keys.Tab || keyData == Keys.Return)
                {
                    if (dgvOption.CurrentCell.RowIndex < dgvOption.Rows.Count)
                    {
                        if (dgvOption.CurrentCell.RowIndex == (dgvOption.Rows.Count - 1))
                        {
                            try
                            {
                                dgvOption.CurrentCell = dgvOption[1, 0];
                            }
                            catch (InvalidOperationException)
                            { }
                        }
                        else
                        {
                            try
                            {
                                dgvOption.CurrentCell = dgvOption.Rows[AppLib_UI.dgvSkipCellNum(dgvOption.SelectedRows[0].Index, dgvOption)].Cells[1];
                            }
                            catch (InvalidOperationException)
                            { }
                        }
                        return true;
                    }
                }
            }

            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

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
        /// 리소스 해제
        /// </summary>
        /// <param name="disposing">불 변수</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 컴포넌트 초기화
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "GroupV";
           
        }
   }
}
