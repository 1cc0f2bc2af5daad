/*
 * Sets up the shared state from the command line and the saved settings. It then runs the ASP_MAIN
 * and ASP_VEDT windows in turn, each with its own Application.Run call. ExecMode, ASP_MAIN.OkCan
 * and SelectVar decide which window opens next or whether the program exits.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VBLib;

namespace FenleRa
{
    /// <summary>
    /// ASPAL2's start: FenleRa.exe DATA_FOLDER [ASPAL]. The state the two windows share lives
    /// here; its start values come from the command line and the settings.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// After PreInitWork this always ends with a separator, so file names can be appended to it
        /// directly.
        /// </summary>
        public static string CmdLin { get; set; } = "";
        public static string TmpPath { get; set; } = "";
        public static string SelPDFName { get; set; } = "";
        public static string SelAspFile { get; set; } = "";
        /// <summary>
        /// Values acted on here: 2 loops back to the main window, 3 selects the edit-tree settings,
        /// 4 reopens the editor directly, and 33 reruns the editor.
        /// </summary>
        public static short ExecMode { get; set; } = 1;
        public static bool AspalFlg { get; set; } = false;
        public static bool Tree2nd { get; set; } = false;
        public static short TreePos { get; set; } = 0;
        public static short LastTbl { get; set; } = 0;
        public static string AspDBNam { get; set; } = "";
        public static string _2ndDBNam { get; set; } = "";
        public static bool SelectVar { get; set; } = false;

        [DllImport("user32", EntryPoint = "SetWindowPos", SetLastError = true, ExactSpelling = true)]
        public static extern Int32 SetWindowPos(IntPtr hwnd, Int32 hWndInsertAfter, Int32 x, Int32 y, Int32 cx, Int32 cy, Int32 wFlags);

        [STAThread]
        static void Main(string[] args)
        {
            PreInitWork(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // ExecMode 4 is the return from the two-point button: the remembered entry reopens.
            bool vedt = ExecMode == 4 && !string.IsNullOrEmpty(SelPDFName);
            // When the main window is skipped, OkCan is preset to true so that the check at the
            // end of the loop does not exit only because ASP_MAIN never ran.
            ASP_MAIN.OkCan = vedt;
            while (true)
            {
                if (!vedt)
                {
                    Application.Run(new ASP_MAIN());
                    if (!ASP_MAIN.OkCan)
                        break;
                }
                vedt = false;
                // The mode is saved so that each 33 rerun can restore it. Otherwise ExecMode would
                // stay 33 and the loop would never end.
                short mode = ExecMode;
                SelectVar = false;
                Application.Run(new ASP_VEDT());
                // 33: another .PDF was opened from the window's file menu.
                while (ExecMode == 33)
                {
                    ExecMode = mode;
                    Application.Run(new ASP_VEDT());
                }
                // The tree button sets ExecMode 2 and leaves both flags as they were.
                if (SelectVar || !ASP_MAIN.OkCan || ExecMode != 2)
                    break;
            }
        }

        public static void PreInitWork(string[] args)
        {
            // With no argument, the current working directory is used.
            CmdLin = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            if (!CmdLin.EndsWith("\\") && !CmdLin.EndsWith("/"))
                CmdLin += Path.DirectorySeparatorChar;
            // The comparison ignores case, and any other second argument leaves the flag false.
            AspalFlg = args.Length > 1 && string.Compare(args[1], "ASPAL", true) == 0;
            TmpPath = Path.GetTempPath();
            // A stored value that is not a number makes Convert.ToInt16 throw here.
            ExecMode = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMode", "1"));

            string strAspal = FunctionClass.PathCombine(CmdLin, "Aspal.mdb");
            string strUsr = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrDB", "");
            // ASPAL mode swaps the databases: the user database becomes primary and the data
            // folder's Aspal.mdb becomes secondary. Otherwise it is the reverse.
            AspDBNam = AspalFlg ? strUsr : strAspal;
            _2ndDBNam = AspalFlg ? strAspal : strUsr;

            // The keys WriteGUISizeData writes.
            if (AspalFlg)
            {
                SelPDFName = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", "");
                // In ASPAL mode, ExecMode 3 reads the edit-tree position and any other mode reads
                // the user-tree position.
                TreePos = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", ExecMode == 3 ? "EdtTreeLast" : "UsrTreeLast", "0"));
            }
            else
            {
                SelPDFName = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", "");
                TreePos = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeLast", "0"));
            }
            // True only in mode 3 and only when the stored flag is exactly "1".
            Tree2nd = ExecMode == 3 && VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "Tree2nd1st", "0") == "1";
        }
    }
}
