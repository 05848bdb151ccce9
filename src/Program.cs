/*
 * Refreshes the stored version and the file association, raises the process priority and sets up
 * Windows Forms rendering. It opens the main form only when the update check did not launch an
 * installer.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace VX80App
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //2013/5/10AppPub宣言 ChkSetAppVerに変更
            AppPub.ChkSetAppVer();

            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //2013/6/17 アプリの自動アップデート機能
            if (AppOrg.ChkNewVerLocal() == false)
            {
                Application.Run(new Form1());
            }
        }
    }
}
