/*
 * Lets the user pick a folder from a drive tree and type a name, then reports the chosen .DWG path
 * through the settings store rather than a return value. Load adds one node per logical drive,
 * then SavTreeFirst walks the starting folder SelDir segment by segment, filling in each
 * ancestor's subfolders and selecting the last one. Clicking a node moves SelDir and refreshes the
 * .dwg list, and double-clicking a childless node loads its subfolders on demand. Picking a listed
 * file previews it and copies its name into the text box. Save writes RETPATH and SAVRET "1", plus
 * a remembered folder for scales 1 and 2, and Cancel writes an empty path and SAVRET "0".
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using AlvaVel;
using VBLib;

namespace SmbSav
{
	public class SmbSav : Form
	{
		private System.ComponentModel.IContainer components = null;
		private TreeView SmbSavTreeView;
		private ListBox SmbSavFileLst;
		private Label SmbSavNameHdr;
		private TextBox SmbSavName;
		private Label SmbSavExtHdr;
		private AlvaVel.Viewer SavSlide;
		private AlvaVel.Viewer SmbSavLstSld;
		private Button SmbSavBtn;
		private Button SmbSavCanBtn;
		public PictureBox SmbSavLstPic;
		private ImageList imageList1;

		/// <summary>
		/// The arguments go into static properties, so every instance of this form sees the values
		/// from the most recent construction.
		/// </summary>
		public SmbSav(short sSmbScale, string strSelDir, string  strSavImgFil)
		{
			InitializeComponent();
			SmbScale = sSmbScale;
			SelDir = strSelDir;
			SavImgFil = strSavImgFil;
		}

		/// <summary>
		/// 1 means symbol registration and 2 parts registration, which sets the title and which
		/// folder setting Save stores; any other value means a drawing name prompt.
		/// </summary>
		public static short SmbScale { get; set; } = 0;
		public static string SelDir { get; set; } = "";
		public static string SavImgFil { get; set; } = "";
		public static int TreeIndx { get; set; } = 0;
		/// <summary>
		/// True when the last clicked node's drive answered GetDiskFreeSpace; double-click
		/// expansion runs only then.
		/// </summary>
		public static bool NodClk { get; set; } = false;

		private void SmbSav_Activated(object sender, EventArgs e)
		{
			SmbSavName.Focus();
		}

		/// <summary>
		/// True while code adds or expands nodes, so the expand and collapse handlers leave the
		/// icons alone.
		/// </summary>
		private bool TreeBgn = true;
		private void SmbSav_Load(object sender, EventArgs e)
		{
			TreeBgn = true;
			SavTreeSet();
			SavTreeFirst();
			if (SmbScale == 1)
			{
				Text = "記号登録";
			}
			else if (SmbScale == 2)
			{
				Text = "部品登録";
			}
			else
			{
				Text = "図面名入力";
			}
			SmbSavInit();
			TreeBgn = false;
		}

		private void SmbSavInit()
		{
			SmbSavBtn.Visible = true;
			SmbSavName.Visible = true;
			SmbSavNameHdr.Visible = true;
			SmbSavExtHdr.Visible = true;
			SmbSavFileLst.Visible = true;
			SavSlide.Visible = true;
			SetFileList(SelDir);
			if (File.Exists(SavImgFil))
			{
				SavSlide.FileName = SavImgFil;
				SavSlide.Visible = true;
			}
			SmbSavLstPic.Visible = true;
		}

		/// <summary>
		/// Walks SelDir from the left. For "C:\A\B\", the trailing backslash is dropped. The first
		/// separator gives "C:", which is widened to "C:\" to list the drive, and node "C:\"
		/// receives its subfolders. Next, "C:\A" fills node "C:\A\". With no separator left, node
		/// "C:\A\B\" is selected and SelDir becomes "C:\A\B\" again. If a node is missing, the loop
		/// stops and SelDir keeps its value.
		/// </summary>
		private void SavTreeFirst()
		{
			int itmp = 0;
			int iFind = 0;
			string strSearchString = null;
			string strTemp = null;

			strSearchString = SelDir;
			if (string.IsNullOrEmpty(strSearchString))
			{
				return;
			}
			if (strSearchString.EndsWith("\\"))
			{
				strSearchString = strSearchString.RemoveLast();
			}

			itmp = 0;
			while (true)
			{
				iFind = strSearchString.IndexOfAny(new[] { '\\', Path.DirectorySeparatorChar }, itmp);
				if ((iFind == - 1))
				{
					strTemp = strSearchString + "\\";
					// Node keys are full paths ending in a backslash, as built in SavTreeSet and
					// below; Find ignores their case.
					TreeNode[] treeNodeFind = SmbSavTreeView.Nodes.Find(strTemp.ToUpper(), true);
					if (treeNodeFind == null || treeNodeFind.Count() < 1)
					{
						break;
					}
					TreeNode tnode = treeNodeFind.First();
					tnode.ImageIndex = 0;
					SelDir = strSearchString + "\\";
					SmbSavTreeView.SelectedNode = tnode;
					return;
				}
				else
				{
					// "\\"のまえまでのディレクトリを
					itmp = iFind + 1;
					strTemp = strSearchString.Mid(0, iFind);
					string strResult = strTemp;
					// A bare "C:" would mean that drive's current directory, so the root backslash
					// is added before listing.
					if (strResult.Length == 2 && strResult.EndsWith(":"))
					{
						strResult = strResult + "\\";
					}
					// This machine's one root, "/", stands before the first separator.
					if (strResult == "")
					{
						strResult = Path.DirectorySeparatorChar.ToString();
					}
					// Only folders whose attributes are exactly Directory, or Directory plus
					// ReadOnly, are kept, so hidden or system folders are left out.
					var dirs = (new System.IO.DirectoryInfo(strResult).GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly)).Where((DirectoryInfo b) => b.Attributes == FileAttributes.Directory || b.Attributes == (FileAttributes.ReadOnly | FileAttributes.Directory));
					if ((dirs != null))
					{
						TreeNode[] treeNodeFind2 = SmbSavTreeView.Nodes.Find(strTemp == "" ? strResult : strTemp.ToUpper() + "\\", true);
						if ((treeNodeFind2 != null) && treeNodeFind2.Count() >= 1)
						{
							TreeNode tnode = treeNodeFind2.First();
							if ((tnode != null))
							{
								tnode.Expand();
								foreach (DirectoryInfo subDir in dirs)
								{
									// Child keys are the full path plus a backslash, the form that
									// the next pass and the final Find look up.
									tnode.Nodes.Add(subDir.FullName + "\\", subDir.Name).ImageIndex = 1;
								}
							}
						}
					}
				}
			}
		}

		private void SavTreeSet()
		{
			SmbSavTreeView.ImageList = this.imageList1;
			// Each drive string, for example "C:\", becomes a root node keyed by its uppercase
			// form.
			foreach (string stDirs in Directory.GetLogicalDrives())
			{
				SmbSavTreeView.Nodes.Add(stDirs.ToUpper(), stDirs).ImageIndex = 1;
			}
		}

		private void SmbSav_Resize(object sender, EventArgs e)
		{
			// Reasserts topmost z-order on every resize; the NOSIZE and NOMOVE flags make the zero
			// size and position arguments ignored.
			Program.SetWindowPos(Handle.ToInt32(), Program.HWND_TOPMOST, 0, 0, 0, 0, Program.SWP_NOSIZE | Program.SWP_NOMOVE);
		}

		private void SmbSavName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SmbSavBtn_Click(SmbSavBtn, new EventArgs());
			}
		}

		private void SmbSavTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if (!TreeBgn)
			{
				e.Node.ImageIndex = 1;
			}
		}

		private void SmbSavTreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (!TreeBgn)
			{
				e.Node.ImageIndex = 0;
			}
		}

		private void SmbSavTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			int iSectors = 0;
			int iBytes = 0;
			int iFreeClusters = 0;
			int iTotalClusters = 0;
			// Only the first character of the node key is used, so the drive holding the folder is
			// checked, for example "D:\" for "D:\WORK\". A zero return, as for a drive that is not
			// ready, makes the click do nothing.
			int nRet = Program.GetDiskFreeSpace(e.Node.Name.ToString().Left(1) + ":\\", ref iSectors, ref iBytes, ref iFreeClusters, ref iTotalClusters);
			if (nRet == 0)
			{
				NodClk = false;
			}
			else
			{
				NodClk = true;
			}
			if (NodClk)
			{
				// The current folder's node, when the tree holds it, gets its closed icon back.
				TreeNode[] treeNodeFind = SmbSavTreeView.Nodes.Find(SelDir.ToUpper(), true);
				if (treeNodeFind != null && treeNodeFind.Count() >= 1)
				{
					treeNodeFind.First().ImageIndex = 1;
				}
				// SelDir takes the node key, which already ends in a backslash, and the old
				// folder's preview is cleared.
				TreeIndx = e.Node.Index;
				SelDir = e.Node.Name;
				SetFileList(SelDir);
				SmbSavLstSld.FileName = "";
				if (!(SmbSavLstPic.Image == null))
				{
					SmbSavLstPic.Image.Dispose();
					SmbSavLstPic.Image = null;
				}
			}
		}

		private void SmbSavTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Subfolders are read only while the node has no children, so a node is never filled
			// twice.
			if (e.Node.GetNodeCount(false) == 0 && NodClk)
			{
				TreeBgn = true;
				var dirs = new System.IO.DirectoryInfo(e.Node.Name).GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly).Where((DirectoryInfo b) => b.Attributes == FileAttributes.Directory || b.Attributes == (FileAttributes.ReadOnly | FileAttributes.Directory));
				if (dirs == null)
				{
					return;
				}

				TreeNode ndParent = e.Node;
				foreach (DirectoryInfo subDir in dirs)
				{
					ndParent.Nodes.Add(subDir.FullName + "\\", subDir.Name).ImageIndex = 1;
				}
				// TreeBgn is cleared before Expand so that AfterExpand gives the node the
				// open-folder icon.
				TreeBgn = false;
				ndParent.Expand();
			}
		}

		private void SmbSavCanBtn_Click(object sender, EventArgs e)
		{
			// The caller learns the outcome only through these settings; an empty RETPATH with
			// SAVRET "0" means cancelled.
			VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "RETPATH", "");
			VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "SAVRET", "0");
			Close();
		}

		private void SmbSavBtn_Click(object sender, EventArgs e)
		{
			string strMsg = SmbSavName.Text + ".DWG はすでに存在します\r\n上書きしますか？";
			if (string.IsNullOrEmpty(SmbSavName.Text))
			{
				MessageBox.Show("ファイル名を入力してください。", Text);
				SmbSavName.Focus();
				return;
			}
			// This assumes SelDir ends with a backslash. For example, "C:\A\" plus "x" gives
			// "C:\A\x.DWG". As on Windows, an existing "x.dwg" counts too.
			if (!Directory.EnumerateFiles(SelDir).Any(f => Path.GetFileName(f).CompareNoCase(SmbSavName.Text + ".DWG")))
			{
				string strPath = SelDir + SmbSavName.Text + ".DWG";
				VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "RETPATH", strPath);
				VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "SAVRET", "1");
				if (SmbScale == 1)
				{
					VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "SymBolDir", SelDir);
				}
				else if (SmbScale == 2)
				{
					VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "PartsDir", SelDir);
				}
				Close();
				return;
			}

			if (MessageBox.Show(strMsg, Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				string strPath = SelDir + SmbSavName.Text + ".DWG";
				VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "RETPATH", strPath);
				VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "SAVRET", "1");
				if (SmbScale == 1)
				{
					VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "SymBolDir", SelDir);
				}
				else if (SmbScale == 2)
				{
					VBSubst.SaveSetting("BricsSekkeiya21\\ASKSMBSEL", "Settings", "PartsDir", SelDir);
				}
				Close();
			}

		}

		private void SmbSavFileLst_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The slide viewer and the picture box cover the same rectangle. The picture box shows
			// by default, and the viewer is brought to the front only when a .sld file exists.
			SmbSavLstSld.Visible = false;
			if (!(SmbSavLstPic.Image == null))
			{
				SmbSavLstPic.Image.Dispose();
				SmbSavLstPic.Image = null;
			}
			SmbSavLstPic.Visible = true;

			object oItem = SmbSavFileLst.SelectedItem;
			if (oItem == null)
			{
				return;
			}

			string strBefore = oItem.ToString();
			string strPath = FunctionClass.PathCombine(SelDir,strBefore);
			// Preview sources are tried in order: a .sld slide beside the drawing, then a .wwf
			// image, then a bitmap read from the DWG itself.
			string strPath1 = Path.ChangeExtension(strPath, "sld");
			if (File.Exists(strPath1))
			{
				SmbSavLstSld.FileName = strPath1;
				SmbSavLstSld.BringToFront();
				SmbSavLstSld.Visible = true;
			}
			else if (File.Exists(Path.ChangeExtension(strPath, "wwf")))
			{
				SmbSavLstPic.Image = Image.FromFile(Path.ChangeExtension(strPath, "wwf"));
			}
			else
			{
				Image objImage = Program.GetBitmapFromDwgFile(strPath);
				if (!(objImage == null))
				{
					Bitmap objBmp = new Bitmap(objImage);
					Bitmap objTemp = new Bitmap(SmbSavLstPic.Width, SmbSavLstPic.Height);
					Graphics g = Graphics.FromImage(objTemp);

					// Swapping white and black gives the DWG bitmap light lines on black, like the
					// slide previews.
					ColorMap[] objCmap = { new ColorMap(), new ColorMap() };
					//背景を設定
					objCmap[0].OldColor = Color.White;
					objCmap[0].NewColor = Color.Black;
					//前景を設定
					objCmap[1].OldColor = Color.Black;
					objCmap[1].NewColor = Color.White;
					ImageAttributes atr = new ImageAttributes();
					atr.SetRemapTable(objCmap);
					g.DrawImage(objBmp, 0, 0);
					// The remapped image is stretched to the box size and covers the unscaled copy
					// drawn just before.
					g.DrawImage(objBmp, new Rectangle(0, 0, SmbSavLstPic.Width, SmbSavLstPic.Height), 0, 0, objBmp.Width, objBmp.Height, GraphicsUnit.Pixel, atr);
					g.Dispose();
					atr.Dispose();
					objBmp.Dispose();
					objImage.Dispose();

					SmbSavLstPic.Image = objTemp;
				}
			}
			// Every listed name ends in the four-character ".dwg" from SetFileList, so "PART1.dwg"
			// puts "PART1" in the name box.
			SmbSavName.Text = strBefore.Mid(0, strBefore.Length-4);
		}

		private void SetFileList(string strDir)
		{
			SmbSavFileLst.Items.Clear();
			// Only file names are listed, not paths; the extension test ignores case, and the
			// ListBox sorts the entries.
			foreach (string stFilName in Directory.EnumerateFiles(strDir).Where(f => Path.GetExtension(f).CompareNoCase(".dwg")))
			{
				SmbSavFileLst.Items.Add(new FileInfo(stFilName).Name);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// In imageList1, index 0 is the open-folder icon and index 1 the closed one, matching the
		/// ImageIndex values the tree handlers set. SmbSavLstSld and SmbSavLstPic share one
		/// location and size.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmbSav));
			this.SmbSavTreeView = new TreeView();
			this.SmbSavFileLst = new ListBox();
			this.SmbSavNameHdr = new Label();
			this.SmbSavName = new TextBox();
			this.SmbSavExtHdr = new Label();
			this.SavSlide = new AlvaVel.Viewer();
			this.SmbSavLstSld = new AlvaVel.Viewer();
			this.SmbSavBtn = new Button();
			this.SmbSavCanBtn = new Button();
			this.SmbSavLstPic = new PictureBox();
			this.imageList1 = new ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SmbSavLstPic)).BeginInit();
			this.SuspendLayout();
			//
			// SmbSavTreeView
			//
			this.SmbSavTreeView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
			this.SmbSavTreeView.HideSelection = false;
			this.SmbSavTreeView.Location = new Point(9, 10);
			this.SmbSavTreeView.Margin = new Padding(3, 4, 3, 4);
			this.SmbSavTreeView.Name = "SmbSavTreeView";
			this.SmbSavTreeView.ShowPlusMinus = false;
			this.SmbSavTreeView.Size = new Size(234, 464);
			this.SmbSavTreeView.TabIndex = 0;
			this.SmbSavTreeView.AfterCollapse += new TreeViewEventHandler(this.SmbSavTreeView_AfterCollapse);
			this.SmbSavTreeView.AfterExpand += new TreeViewEventHandler(this.SmbSavTreeView_AfterExpand);
			this.SmbSavTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.SmbSavTreeView_NodeMouseClick);
			this.SmbSavTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.SmbSavTreeView_NodeMouseDoubleClick);
			//
			// SmbSavFileLst
			//
			this.SmbSavFileLst.FormattingEnabled = true;
			this.SmbSavFileLst.HorizontalScrollbar = true;
			this.SmbSavFileLst.ItemHeight = 15;
			this.SmbSavFileLst.Location = new Point(259, 320);
			this.SmbSavFileLst.Margin = new Padding(3, 4, 3, 4);
			this.SmbSavFileLst.Name = "SmbSavFileLst";
			this.SmbSavFileLst.Size = new Size(150, 154);
			this.SmbSavFileLst.Sorted = true;
			this.SmbSavFileLst.TabIndex = 1;
			this.SmbSavFileLst.SelectedIndexChanged += new EventHandler(this.SmbSavFileLst_SelectedIndexChanged);
			//
			// SmbSavNameHdr
			//
			this.SmbSavNameHdr.Location = new Point(251, 20);
			this.SmbSavNameHdr.Name = "SmbSavNameHdr";
			this.SmbSavNameHdr.Size = new Size(61, 18);
			this.SmbSavNameHdr.TabIndex = 2;
			this.SmbSavNameHdr.Text = "ファイル名";
			//
			// SmbSavName
			//
			this.SmbSavName.Location = new Point(321, 16);
			this.SmbSavName.Margin = new Padding(3, 4, 3, 4);
			this.SmbSavName.Name = "SmbSavName";
			this.SmbSavName.Size = new Size(228, 23);
			this.SmbSavName.TabIndex = 3;
			this.SmbSavName.KeyDown += new KeyEventHandler(this.SmbSavName_KeyDown);
			//
			// SmbSavExtHdr
			//
			this.SmbSavExtHdr.Location = new Point(555, 20);
			this.SmbSavExtHdr.Name = "SmbSavExtHdr";
			this.SmbSavExtHdr.Size = new Size(57, 17);
			this.SmbSavExtHdr.TabIndex = 4;
			this.SmbSavExtHdr.Text = "．ＤＷＧ";
			//
			// SavSlide
			//
			this.SavSlide.BackColor = Color.Black;
			this.SavSlide.FileName = "";
			this.SavSlide.Location = new Point(257, 53);
			this.SavSlide.Margin = new Padding(3, 4, 3, 4);
			this.SavSlide.Name = "SavSlide";
			this.SavSlide.Size = new Size(366, 253);
			this.SavSlide.TabIndex = 5;
			//
			// SmbSavLstSld
			//
			this.SmbSavLstSld.BackColor = Color.Black;
			this.SmbSavLstSld.FileName = "";
			this.SmbSavLstSld.Location = new Point(419, 320);
			this.SmbSavLstSld.Margin = new Padding(3, 4, 3, 4);
			this.SmbSavLstSld.Name = "SmbSavLstSld";
			this.SmbSavLstSld.Size = new Size(204, 137);
			this.SmbSavLstSld.TabIndex = 10;
			//
			// SmbSavBtn
			//
			this.SmbSavBtn.Location = new Point(167, 490);
			this.SmbSavBtn.Name = "SmbSavBtn";
			this.SmbSavBtn.Size = new Size(124, 31);
			this.SmbSavBtn.TabIndex = 11;
			this.SmbSavBtn.Text = "保存実行";
			this.SmbSavBtn.UseVisualStyleBackColor = true;
			this.SmbSavBtn.Click += new EventHandler(this.SmbSavBtn_Click);
			//
			// SmbSavCanBtn
			//
			this.SmbSavCanBtn.Location = new Point(364, 490);
			this.SmbSavCanBtn.Name = "SmbSavCanBtn";
			this.SmbSavCanBtn.Size = new Size(113, 30);
			this.SmbSavCanBtn.TabIndex = 12;
			this.SmbSavCanBtn.Text = "キャンセル";
			this.SmbSavCanBtn.UseVisualStyleBackColor = true;
			this.SmbSavCanBtn.Click += new EventHandler(this.SmbSavCanBtn_Click);
			//
			// SmbSavLstPic
			//
			this.SmbSavLstPic.BackColor = Color.Black;
			this.SmbSavLstPic.BorderStyle = BorderStyle.Fixed3D;
			this.SmbSavLstPic.Location = new Point(419, 320);
			this.SmbSavLstPic.Name = "SmbSavLstPic";
			this.SmbSavLstPic.Size = new Size(204, 137);
			this.SmbSavLstPic.SizeMode = PictureBoxSizeMode.StretchImage;
			this.SmbSavLstPic.TabIndex = 13;
			this.SmbSavLstPic.TabStop = false;
			this.SmbSavLstPic.Visible = false;
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "OpenFolder.ico");
			this.imageList1.Images.SetKeyName(1, "CloseFolder.ico");
			//
			// SmbSav
			//
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(640, 531);
			this.Controls.Add(this.SmbSavCanBtn);
			this.Controls.Add(this.SmbSavBtn);
			this.Controls.Add(this.SavSlide);
			this.Controls.Add(this.SmbSavExtHdr);
			this.Controls.Add(this.SmbSavName);
			this.Controls.Add(this.SmbSavNameHdr);
			this.Controls.Add(this.SmbSavFileLst);
			this.Controls.Add(this.SmbSavTreeView);
			this.Controls.Add(this.SmbSavLstSld);
			this.Controls.Add(this.SmbSavLstPic);
			this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SmbSav";
			this.ShowIcon = false;
			this.Text = "シンボル登録";
			this.Activated += new EventHandler(this.SmbSav_Activated);
			this.Load += new EventHandler(this.SmbSav_Load);
			this.Resize += new EventHandler(this.SmbSav_Resize);
			((System.ComponentModel.ISupportInitialize)(this.SmbSavLstPic)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
