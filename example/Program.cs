/*
 * Entry point: turns on visual styles and runs the example form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace TorvaRix.Beispiel
{
    static class Program
    {
        /// <summary>
        /// Startet das Beispielfenster.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new BeispielForm());
        }
    }
}
