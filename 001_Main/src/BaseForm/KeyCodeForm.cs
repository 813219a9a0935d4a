/*
 * Shows a single-selection list of key codes for the register selected in mainFormV and hands the
 * double-clicked code to the window that opened it. The constructor used decides the target: a
 * keyboard-layout view or a macro view. On load the list is filled with product codes 1–300,
 * digit-key codes 301–312, and function codes from 313 upward, skipping those the register model
 * does not support. The selected register's store, register id and model drive every lookup.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Main.MainForm;
using Main.Program;
using Main.Resources.Language;

namespace Main.BaseForm
{
    public partial class KeyCodeForm : Form
    {
        /// <summary>
        /// Its selectedEcr supplies the store id, register id and model that every lookup and
        /// filter uses, so it must be set before the form loads.
        /// </summary>
        MainFormV mainFormV = null;
        /// <summary>
        /// Set only by the constructor used, and chosen in lvKeyCode_MouseDoubleClick to decide
        /// where a picked code goes.
        /// </summary>
        public enum DataType
        {
            KBDLAYOUT = 0,
            MACRO = 1
        }
        KeyboardLayoutV keyboardLayoutV = null;
        MacroV macroV = null;
        DataType type;

        public KeyCodeForm(MainFormV _mainFormV, KeyboardLayoutV _keyboardLayoutV)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            keyboardLayoutV = _keyboardLayoutV;
            type = DataType.KBDLAYOUT; //KBDLAYOUT
        }

        /// <summary>
        /// Used for macro editing; the form stays open after a pick so several codes can be added
        /// in a row.
        /// </summary>
        public KeyCodeForm(MainFormV _mainFormV, MacroV _macroV)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            macroV = _macroV;
            type = DataType.MACRO;  //MACRO
        }

        public void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

            lvKeyCode.View = View.Details;
            lvKeyCode.FullRowSelect = true;
            lvKeyCode.HideSelection = false;
            lvKeyCode.MultiSelect = false;
            lvKeyCode.AllowColumnReorder = false;
        }

        private void KeyCodeForm_Load(object sender, EventArgs e)
        {
            CreateListViewColumn();
            LoadForm();
        }

        public void CreateListViewColumn()
        {
            lvKeyCode.Columns.Add(DescList.CODE);
            lvKeyCode.Columns.Add(DescList.DESCRIPTION);
            lvKeyCode.Columns[0].Width = 50;
            lvKeyCode.Columns[1].Width = 200;
        }

        /// <summary>
        /// When the function-key table for the register is empty, nothing is loaded, not even the
        /// product or digit rows, and no row is preselected.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData())
            {
                UpdateListView();
                lvKeyCode.Items[0].Focused = true;
                lvKeyCode.Items[0].Selected = true;
            }
        }

        public Boolean IsThereData()
        {
            DataTable dataTable = FunctionKeyM.SelectTable(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId);
            if (dataTable.Rows.Count > 0)
                return true;
            else
                return false;
        }

        public void UpdateListView()
        {
            DataTable dataTable = FunctionKeyM.SelectTable(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId);
            lvKeyCode.Items.Clear();
            lvKeyCode.BeginUpdate();

            //PLU CODE
            for (int plu = 1; plu <= 300; plu++) //1,300
            {
                ListViewItem listViewItem = new ListViewItem(plu.ToString());
                lvKeyCode.Items.Add(listViewItem);
                // When GetPluDesc returns blank text, the row shows DescList.PLU followed by the
                // number, so code 7 would read as that prefix plus "7".
                String pluStr = StockM.GetPluDesc(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId, Convert.ToUInt64(plu));
                String pluDesc = pluStr == "" ? DescList.PLU + plu.ToString() : pluStr;
                listViewItem.SubItems.Add(pluDesc);
            }

            //NUMBER CODE //(301,312),
            String[] numberCode = new String[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "00", "." };
            // Each code maps by offset into numberCode: 301 gives "1", 310 gives "0", 311 gives
            // "00" and 312 gives ".".
            for (int num = 301; num <= 312; num++)
            {
                ListViewItem listViewItem = new ListViewItem(num.ToString());
                lvKeyCode.Items.Add(listViewItem);
                listViewItem.SubItems.Add(numberCode[num - 301].ToString());
            }

            //STRING//(313~),
            foreach (DataRow dr in dataTable.Rows)
            {
                // The code comes from the row's position in the table, not from a column, so the
                // row at index 2 becomes 315. A hidden row still uses up its number, which keeps
                // later codes in step with the table.
                Int32 numCode = dataTable.Rows.IndexOf(dr) + 313;
                if (CheckNotUsedFunctionKey(numCode))
                {
                    ListViewItem listViewItem = new ListViewItem(numCode.ToString());
                    lvKeyCode.Items.Add(listViewItem);
                    listViewItem.SubItems.Add(dr["DESC"].ToString());
                }
            }
            lvKeyCode.EndUpdate();
        }

        /// <summary>
        /// Any model not named below hides nothing. For NR-500, the table row at index 50 gives
        /// code 363, which is hidden, while the same code is listed for the other models.
        /// </summary>
        public Boolean CheckNotUsedFunctionKey(Int32 _funcCode)    //unused return false; used return true;
        {
            Boolean rVal = true;

            if (mainFormV.selectedEcr.Model == "ER-230EJ")
            {
                // Any code of 459 or above is hidden for this model, whatever the table holds.
                if ((_funcCode >= 341 && _funcCode <= 343) ||        // 341,343
                    (_funcCode == 367) ||       // 367
                    (_funcCode >= 411 && _funcCode <= 457) ||        // 411,457
                    (_funcCode >= 459))         // 459
                    rVal = false;
            }
            else if (mainFormV.selectedEcr.Model == "ER-260EJ")
            {
                if ((_funcCode >= 341 && _funcCode <= 343) || // 341,343
                    (_funcCode == 367) ||       // 367
                    (_funcCode >= 411 && _funcCode <= 457) ||        // 411,457
                    (_funcCode >= 459))         // 459
                    rVal = false;
            }
            else if (mainFormV.selectedEcr.Model == "NR-300" || mainFormV.selectedEcr.Model == "NR-400")
            {
                if ((_funcCode >= 341 && _funcCode <= 343) ||        // 341,343
                    (_funcCode == 367) ||       // 367
                    (_funcCode >= 411 && _funcCode <= 457) ||        // 411,457
                    (_funcCode >= 459))         // 459
                    rVal = false;
            }
            else if (mainFormV.selectedEcr.Model == "NR-500")
            {
                if ((_funcCode >= 341 && _funcCode <= 343) ||        // 341,343
                    (_funcCode == 363) ||       // 363
                    (_funcCode == 367) ||       // 367
                    (_funcCode == 385) ||       // 385
                    (_funcCode >= 414 && _funcCode <= 415) ||    // 414,415
                    (_funcCode >= 417 && _funcCode <= 443) ||    // 417,443
                    (_funcCode >= 455 && _funcCode <= 457) ||    // 455,457
                    (_funcCode >= 459))         // 459
                    rVal = false;
            }
            return rVal;
        }

        private void lvKeyCode_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (type == DataType.KBDLAYOUT)
            {
                DialogResult = DialogResult.OK;
                // The code is read from the first column and must fit a UInt16. The caller sees
                // DialogResult.OK after the form closes.
                keyboardLayoutV.KeyCode = Convert.ToUInt16(lvKeyCode.SelectedItems[0].SubItems[0].Text);
                this.Close();
            }
            else
            {
                if (macroV.macroIndex == 50)
                {
                    MainFormV.ShowWarningMsg(DescList.FULL);
                    return;
                }
                // Fills the current macro step with the picked code's description in column 1 and
                // its number in column 2.
                macroV.lvMacro.Items[macroV.macroIndex].SubItems[1].Text = lvKeyCode.SelectedItems[0].SubItems[1].Text;
                macroV.lvMacro.Items[macroV.macroIndex].SubItems[2].Text = lvKeyCode.SelectedItems[0].SubItems[0].Text;
                // TempBuf is indexed by the macro chosen in cmbMacroList and by the step, so the
                // stored code matches the row just filled.
                macroV.TempBuf[macroV.cmbMacroList.SelectedIndex, macroV.macroIndex] = Convert.ToInt32(lvKeyCode.SelectedItems[0].SubItems[0].Text);
                // Moving to the next step means the next double-click fills the following row, and
                // the list scrolls to keep that row in view.
                macroV.macroIndex += 1;
                macroV.lvMacro.Items[macroV.macroIndex].EnsureVisible();
                macroV.lvMacro.Update();
                macroV.valueChanged = true;
            }
        }
    }
}
