using System;
using System.Drawing;
using Microsoft.VisualBasic;

namespace VBLib
{
    /// <summary>
    /// VB-style helpers shared by both programs: the registry settings of GetSetting / SaveSetting
    /// and the conversion between pixels and twips (1440 twips to the inch).
    /// </summary>
    public static class VBSubst
    {
        private static SizeF dpi = SizeF.Empty;

        public static string GetSetting(string AppName, string Section, string Key, string Default = "")
        {
            return Interaction.GetSetting(AppName, Section, Key, Default);
        }

        public static void SaveSetting(string AppName, string Section, string Key, string Setting)
        {
            Interaction.SaveSetting(AppName, Section, Key, Setting);
        }

        /// <summary>The screen's dots per inch, read once.</summary>
        private static SizeF Dpi
        {
            get
            {
                if (dpi.IsEmpty)
                {
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        dpi = new SizeF(g.DpiX, g.DpiY);
                    }
                }
                return dpi;
            }
        }

        public static double TwipsToPixelsX(double Twips) { return Twips * Dpi.Width / 1440.0; }
        public static double TwipsToPixelsY(double Twips) { return Twips * Dpi.Height / 1440.0; }
        public static double PixelsToTwipsX(double Pixels) { return Pixels * 1440.0 / Dpi.Width; }
        public static double PixelsToTwipsY(double Pixels) { return Pixels * 1440.0 / Dpi.Height; }
    }
}
