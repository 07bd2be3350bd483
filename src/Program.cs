/*
 * Starts the application with visual styles and runs the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace FoxTrans
{
	internal sealed class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
