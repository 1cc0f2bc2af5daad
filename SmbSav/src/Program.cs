/*
 * Starts the SmbSav form once its settings have been resolved from stored application settings,
 * and provides a helper that pulls the preview image out of a DWG file. Main calls PreInitWork
 * first, which fills the static properties SK2KHome, SmbScale, SelDir and SavImgFil, because the
 * form is built from three of them. GetSmbSavPath finds the home folder by walking up from a
 * configured or executable path until a folder holding SmbSav.exe appears. GetBitmapFromDwgFile
 * reads the DWG's image section table and turns a BMP or PNG section into an Image.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using VBLib;

namespace SmbSav
{
    static class Program
    {
        public const int SWP_NOSIZE = 0x1;
        public const int  SWP_NOMOVE = 0x2;
        public const short HWND_TOPMOST = -1;

        /// <summary>
        /// Home folder found by GetSmbSavPath; after PreInitWork it is non-empty and ends with a
        /// backslash.
        /// </summary>
        public static string SK2KHome { get; set; } = "";
        /// <summary>
        /// 1 selects the SymBolDir setting and BLOCK\SYMBOL, 2 selects PartsDir and BLOCK\PARTS.
        /// </summary>
        public static short SmbScale { get; set; } = 0;
        /// <summary>
        /// Starting folder handed to the form; it ends with a backslash once PreInitWork has run.
        /// </summary>
        public static string SelDir { get; set; } = "";
        public static string SavImgFil { get; set; } = "";
        
        [DllImport("user32", EntryPoint="SetWindowPos",CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern Int32 SetWindowPos(Int32 hwnd, Int32 hWndInsertAfter, Int32 x, Int32 y, Int32 cx, Int32 cy, Int32 wFlags);

        [DllImport("kernel32", EntryPoint="GetDiskFreeSpaceW",CharSet = CharSet.Unicode, SetLastError = true,ExactSpelling = true)] 
        public static extern Int32 GetDiskFreeSpace(string lpRootPathName,ref Int32 lpSectorsPerCluster,ref Int32 lpBytesPerSector,ref Int32 lpNumberOfFreeClusters,ref Int32 lpTtoalNumberOfClusters);

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Settings must be loaded before the form is built, since its constructor takes
            // SmbScale, SelDir and SavImgFil as values.
            if (!PreInitWork()) return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SmbSav(SmbScale,SelDir,SavImgFil));
        }

        private static bool PreInitWork()
        {
            GetSmbSavPath();

            // PartsFlg defaults to 1 when absent, so a missing setting gives scale 2 and any other
            // number gives 1; a non-numeric value makes Convert.ToInt16 throw.
            if (Convert.ToInt16(VBSubst.GetSetting(@"BricsSekkeiya21\ASKSMBSEL", @"Settings", @"PartsFlg", System.Convert.ToString(1))) == 1)
                SmbScale = 2;
            else
                SmbScale = 1;

            if (SmbScale == 1)
                SelDir = VBSubst.GetSetting(@"BricsSekkeiya21\ASKSMBSEL", @"Settings", @"SymBolDir", "");
            else if (SmbScale == 2)
                SelDir = VBSubst.GetSetting(@"BricsSekkeiya21\ASKSMBSEL", @"Settings", @"PartsDir", "");

            // A stored folder that no longer exists is dropped, so the defaults under SK2KHome are
            // used instead.
            if (!string.IsNullOrEmpty(SelDir) && !Directory.Exists(SelDir))
                SelDir = "";

            if (string.IsNullOrEmpty(SelDir))
            {
                if (SmbScale == 1)
                {
                    SelDir = FunctionClass.PathCombine(SK2KHome, @"BLOCK\SYMBOL");
                    if (!Directory.Exists(SelDir))
                        SelDir = SK2KHome;
                }
                else if (SmbScale == 2)
                {
                    SelDir = FunctionClass.PathCombine(SK2KHome, @"BLOCK\PARTS");
                    if (!Directory.Exists(SelDir))
                        SelDir = SK2KHome;
                }
                else
                {
                    SelDir = FunctionClass.PathCombine(SK2KHome, @"DWG");
                }
            }
            // Ensures callers can append a file name directly.
            if (!SelDir.EndsWith(@"\"))
                SelDir += @"\";

            SavImgFil = VBSubst.GetSetting(@"BricsSekkeiya21\ASKSMBSEL", @"Settings", @"SaveImg", "");

            return true;
        }

        private static void GetSmbSavPath()
        {
            SK2KHome = VBSubst.GetSetting(@"BricsSekkeiya21\ASKSMBSEL", @"Settings", @"BlockHome", "");

            // With no BlockHome setting the search starts from the executable's own path.
            if (string.IsNullOrEmpty(SK2KHome))
                SK2KHome = Application.ExecutablePath;
            if (!SK2KHome.EndsWith(@"\"))
                SK2KHome += @"\";

            // Climbs one parent at a time until a folder containing SmbSav.exe is found; at the
            // root GetParent returns null and the value is cleared, which the fallback below then
            // replaces.
            while(true)
            {
                if (string.IsNullOrEmpty(SK2KHome))
                    break;
                else if (System.IO.File.Exists(FunctionClass.PathCombine(SK2KHome, @"SmbSav.exe")))
                    break;
                else
                {
                    System.IO.DirectoryInfo parentDir = System.IO.Directory.GetParent(SK2KHome);
                    if (parentDir == null)
                    {
                        SK2KHome = "";
                        break;
                    }
                    else
                        SK2KHome = parentDir.FullName;
                }
            }
            // Falls back to the executable's folder so that SK2KHome is never empty and always
            // ends with a backslash.
            if (string.IsNullOrEmpty(SK2KHome))
                SK2KHome = Application.StartupPath;
            if (!SK2KHome.EndsWith(@"\"))
                SK2KHome += @"\";
        }

        public static System.Drawing.Image GetBitmapFromDwgFile(string dwgFile)
        {
            if (!File.Exists(dwgFile))
            {
                throw new FileNotFoundException("Cannot find file: \"" + dwgFile + "\"");
            }

            // The extension is compared in upper case, so .dwg and .DWG both pass.
            if (!Path.GetExtension(dwgFile).ToUpper().EndsWith("DWG"))
                throw new ArgumentException("Wrong file type: not a *.DWG file.");


            System.Drawing.Image img=null;

            using (FileStream inputStream = new FileStream(dwgFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (BinaryReader reader = new BinaryReader(inputStream))
                {
                    inputStream.Seek(0x0D, SeekOrigin.Begin); 
                    // Reads the 32-bit value at offset 0x0D and jumps to that value plus 20, where
                    // a one-byte section count starts the table.
                    inputStream.Seek(20 + reader.ReadInt32(), SeekOrigin.Begin); 

                    byte sectionCount = reader.ReadByte();
                    // One section or fewer yields null without scanning.
                    if (sectionCount <= 1) return null;

                    int imagePosition = 0;
                    int imageSize = 0;
                    byte sectionType = 0;

                    // Each entry is 9 bytes: a type byte, a start offset and a size. If several
                    // entries match, the last one read wins; if none is type 2 or 6 the result is
                    // null.
                    for (short i = 1; i <= sectionCount; i++)
                    {
                        sectionType = reader.ReadByte();
                        imagePosition = reader.ReadInt32();
                        imageSize = reader.ReadInt32();
                        // Saved so the loop can return to the next entry after jumping into image
                        // data.
                        long nextSection = inputStream.Position;

                        // Type 2 data has no BMP file header, so one is written in front of the
                        // section bytes.
                        if (sectionType == 2)
                        {
                            inputStream.Seek(imagePosition, SeekOrigin.Begin);
                            reader.ReadBytes(14); 
                            // Bits per pixel sits 14 bytes into the section and the value used as
                            // headerSize 20 bytes in.
                            ushort bitsPerPixel = reader.ReadUInt16();
                            reader.ReadBytes(4); 
                            uint headerSize = reader.ReadUInt32();

                            inputStream.Seek(imagePosition, SeekOrigin.Begin);
                            byte[] buffer = reader.ReadBytes(imageSize);

                            // Palette size is 4 bytes per color for 8 bits or fewer: 8 bits gives
                            // 4 * 256 = 1024, 1 bit gives 8, 24 bits gives 0.
                            uint colorTableSize = Convert.ToUInt32(Math.Truncate(bitsPerPixel < 9 ? 4 * Math.Pow(2, bitsPerPixel) : 0));

                            using (MemoryStream outputStream = new MemoryStream())
                            {
                                using (BinaryWriter bmp = new BinaryWriter(outputStream))
                                {
                                    // Writes the 14-byte file header: signature, total size, two
                                    // reserved zeros and the pixel data offset, 0x36 plus the
                                    // palette; the uint sums make both size fields 4 bytes wide.
                                    bmp.Write(Convert.ToUInt16(0x4D42)); 
                                    bmp.Write(0x36 + colorTableSize + headerSize); 
                                    bmp.Write((ushort)0); 
                                    bmp.Write((ushort)0); 
                                    bmp.Write(0x36 + colorTableSize); 
                                    bmp.Write(buffer); 

                                    // Rewinds so Bitmap reads the assembled file from its first
                                    // byte.
                                    outputStream.Position = 0;
                                    img = new System.Drawing.Bitmap(outputStream);
                                }
                            }
                        }
                        else if (sectionType == 6) //PNG
                        {
                            inputStream.Seek(imagePosition, SeekOrigin.Begin);
                            // PNG sections are already complete files and are decoded unchanged.
                            using (MemoryStream outputStream = new MemoryStream(reader.ReadBytes(imageSize)))
                            {
                                img = System.Drawing.Image.FromStream(outputStream);
                            }
                        }
                        // Returns to the table so the next entry is read from the right place.
                        inputStream.Seek(nextSection, SeekOrigin.Begin);
                    }
                }
            }

            return img;
        }

    }
}
