/*
 * Controller of the image logo screen (ImageLogoV). It lists the pictures stored for the selected
 * register (TB_IMG_LOGO through ImageLogoM), shows the selected one's preamble and postamble marks,
 * brightness and sharpness, and keeps them in the table as they change. A picture becomes a logo
 * at the print size (printWidth x printHeight): grey (ImageLogoV.MakeGrayscale3), brightness
 * (50 leaves it, 0 and 100 darken or lighten it fully), sharpening (the sharpness list's index,
 * 0 = none), then one bit per dot. Down writes the picture marked as preamble and the one marked as
 * postamble into the register's flash through CommC.PreImageLogoDown / PostImageLogoDown. The logo
 * file holds the dot rows from the top, printWidth / 8 bytes a row, the leftmost dot in the high
 * bit, 1 for a printed (dark) dot.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Program.ImageLogo
{
    class ImageLogoC
    {
        private ImageLogoV View;
        private EcrInfo SelectedEcr;

        /// <summary>The logo files ImageSave writes and ImageDown sends; null when no picture is marked.</summary>
        public string PreLogoFile;
        public string PostLogoFile;

        public string commResult { get; set; }
        public event GetCommResult CommResult;
        private object lockThis = new object();

        public ImageLogoC(ImageLogoV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            this.CommResult += new GetCommResult(GetCommResult);
        }

        public void LoadForm()
        {
            View.cmbSharpen.Items.Clear();
            View.cmbSharpen.Items.AddRange(new object[] { DescList.NONE, "1", "2", "3" });
            View.cmbSharpen.SelectedIndex = 0;

            View.lvImgList.CheckBoxes = true;
            View.lvImgList.Columns.Clear();
            View.lvImgList.Columns.Add(DescList.NO_, 50);
            View.lvImgList.Columns.Add(DescList.DESCRIPTION, 150);
            View.lvImgList.Columns.Add("SIZE", 90);
            View.lvImgList.Columns.Add(DescList.PATH, 200);
            View.lvImgList.Columns.Add("ID", 0);

            UpdateListView();
            if (View.lvImgList.Items.Count > 0)
            {
                View.lvImgList.Items[0].Selected = true;
            }
        }

        public bool CheckSameFile(string fileName)
        {
            DataTable dt = ImageLogoM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            foreach (DataRow row in dt.Rows)
            {
                if (row["IMG_PATH"].ToString() == fileName)
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_SAME_NAME_EXIST);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// One item per stored picture: number, name, size, path and (in the hidden last column) ID.
        /// </summary>
        public void UpdateListView()
        {
            DataTable dt = ImageLogoM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            View.lvImgList.BeginUpdate();
            View.lvImgList.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                ListViewItem item = new ListViewItem((View.lvImgList.Items.Count + 1).ToString());
                item.SubItems.Add(row["IMG_NAME"].ToString());
                item.SubItems.Add(row["IMG_SIZE"].ToString());
                item.SubItems.Add(row["IMG_PATH"].ToString());
                item.SubItems.Add(row["ID"].ToString());
                View.lvImgList.Items.Add(item);
            }
            View.lvImgList.EndUpdate();
        }

        public void UpdateListViewNo()
        {
            for (int i = 0; i < View.lvImgList.Items.Count; i++)
            {
                View.lvImgList.Items[i].Text = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Shows the stored marks, brightness and sharpness of the selected picture. The row is read
        /// first: each control that changes stores the page through UpdateData.
        /// </summary>
        public void UpdateControls()
        {
            if (View.lvImgList.SelectedItems.Count == 0)
            {
                return;
            }
            DataTable dt = ImageLogoM.SelectOneItem(SelectedEcr.StoreId, SelectedEcr.RegId, Convert.ToInt32(View.lvImgList.SelectedItems[0].SubItems[4].Text));
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            bool preamble = row["CHK_PREAMBLE"].ToString() == "1";
            bool postamble = row["CHK_POSTAMBLE"].ToString() == "1";
            int brightness = Convert.ToInt32(row["BRIGHTNESS"]);
            string sharpness = row["SHARPNESS"].ToString();

            View.chkPreImg.Checked = preamble;
            View.chkPostImg.Checked = postamble;
            View.trackBar1.Value = brightness;
            View.cmbSharpen.Text = sharpness;
        }

        /// <summary>Stores the page's marks, sharpness and brightness for the selected picture.</summary>
        public void UpdateData()
        {
            if (View.lvImgList.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = View.lvImgList.SelectedItems[0];
            ImageLogoM.UpdateData(SelectedEcr.StoreId, SelectedEcr.RegId, Convert.ToInt32(item.SubItems[4].Text),
                item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text,
                View.chkPreImg.Checked, View.chkPostImg.Checked, View.cmbSharpen.Text, View.trackBar1.Value);
        }

        /// <summary>
        /// Shows the logo the picture makes in pbDest. flag: to one bit per dot (else grey).
        /// The picture is released afterwards, so its file is not held open.
        /// </summary>
        public void addImage(Bitmap src, int width, int height, int brightness, bool flag, int sharpenIndex)
        {
            byte[] levels = ConvertImage(src, width, height, brightness, sharpenIndex);
            src.Dispose();

            Bitmap dest = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            int[] pixels = new int[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                int level = flag ? (levels[i] < 128 ? 0 : 255) : levels[i];
                pixels[i] = Color.FromArgb(level, level, level).ToArgb();
            }
            BitmapData data = dest.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(pixels, y * width, data.Scan0 + y * data.Stride, width);
            }
            dest.UnlockBits(data);

            View.pbDest.Image = dest;
        }

        /// <summary>
        /// The grey level (0 black .. 255 white) of every dot of the logo, row by row: the picture at
        /// the print size, in grey, with the brightness and the sharpening applied.
        /// </summary>
        private byte[] ConvertImage(Bitmap src, int width, int height, int brightness, int sharpenIndex)
        {
            byte[] levels = new byte[width * height];
            int[] pixels = new int[width * height];
            using (Bitmap resized = (Bitmap)View.resizeImage(src, width, height))
            using (Bitmap gray = ImageLogoV.MakeGrayscale3(resized))
            {
                BitmapData data = gray.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width, width);
                }
                gray.UnlockBits(data);
            }

            int shift = (brightness - 50) * 255 / 50;
            for (int i = 0; i < pixels.Length; i++)
            {
                levels[i] = (byte)Math.Max(0, Math.Min(255, (pixels[i] & 0xFF) + shift));
            }

            if (sharpenIndex > 0)
            {
                byte[] sharp = (byte[])levels.Clone();
                for (int y = 1; y < height - 1; y++)
                {
                    for (int x = 1; x < width - 1; x++)
                    {
                        int i = y * width + x;
                        int edge = 4 * levels[i] - levels[i - 1] - levels[i + 1] - levels[i - width] - levels[i + width];
                        sharp[i] = (byte)Math.Max(0, Math.Min(255, levels[i] + edge * sharpenIndex / 2));
                    }
                }
                levels = sharp;
            }
            return levels;
        }

        /// <summary>
        /// Writes the logo of the picture marked as preamble to PreLogoFile and of the one marked as
        /// postamble to PostLogoFile (the first marked of each; null when none is marked).
        /// </summary>
        public void ImageSave()
        {
            PreLogoFile = null;
            PostLogoFile = null;

            DataTable dt = ImageLogoM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            foreach (DataRow row in dt.Rows)
            {
                if (PreLogoFile == null && row["CHK_PREAMBLE"].ToString() == "1")
                {
                    PreLogoFile = SaveLogo(row, "prelogo.bin");
                }
                if (PostLogoFile == null && row["CHK_POSTAMBLE"].ToString() == "1")
                {
                    PostLogoFile = SaveLogo(row, "postlogo.bin");
                }
            }
        }

        private string SaveLogo(DataRow row, string name)
        {
            int width = View.printWidth;
            int height = View.printHeight;
            byte[] levels;
            using (Bitmap src = new Bitmap(row["IMG_PATH"].ToString()))
            {
                levels = ConvertImage(src, width, height, Convert.ToInt32(row["BRIGHTNESS"]), View.cmbSharpen.Items.IndexOf(row["SHARPNESS"].ToString()));
            }

            int rowBytes = width / 8;
            byte[] logo = new byte[rowBytes * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (levels[y * width + x] < 128)
                    {
                        logo[y * rowBytes + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }

            string path = Path.Combine(Path.GetTempPath(), SelectedEcr.StoreId + "_" + SelectedEcr.RegId + "_" + name);
            File.WriteAllBytes(path, logo);
            return path;
        }

        public void ImageDown()
        {
            ImageSave();
            if (PreLogoFile == null && PostLogoFile == null)
            {
                MainFormV.ShowWarningMsg(DescList.SELECT_IMAGE_FILE);
                return;
            }

            BackgroundWorker downWorker = new BackgroundWorker();
            downWorker.DoWork += new DoWorkEventHandler(downWorker_DoWork);
            downWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(downWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            downWorker.RunWorkerAsync();
        }

        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult += s + "\r\n";
            }
        }

        private void downWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommC comm = null;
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

                if (PreLogoFile != null)
                {
                    comm.PreImageLogoDown(PreLogoFile);
                }
                if (PostLogoFile != null)
                {
                    comm.PostImageLogoDown(PostLogoFile);
                }
                CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (TimeoutException)
            {
                CommResult(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                CommResult(ex.Message == "nack" ? DescList.NACK : ex.Message);
            }
            finally
            {
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }

        private void downWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
    }
}
