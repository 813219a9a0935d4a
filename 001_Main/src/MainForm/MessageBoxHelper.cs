/*
 * Centres the next message box on a form. Under Mono a message box is a modal Form that is listed
 * in Application.OpenForms while it runs, and its modal loop raises Application.Idle once the box
 * is shown; the first Idle after the call moves the last modal form to the middle of the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Main.MainForm
{
    public static class MessageBoxHelper
    {
        private static Form owner;

        /// <summary>
        /// Call it right before MessageBox.Show.
        /// </summary>
        public static void PrepToCenterMessageBoxOnForm(Form form)
        {
            owner = form;
            Application.Idle += CenterMessageBox;
        }

        private static void CenterMessageBox(object sender, EventArgs e)
        {
            Application.Idle -= CenterMessageBox;

            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form box = Application.OpenForms[i];
                if (box.Modal && box != owner)
                {
                    box.Location = new Point(owner.Left + (owner.Width - box.Width) / 2, owner.Top + (owner.Height - box.Height) / 2);
                    return;
                }
            }
        }
    }
}
