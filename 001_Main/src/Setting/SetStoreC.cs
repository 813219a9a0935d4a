/*
 * The controller of the store setup view. It fills the store list from TB_STORE, copies the
 * selected store into the text boxes, saves a new or edited store, deletes a store together with
 * its registers, and opens the register setup of the selected store in place of the store view.
 * A list position is turned into a store id through EcrInfo.GetAllStoreId, which lists the stores
 * in the same order as the list view.
 */
using System.Data;
using System.Windows.Forms;
using Common;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Setting
{
    public class SetStoreC
    {
        private SetStoreV View;
        private MainFormV mainFormV;

        public SetStoreC(SetStoreV _view, MainFormV _mainFormV)
        {
            this.View = _view;
            this.mainFormV = _mainFormV;
        }

        /// <summary>
        /// Refills the store list; every item uses the store icon at index 0.
        /// </summary>
        public void UpdateStoreListview()
        {
            View.lvStore.Items.Clear();

            DataTable dt = SetStoreM.SelectTable();
            foreach (DataRow dr in dt.Rows)
            {
                View.lvStore.Items.Add(dr["DESC"].ToString(), 0);
            }
        }

        /// <summary>
        /// Copies the store at list position _index into the text boxes.
        /// </summary>
        public void UpdateStoreDataControls(int _index)
        {
            EcrInfo store = EcrInfo.GetSelectedStoreInfo(_index);

            View.txtStoreName.Text = store.StoreDesc;
            View.txtTel.Text = store.Tel;
            View.txtAddress.Text = store.Addr;
            View.txtMemo.Text = store.Comment;
        }

        /// <summary>
        /// Inserts the store in the text boxes, or with UPDATE updates the selected store. A store
        /// needs a name.
        /// </summary>
        public void SaveData(SQLiteDatabase.AddType _addtype)
        {
            if (View.txtStoreName.Text.Length == 0)
            {
                MainFormV.ShowWarningMsg(View.lblStoreName.Text);
                View.txtStoreName.Select();
                return;
            }

            EcrInfo store = new EcrInfo();
            store.StoreDesc = View.txtStoreName.Text;
            store.Tel = View.txtTel.Text;
            store.Addr = View.txtAddress.Text;
            store.Comment = View.txtMemo.Text;

            if (_addtype == SQLiteDatabase.AddType.UPDATE)
            {
                store.StoreId = EcrInfo.GetAllStoreId()[View.lvStore.SelectedItems[0].Index];
                SetStoreM.UpdateData(store);
            }
            else
            {
                SetStoreM.InsertData(store);
            }

            UpdateStoreListview();
            mainFormV.Controller.UpdateConnTreeview();
            ClearStoreData();

            if (_addtype == SQLiteDatabase.AddType.UPDATE)
            {
                MainFormV.ShowMsgBox(DescList.MSG_SAVED);
            }
        }

        /// <summary>
        /// Deletes the selected store and its registers, then puts the view back in INSERT mode.
        /// </summary>
        public void DeleteData()
        {
            int index = View.lvStore.SelectedItems[0].Index;
            int storeId = EcrInfo.GetAllStoreId()[index];

            // Maps the list position through the store table, so it runs while the store row
            // still exists.
            SetRegisterM.DeleteAllData(index);
            SetStoreM.DeleteData(storeId);

            UpdateStoreListview();
            mainFormV.Controller.UpdateConnTreeview();

            ClearStoreData();
            View.addtype = SQLiteDatabase.AddType.INSERT;
            foreach (Button btn in View.splitContainer1.Panel1.Controls)
            {
                if (btn.Name == "btnCreate")
                {
                    btn.Enabled = true;
                }
                else if (btn.Name == "btnSave" || btn.Name == "btnRemove" || btn.Name == "btnSelect")
                {
                    btn.Enabled = false;
                }
            }
        }

        public void ClearStoreData()
        {
            View.txtStoreName.Text = "";
            View.txtTel.Text = "";
            View.txtAddress.Text = "";
            View.txtMemo.Text = "";
        }

        /// <summary>
        /// Shows the register setup of the selected store in the content panel and hides the
        /// store view; SetRegisterC.GoBack shows it again.
        /// </summary>
        public void OpenSetRegisterV()
        {
            SetRegisterV setRegisterV = new SetRegisterV(mainFormV, View);

            setRegisterV.TopLevel = false;
            setRegisterV.AutoScroll = true;
            mainFormV.spSub.Panel2.Controls.Add(setRegisterV);
            setRegisterV.Dock = DockStyle.Fill;

            View.Hide();
            setRegisterV.Show();
            setRegisterV.Focus();
        }
    }
}
