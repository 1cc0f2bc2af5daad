using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace VBLib
{
    /// <summary>
    /// Helpers shared by both programs for Windows-style paths and for a click sent to the screen.
    /// </summary>
    public static class FunctionClass
    {
        /// <summary>
        /// Joins a folder and a name that may hold backslash-separated parts, e.g. "C:\HOME\" and
        /// "BLOCK\SYMBOL" give "C:\HOME\BLOCK\SYMBOL", with the separators of the machine it
        /// runs on. An empty folder gives the name alone.
        /// </summary>
        public static string PathCombine(string strDir, string strName)
        {
            if (!string.IsNullOrEmpty(strDir) && !strDir.EndsWith("\\") && !strDir.EndsWith("/"))
                strDir += "\\";
            return (strDir + strName).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// A left click at a screen point: the innermost control of the open form there gets its
        /// Click event with the point in its own coordinates, as a mouse click would give it.
        /// </summary>
        public static void MouseClick(Point ptScreen)
        {
            Control target = null;
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible && form.RectangleToScreen(form.ClientRectangle).Contains(ptScreen))
                    target = form;
            }
            if (target == null)
                return;
            Control child;
            while ((child = target.GetChildAtPoint(target.PointToClient(ptScreen))) != null)
                target = child;
            Point pt = target.PointToClient(ptScreen);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
        }
    }
}
