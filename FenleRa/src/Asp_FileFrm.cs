/*
 * A modal picker for data-folder files. On load it clears Program.SelAspFile and fills the sorted
 * list with bare file names from Program.CmdLin. On close it rebuilds the full path by putting
 * CmdLin in front of the chosen name, which depends on CmdLin ending with a separator.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FenleRa
{
	/// <summary>
	/// Lists the files of the data folder that match FilePattern. OK puts the chosen file's full
	/// path in Program.SelAspFile; cancel leaves it empty.
	/// </summary>
	public class Asp_FileFrm : Form
	{
		public string FilePattern { get; set; } = "*.*";
		private readonly ListBox FileLst = new ListBox { Sorted = true };

		public Asp_FileFrm()
		{
			Button OKBtn = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Button CanBtn = new Button { Text = "キャンセル", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
			FileLst.Dock = DockStyle.Fill;
			// Setting DialogResult closes the modal form, so a double-click is handled like OK and
			// the close handler still sees the selection.
			FileLst.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
			Controls.AddRange(new Control[] { FileLst, OKBtn, CanBtn });
			AcceptButton = OKBtn;
			CancelButton = CanBtn;
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Program.SelAspFile = "";
			foreach (string FileName in Directory.GetFiles(Program.CmdLin, FilePattern))
				FileLst.Items.Add(Path.GetFileName(FileName));
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// OK with nothing selected, for example Enter on an empty list, leaves SelAspFile
			// empty.
			if (DialogResult == DialogResult.OK && FileLst.SelectedItem != null)
				Program.SelAspFile = Program.CmdLin + FileLst.SelectedItem;
			base.OnFormClosed(e);
		}
	}
}
