/*
 * Starts the main form only if no other running instance holds the named mutex, so a second launch
 * exits at once.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace RalriTia
{
	internal static class Program
	{
		/// <summary>
		/// Punto de entrada principal para la aplicación.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			using (Mutex mutex = new Mutex(false, "RalriTia"))
			{
				if (!mutex.WaitOne(0, false))
				{
					return;
				}
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new Form1());
			}
		}
	}
}
