/*
 * Runs a Windows Forms screen for picking one report from a grid (dgvList) and register options
 * from a second grid (dgvOption), then polling the selected register or opening a search. The
 * constructor lays out and themes the controls, then creates a ReportUpC controller bound to the
 * main form's selected register and subscribes to its CommResult event, whose text is appended to
 * commResult under a lock. When the form is first shown, the controller fills both grids and sets
 * default options, and the load flag is raised. That flag makes the next mouse-up on either grid
 * do nothing except clear it. Grid clicks keep at most one report checked and keep each option
 * header check box in step with its rows, while ProcessCmdKey moves through rows on Tab/Enter and
 * handles F1 and Ctrl+Back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.MainForm;
using Main.Properties;
using Common.Define;

namespace Main.Report
{
    public class ReportUpV : Main.BaseForm.BaseEditForm
    {
        /// <summary>Mainフォーム情報</summary>
        public MainFormV            mainFormV;
        /// <summary>コントローラ</summary>
        ReportUpC                   Controller;
        /// <summary>XMLコマンド種別</summary>
        public ConstDefine.CommType CommType;

        /// <summary>XMLコマンド結果</summary>
        public string commResult { get; set; }
        /// <summary>排他用オブジェクト</summary>
        private object lockThis = new object();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_mainFormV"></param>
        public ReportUpV(MainFormV _mainFormV)
        {
            // InitializeComponent sets the form size and wires the Shown handler before
            // InitializeView themes the grids and creates the toolbar buttons.
            this.InitializeComponent();
            this.InitializeView();

            // mainFormV must be assigned before the controller is built, because the next line
            // reads mainFormV.selectedEcr and would throw on a null reference if the order were
            // swapped.
            this.mainFormV = _mainFormV;
            this.Controller = new ReportUpC(this, mainFormV.selectedEcr);
            // Each result string the controller raises is appended to commResult by GetCommResult.
            this.Controller.CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        private void InitializeView()
        {
            // 共通テーマ設定
            ThemeInfo.SetThemeAllControls(this.pnlMain);

            // グリッドテーマ設定
            ThemeInfo.SetThemeDataGridView(this.dgvList);
            ThemeInfo.SetThemeDataGridView(this.dgvOption);

            // グリッドスタイル
            ThemeInfo.SetDataGridViewStyle(this.dgvList);
            ThemeInfo.SetDataGridViewStyle(this.dgvOption);

            // c and r are passed as the two position arguments of CreateButtons, and the
            // post-increments decide each slot: Back (0,0), Up (1,0), Search (2,0), Help (3,0),
            // then Favorite (3,1), because Help increments r instead of c.
            int c = 0;
            int r = 0;

            // Backボタン設定
            this.Back = AppLib_UI.CreateButtons(
                            this.splitContainer1.Panel1, c++, r,
                            ConstDefine.BtnList.Back,
                            this.btnBack_Click,
                            this.btnBack_MouseEnter,
                            this.btnBack_MouseLeave);

            // Upボタン設定
            this.Up = AppLib_UI.CreateButtons(
                            this.splitContainer1.Panel1, c++, r,
                            ConstDefine.BtnList.Up,
                            this.btnUp_Click,
                            this.btnUp_MouseEnter,
                            this.btnUp_MouseLeave);

            // Searchボタン設定
            this.Search = AppLib_UI.CreateButtons(
                            this.splitContainer1.Panel1, c++, r,
                            ConstDefine.BtnList.Search,
                            this.btnSearch_Click,
                            this.btnSearch_MouseEnter,
                            this.btnSearch_MouseLeave);

            // Helpボタン設定
            this.Help = AppLib_UI.CreateButtons(
                            this.splitContainer1.Panel1, c, r++,
                            ConstDefine.BtnList.Help,
                            this.btnHelp_Click,
                            this.btnHelp_MouseEnter,
                            this.btnHelp_MouseLeave);

            // Favoriteボタン設定
            this.Favorite = AppLib_UI.CreateButtons(
                            this.splitContainer1.Panel1, c, r++,
                            ConstDefine.BtnList.Favorite,
                            this.btnFavor_Click,
                            this.btnFavor_MouseEnter,
                            this.btnFavor_MouseLeave);

            // 対象レポートリスト

            // 自動で行を追加しない
            this.dgvList.AllowUserToAddRows = false;
            // 自動で行を削除しない
            this.dgvList.AllowUserToDeleteRows = false;
            // 左の行見出しを非表示
            this.dgvList.RowHeadersVisible = false;
            // 列サイズを変更しない
            this.dgvList.AllowUserToResizeColumns = false;
            // 行サイズを変更しない
            this.dgvList.AllowUserToResizeRows = false;
            // 行全体を選択
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 複数行の選択をしない
            this.dgvList.MultiSelect = false;
            // ヘッダーを中央表示
            this.dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // グリッドへの入力を許可する
            this.dgvList.ReadOnly = false;
            // クリックイベント
            this.dgvList.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dgvList_CellMouseUp);

            // 設定コマンド

            // 行の幅の修正を禁止
            this.dgvOption.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // 自動で行を追加しない
            this.dgvOption.AllowUserToAddRows = false;
            // 自動で行を削除しない
            this.dgvOption.AllowUserToDeleteRows = false;
            // 左の行見出しを非表示
            this.dgvOption.RowHeadersVisible = false;
            // 列サイズを変更しない
            this.dgvOption.AllowUserToResizeColumns = false;
            // 行サイズを変更しない
            this.dgvOption.AllowUserToResizeRows = false;
            // 行全体を選択
            this.dgvOption.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // ヘッダーを中央表示
            this.dgvOption.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // クリックイベント
            this.dgvOption.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dgvOption_CellMouseUp);
        }

        /// <summary>
        /// 画面表示が完了した後に発生するイベントです。
        /// </summary>
        private void ReportUpV_Shown(object sender, EventArgs e)
        {
            // レポートコマンドリスト更新
            this.Controller.UpdateReportList();
            // 設定コマンドリスト更新
            this.Controller.UpdateRegisterList();
            // 設定コマンドの初期値設定
            this.Controller.SetDefaultRegister();

            // カーソルを対象レポートリストに持っておく
            this.dgvList.Select();
            // From here on, the first CellMouseUp on either grid only resets this flag to 0 and
            // returns without toggling anything.
            load = 1;
        }

        #region Method
        /// <summary>
        /// Helpを開きます。
        /// </summary>
        private void HelpV_Show()
        {
            // The help window is centred on the main form, for example X 100 and width 800 give x
            // = 100 + 800 / 2 = 500, using integer division.
            int locationXMain = MainFormV.CurrentLocationX;
            int locationYMain = MainFormV.CurrentLocationY;

            int widthMain = MainFormV.CurrentWidth;
            int heightMain = MainFormV.CurrentHeight;

            int x = locationXMain + widthMain / 2;
            int y = locationYMain + heightMain / 2;

            // 親フォーム中央
            Main.MainForm.HelpV frmHelp
                = new Main.MainForm.HelpV(mainFormV.CurrentView.ToString(), x, y);
            // Show is modeless, so the help window stays open alongside this screen.
            frmHelp.Show();
        }
        #endregion Method

        #region イベント
        /// <summary>
        /// マウスポインタでボタンが選択されたときに発生します。
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            // Each MouseEnter/MouseLeave pair swaps the button between two resource images, and
            // leaving always restores the Col_ variant.
            this.Back.Image = Properties.Resources.back;
        }

        /// <summary>
        /// マウスがコントロールの範囲外に移動したときに発生します。
        /// </summary>
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            this.Back.Image = Properties.Resources.Col_back;
        }

        /// <summary>
        /// マウスポインタでボタンが選択されたときに発生します。
        /// </summary>
        private void btnUp_MouseEnter(object sender, EventArgs e)
        {
            this.Up.Image = Properties.Resources.up;
        }

        /// <summary>
        /// マウスがコントロールの範囲外に移動したときに発生します。
        /// </summary>
        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            this.Up.Image = Properties.Resources.Col_up;
        }

        /// <summary>
        /// マウスポインタでボタンが選択されたときに発生します。
        /// </summary>
        private void btnSearch_MouseEnter(object sender, EventArgs e)
        {
            this.Search.Image = Properties.Resources.search;
        }

        /// <summary>
        /// マウスがコントロールの範囲外に移動したときに発生します。
        /// </summary>
        private void btnSearch_MouseLeave(object sender, EventArgs e)
        {
            this.Search.Image = Properties.Resources.Col_search;
        }

        /// <summary>
        /// マウスポインタでボタンが選択されたときに発生します。
        /// </summary>
        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            this.Help.Image = Properties.Resources.help;
        }

        /// <summary>
        /// マウスがコントロールの範囲外に移動したときに発生します。
        /// </summary>
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            this.Help.Image = Properties.Resources.Col_help;
        }

        /// <summary>
        /// マウスポインタでボタンが選択されたときに発生します。
        /// </summary>
        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            this.Favorite.Image = Properties.Resources.favorite;
        }

        /// <summary>
        /// マウスがコントロールの範囲外に移動したときに発生します。
        /// </summary>
        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            this.Favorite.Image = Properties.Resources.Col_favorite;
        }

        /// <summary>
        /// レポートをポーリングするボタンをクリックしたとき
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Polling is delegated to the controller, and any text it reports comes back through
            // the CommResult event into commResult.
            this.Controller.PollingReport();
        }

        /// <summary>
        /// Homeのイベント
        /// </summary>
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// クリックイベント
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Back returns to the Home screen, the same target as Ctrl+Back in ProcessCmdKey.
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// クリックイベント
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            // A view that is already a favourite is left alone, so no duplicate entry is inserted
            // and the favourites tree is refreshed only after a real insert.
            if (MainFormM.SearchFavorite(this.mainFormV.CurrentView))
            {
                return;
            }

            MainFormM.InsertFavorite(this.mainFormV.CurrentView);
            this.mainFormV.Controller.UpdateFavorTreeview();
        }

        /// <summary>
        /// Searchボタンをクリックしたとき
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string command = string.Empty;
            string type = string.Empty;

            // No selected row or more than one maps to the first report kind and type, while
            // otherwise the command and type are read as text from the first selected row's list
            // and type cells.
            if (this.dgvList.SelectedRows.Count != 1)
            {
                command = ConstDefine.RptCmdList.Financial.ToString();
                type = ConstDefine.RptType.X1.ToString();
            }
            else
            {
                command = this.dgvList.SelectedRows[0].Cells[ReportUpC.RPTCOL_LIST].Value.ToString();
                type = this.dgvList.SelectedRows[0].Cells[ReportUpC.RPTCOL_TYPE].Value.ToString();
            }

            // 帳票データ検索フォーム
            Form frm = new ReportSearchV(this.mainFormV, command, type);
            this.Close();
            // A Form must have TopLevel set to false before it can be added to another control's
            // Controls collection, or WinForms throws an exception.
            frm.TopLevel = false;
            frm.AutoScroll = true;
            this.mainFormV.spSub.Panel2.Controls.Add(frm);
            frm.Dock = DockStyle.Fill;
            frm.Show();
        }

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.HelpV_Show();
        }

        /// <summary>
        /// クリックイベント
        /// </summary>
        private void dgvList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in column 0 on a data row count, because the column header reports
            // RowIndex -1.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                int i;
                // Every row is unchecked and its column 2 cell is replaced with an empty text box
                // cell, so only the clicked row keeps a combo-style item.
                for (i = 0; i < this.dgvList.RowCount; i++)
                {
                    this.dgvList[0, i].Value = false;
                    var cmb = new DataGridViewTextBoxCell();
                    this.dgvList[2, i] = cmb;
                    this.dgvList[2, i].Value = "";
                }

                this.dgvList[0, e.RowIndex].Value = true;
                // The row index is cast directly to RptCmdList, so the grid rows must be in the
                // same order as that enum's values.
                this.dgvList[2, e.RowIndex] = this.Controller.GetCmbItem((ConstDefine.RptCmdList)e.RowIndex);

                ConstDefine.RptCmdList itemName = (ConstDefine.RptCmdList)e.RowIndex;

                // Day rows default to type X2 and every other report to X1, as UpdateReportList sets them.
                if (itemName == ConstDefine.RptCmdList.DayReport)
                {
                    this.dgvList[2, e.RowIndex].Value = ConstDefine.RptType.X2.ToString();
                }
                else
                {
                    this.dgvList[2, e.RowIndex].Value = ConstDefine.RptType.X1.ToString();
                }

                // 全て選択があるので、どこか一つでもチェックがなくなったら、このボタンのチェックを解除する
                int flag = 0;
                // The header check box is checked only when every row is checked, and the first
                // unchecked row clears it and stops the scan.
                for (int j = 0; j < this.dgvList.RowCount; j++)
                {
                    if (!Convert.ToBoolean(this.dgvList[0, j].Value))
                    {
                        this.Controller.rptHeader.Checked = false;
                        flag = 1;
                        break;
                    }
                }
                if (flag == 0)
                {
                    this.Controller.rptHeader.Checked = true;
                }

                // The header cell is assigned again and the grid refreshed so the header repaints
                // with its new checked state.
                this.dgvList.Columns[0].HeaderCell = this.Controller.rptHeader;
                this.dgvList.Refresh();
            }
        }

        /// <summary>
        /// dgvListのチェックをする
        /// </summary>
        private void dgvList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (load == 1)
            {
                load = 0;
                return;
            }

            // A click in column 0 or 1 toggles the clicked row and unchecks every other row, so at
            // most one report is checked, and a header click (RowIndex -1) matches no row and
            // unchecks them all.
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1)
            {
                for (int i = 0; i < this.dgvList.RowCount; i++)
                {
                    if (i == e.RowIndex)
                    {
                        this.dgvList[0, i].Value = !Convert.ToBoolean(this.dgvList[0, i].Value);
                    }
                    else
                    {
                        this.dgvList[0, i].Value = false;
                    }
                }

                this.dgvList.Refresh();
            }
        }

        /// <summary>
        /// クリックイベント
        /// </summary>
        private void dgvOption_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (load == 1)
            {
                load = 0;
                return;
            }

            // Header clicks are ignored, and a data row click flips that row's check box in column
            // 0.
            if (e.RowIndex >= 0)
            {
                this.dgvOption[0, e.RowIndex].Value =
                    !Convert.ToBoolean(this.dgvOption[0, e.RowIndex].Value);

                // 全て選択があるため、どこか一つでもチェックがなくなったら、このボタンのチェックを解除する
                int flag = 0;
                // regHeader ends up checked only if all option rows are checked, for example two
                // of three checked leaves it unchecked.
                for (int j = 0; j < this.dgvOption.RowCount; j++)
                {
                    if (!Convert.ToBoolean(this.dgvOption[0, j].Value))
                    {
                        this.Controller.regHeader.Checked = false;
                        flag = 1;
                        break;
                    }
                }
                if (flag == 0) this.Controller.regHeader.Checked = true;

                // Reassigning the header cell and refreshing makes the select-all box repaint with
                // the recomputed state.
                this.dgvOption.Columns[0].HeaderCell = this.Controller.regHeader;
                this.dgvOption.Refresh();
            }
        }

        /// <summary>
        /// 処理結果を追記する
        /// </summary>
        private void GetCommResult(string result)
        {
            // The lock serializes appends so that results raised from more than one thread are not
            // lost, and each result is followed by CRLF, so the first call turns a null commResult
            // into "OK\r\n" for a result of "OK".
            lock (lockThis)
            {
                commResult = commResult + result + "\r\n";
            }
        }

        /// <summary>
        /// カーソルキー入力時に対応するイベントです。データグリッド上の入力は抑止されます
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab and Enter are consumed inside the focused grid, moving to column 0 of the row
            // chosen by AppLib_UI.dgvSkipCellNum or wrapping from the last row back to row 0, and
            // returning true stops the grid's default handling.
            if (this.dgvList.Focused)
            {
                if (keyData == Keys.Tab || keyData == Keys.Enter)
                {
                    if (this.dgvList.CurrentCell.RowIndex < this.dgvList.Rows.Count)
                    {
                        if (this.dgvList.CurrentCell.RowIndex == this.dgvList.Rows.Count - 1)
                        {
                            this.dgvList.CurrentCell = this.dgvList[0, 0];
                        }
                        else
                        {
                            this.dgvList.CurrentCell =
                                this.dgvList.Rows[AppLib_UI.dgvSkipCellNum(this.dgvList.CurrentCell.RowIndex, this.dgvList)].Cells[0];
                        }

                        return true;
                    }
                }
            }
            else if (this.dgvOption.Focused)
            {
                // When dgvOption is focused, Tab and Enter are applied to dgvOption, which
                // moves in column 1 starting from its current row and wraps from its last
                // row to row 0.
                if (keyData == Keys.Tab || keyData == Keys.Enter)
                {
                    if (this.dgvOption.CurrentCell != null && this.dgvOption.CurrentCell.RowIndex < this.dgvOption.Rows.Count)
                    {
                        if (this.dgvOption.CurrentCell.RowIndex == this.dgvOption.Rows.Count - 1)
                        {
                            this.dgvOption.CurrentCell = this.dgvOption[1, 0];
                        }
                        else
                        {
                            this.dgvOption.CurrentCell =
                                this.dgvOption.Rows[AppLib_UI.dgvSkipCellNum(this.dgvOption.CurrentCell.RowIndex, this.dgvOption)].Cells[1];
                        }

                        return true;
                    }
                }
            }

            //F1キー
            if (keyData == Keys.F1)
            {
                this.HelpV_Show();
            }
            Keys key;
            // Clearing the Control bit lets the switch match Back whether or not Ctrl is held, for
            // example Keys.Back | Keys.Control becomes Keys.Back, and the inner test then requires
            // Ctrl for the jump to Home.
            key = (keyData & ~Keys.Control);

            switch (key)
            {
                case Keys.Back:
                    if (((keyData & Keys.Control) != 0))
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }
                    break;
            }
            // Keys not consumed above, including plain Backspace, fall through to the base form's
            // processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Up;
        private System.Windows.Forms.Button Search;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList commImg;
        /// <summary>
        /// Set to 1 in ReportUpV_Shown and cleared by the next CellMouseUp on either grid.
        /// </summary>
        private int load;

        /// <summary>
        /// Layout is suspended and the split containers are held in BeginInit/EndInit while the
        /// size and Shown handler are set, so the layout is applied once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Size = new System.Drawing.Size(800, 361);
            // 
            // ReportUpV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "ReportUpV";
            this.Text = "ReportUpV";
            this.Shown += new System.EventHandler(this.ReportUpV_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
