using System;
using System.Windows.Forms;

namespace AlvaVel
{
    /// <summary>
    /// The library's example: shows the slide file named on the command line in a Viewer that
    /// fills its window.
    /// </summary>
    static class SlideView
    {
        [STAThread]
        static void Main(string[] args)
        {
            Form form = new Form { Text = args[0], ClientSize = new System.Drawing.Size(640, 480) };
            form.Controls.Add(new Viewer { Dock = DockStyle.Fill, FileName = args[0] });
            Application.Run(form);
        }
    }
}
