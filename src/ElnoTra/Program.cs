/*
 * Runs the main ElnoTra form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace ElnoTra
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ElnoTra());
        }
    }
}
