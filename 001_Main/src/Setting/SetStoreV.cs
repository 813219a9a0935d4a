/*
 * Shows the list of stores next to an edit panel for one store's name, phone, address and memo.
 * The constructor builds the controls, then creates a SetStoreC controller that does the data
 * work: filling the list, copying a selected store into the text boxes, saving, deleting and
 * opening register setup. The form keeps an INSERT/UPDATE mode in addtype and enables the buttons to
 * match it. The Shown event, a change of selection and a save each switch that mode and the
 * buttons together. The buttons are found by name in splitContainer1.Panel1, so the names
 * btnCreate, btnSave, btnRemove and btnSelect must stay as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using Common;

using Main.Properties;
using Main.Resources.Language;
using Main.AppLibrary;
using Main.MainForm;

using System.IO;


namespace Main.Setting
{
    public partial class SetStoreV
    {
        public SetStoreV(MainFormV _mainFormV)
        {
            // The designer controls must exist before InitializeView sets them up, and before the
            // controller is given this form.
            InitializeComponent();
            InitializeView();
        
            this.mainFormV = _mainFormV;
            // The controller is created last, once every control exists. The Shown handler calls
            // it, so it must be set before the form is shown.
            this.Controller = new SetStoreC(this, _mainFormV);
        }

        private void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(this.pnlMain);

            // Grid positions passed to CreateButtons. Back through Select get columns 0 to 4 on
            // row 0, leaving _posX at 5. Help uses column 5, row 0, and its _posY++ moves the row
            // to 1. Favorite then uses column 5, row 1, so Help and Favorite stack in the last
            // column.
            int _posX = 0, _posY = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX++, _posY, Common.Define.ConstDefine.BtnList.Back, new System.EventHandler(this.btnBack_Click), new System.EventHandler(this.btnBack_MouseEnter), new System.EventHandler(this.btnBack_MouseLeave));
            Create = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX++, _posY, Common.Define.ConstDefine.BtnList.Create, new System.EventHandler(this.btnCreate_Click), new System.EventHandler(this.btnCreate_MouseEnter), new System.EventHandler(this.btnCreate_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX++, _posY, Common.Define.ConstDefine.BtnList.Save, new System.EventHandler(this.btnSave_Click), new System.EventHandler(this.btnSave_MouseEnter), new System.EventHandler(this.btnSave_MouseLeave));
            Remove = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX++, _posY, Common.Define.ConstDefine.BtnList.Remove, new System.EventHandler(this.btnRemove_Click), new System.EventHandler(this.btnRemove_MouseEnter), new System.EventHandler(this.btnRemove_MouseLeave));
            Select = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX++, _posY, Common.Define.ConstDefine.BtnList.Select, new System.EventHandler(this.btnSelect_Click), new System.EventHandler(this.btnSelect_MouseEnter), new System.EventHandler(this.btnSelect_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX, _posY++, Common.Define.ConstDefine.BtnList.Help, new System.EventHandler(this.btnHelp_Click), new System.EventHandler(this.btnHelp_MouseEnter), new System.EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, _posX, _posY++, Common.Define.ConstDefine.BtnList.Favorite, new System.EventHandler(this.btnFavor_Click), new System.EventHandler(this.btnFavor_MouseEnter), new System.EventHandler(this.btnFavor_MouseLeave));

            //Listview
            StoreimageList = new ImageList();
            // The list has one icon, at index 0, for every store item.
            StoreimageList.ColorDepth = ColorDepth.Depth32Bit;
            StoreimageList.ImageSize = new System.Drawing.Size(45, 45);
            StoreimageList.Images.Add(ICON_STORE);
            lvStore.LargeImageList = StoreimageList;

            // Keeps the selected store highlighted while focus is in the text boxes.
            lvStore.HideSelection = false;
            // Turns off the label editing that the designer switched on, so stores are renamed
            // only through the name box.
            lvStore.LabelEdit = false;

            //Desc
            this.lblStoreName.Text = DescList.STORE_NAME + " " + DescList.ESSENTIAL_POINT;
            this.lblTel.Text = DescList.TEL;
            this.lblAddress.Text = DescList.ADDRESS;
            this.lblMemo.Text = DescList.MEMO;

            //TextBox
            this.txtStoreName.MaxLength = 30;
            this.txtTel.MaxLength = 30;
            this.txtAddress.MaxLength = 100;
            // The limits cap typed input at 30, 30, 100 and 300 characters for name, phone,
            // address and memo.
            this.txtMemo.MaxLength = 300;
            this.txtAddress.Multiline = true;
            this.txtMemo.Multiline = true;
        }

        private void SetStoreV_Shown(object sender, EventArgs e)
        {
            // The list is loaded first so that the empty-list check below sees the stored stores.
            this.Controller.UpdateStoreListview();

            this.txtStoreName.Select();

            // Starts in INSERT mode: only Create is enabled. The foreach casts every control in
            // Panel1 to Button, so only buttons may be placed there.
            foreach (Button btn in splitContainer1.Panel1.Controls)
            {
                if (btn.Name == "btnCreate")
                {
                    btn.Enabled = true;
                }
                else if (btn.Name == "btnSave")
                {
                    btn.Enabled = false;
                }
                else if (btn.Name == "btnRemove")
                {
                    btn.Enabled = false;
                }
                else if (btn.Name == "btnSelect")
                {
                    btn.Enabled = false;
                }
            }

            // With no stores saved yet, a welcome message is shown and then the help window opens.
            if (lvStore.Items.Count == 0)
            {
                string _title = DescList.MSG_WELCOME_TO_ESPRESSO;
                string _msg = DescList.MSG_INTRO;
                MainFormV.ShowMsgBox(_msg, _title);

                HelpV helpV = new HelpV(this.mainFormV.CurrentView.ToString());
                helpV.Show();
            }
        }

        #region Event Handler
        private void HelpV_Show()
        {
            // Centres the help window on the main form. For example, X 100 and width 800 give x =
            // 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            HelpV helpV = new HelpV(this.mainFormV.CurrentView.ToString(), x, y);
            helpV.Show();
        }

        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            // Each MouseEnter/MouseLeave pair swaps the button between its hover image and its
            // plain Col_ image.
            this.Back.Image = Properties.Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            this.Back.Image = Properties.Resources.Col_back;
        }

        private void btnCreate_MouseEnter(object sender, EventArgs e)
        {
            this.Create.Image = Properties.Resources.create;
        }

        private void btnCreate_MouseLeave(object sender, EventArgs e)
        {
            this.Create.Image = Properties.Resources.Col_create;
        }

        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            this.Save.Image = Properties.Resources.save;
        }

        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            this.Save.Image = Properties.Resources.Col_save;
        }

        private void btnRemove_MouseEnter(object sender, EventArgs e)
        {
            this.Remove.Image = Properties.Resources.remove;
        }

        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            this.Remove.Image = Properties.Resources.Col_remove;
        }

        private void btnSelect_MouseEnter(object sender, EventArgs e)
        {
            this.Select.Image = Properties.Resources.select;
        }

        private void btnSelect_MouseLeave(object sender, EventArgs e)
        {
            this.Select.Image = Properties.Resources.Col_select;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            this.Help.Image = Properties.Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            this.Help.Image = Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            this.Favorite.Image = Properties.Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            this.Favorite.Image = Properties.Resources.Col_favorite;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Saves in the current addtype mode. Unlike the Save handler, it refreshes nothing and
            // resets nothing afterwards.
            Controller.SaveData(addtype);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves in UPDATE mode, since Save is enabled only while a store is selected.
            // Afterwards the form goes back to INSERT mode, reloads the list and puts the buttons in
            // the same state as on Shown.
            Controller.SaveData(addtype);

            this.addtype = SQLiteDatabase.AddType.INSERT;
            this.Controller.UpdateStoreListview();
            this.txtStoreName.Select();

            foreach (Button btn in splitContainer1.Panel1.Controls)
            {
                if (btn.Name == "btnCreate")
                {
                    btn.Enabled = true;
                }
                else if (btn.Name == "btnSave")
                {
                    btn.Enabled = false;
                }
                else if (btn.Name == "btnRemove")
                {
                    btn.Enabled = false;
                }
                else if (btn.Name == "btnSelect")
                {
                    btn.Enabled = false;
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Delete works on the selected item, so nothing is asked of the controller without a
            // selection.
            if (lvStore.SelectedItems.Count > 0)
            {
                Controller.DeleteData();
            }
            else
            {
                MainFormV.ShowMsgBox(DescList.MSG_SELECT_STORE);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        private void StorelistView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event fires for a deselection as well as a selection. When the selection moves
            // from one item to another, a ListView usually raises it first with nothing selected,
            // so the fields are cleared and then filled again.
            if (lvStore.SelectedItems.Count > 0)
            {
                foreach (Button btn in splitContainer1.Panel1.Controls)
                {
                    if (btn.Name == "btnCreate")
                    {
                        // Copying the item's data into the text boxes and switching to UPDATE
                        // happen inside the btnCreate branch. They therefore run only if Panel1
                        // holds a button with that name.
                        this.Controller.UpdateStoreDataControls(lvStore.SelectedItems[0].Index);
                        addtype = SQLiteDatabase.AddType.UPDATE;
                        btn.Enabled = false;
                    }
                    else if (btn.Name == "btnSave")
                    {
                        btn.Enabled = true;
                    }
                    else if (btn.Name == "btnRemove")
                    {
                        btn.Enabled = true;
                    }
                    else if (btn.Name == "btnSelect")
                    {
                        btn.Enabled = true;
                    }
                }
            }
            else
            {
                foreach (Button btn in splitContainer1.Panel1.Controls)
                {
                    if (btn.Name == "btnCreate")
                    {
                        // With nothing selected, the fields are cleared and the form returns to
                        // INSERT mode, with the cursor in the name box ready for a new store.
                        Controller.ClearStoreData();
                        addtype = SQLiteDatabase.AddType.INSERT;
                        this.txtStoreName.Select();
                        this.txtStoreName.Focus();
                        btn.Enabled = true;
                    }
                    else if (btn.Name == "btnSave")
                    {
                        btn.Enabled = false;
                    }
                    else if (btn.Name == "btnRemove")
                    {
                        btn.Enabled = false;
                    }
                    else if (btn.Name == "btnSelect")
                    {
                        btn.Enabled = false;
                    }
                }
            }
        }

        private void StorelistView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click opens register setup for the selected store.
            if (e.Button == MouseButtons.Left)
            {
                Controller.OpenSetRegisterV();
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            Controller.OpenSetRegisterV();
        }
        #endregion


        private void btnHome_Click(object sender, EventArgs e)
        {
            this.mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnFavor_Click(object sender, EventArgs e)
        {
            // Returns early if the current view is already a favorite, so it is never inserted
            // twice. Otherwise it is inserted and the favorites tree is rebuilt.
            if (MainFormM.SearchFavorite(this.mainFormV.CurrentView)) return;
            MainFormM.InsertFavorite(this.mainFormV.CurrentView);
            this.mainFormV.Controller.UpdateFavorTreeview();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        #region Overrides
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // F1 opens help but does not consume the key, so base processing still runs
            // afterwards.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Clears the Control bit so that Backspace matches with or without Ctrl. Shift or Alt
            // still make the key differ from Keys.Back.
            Keys key = keyData & ~Keys.Control;

            switch (key)
            {
                case Keys.Back:
                    // Ctrl+Backspace goes Home and returns true to consume the key. A plain
                    // Backspace reaches base processing, so text boxes still delete characters.
                    if ((keyData & Keys.Control) != 0)
                    {
                        this.mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

    }
}
