/*
 * Enables visual styles and GDI+ text rendering, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;
namespace PhotoInfo
{
    static class Program
    {
        //アプリケーションのメイン エントリ ポイントです。
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
