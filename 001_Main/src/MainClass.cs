/*
 * Starts the application: obtains the AcceptServer object, runs MainFormV as the message loop,
 * calls Abort on the server after that form closes, and shows any exception's message in a message
 * box.
 */
using System;

using System.Windows.Forms;

using Main.Communication;

using Main.MainForm;

namespace Main
{
	static class MainClass
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			try
			{
                AcceptServer server = AcceptServer.getObject();

                Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainFormV());

                server.Abort();
            }
			catch(Exception exe)
			{
                MessageBox.Show(exe.Message);
            }
		}
	}
}
