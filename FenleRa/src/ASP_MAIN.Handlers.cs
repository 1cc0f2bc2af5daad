/*
 * The event handlers of the symbol-choosing form: opening or cancelling, showing and resizing its
 * panes, browsing the folder tree and entry list, and editing entries and folders. A tree node's
 * key is "Nod" or "Nd2" plus a folder ID. NodeDB reads the prefix to choose the database, and
 * NodeID reads the digits as the FolderTable ID. Every edit opens the database, gets FolderTable
 * and PDFFileTable recordsets, and finds rows by scanning them with SeekRow, SeekEntry and LastID.
 * It closes the recordsets before the database. The handlers share state through fields (OkCan,
 * EscKey, SplitDrag, CutNode, CopyFlg, TreeLast) and through Program's TreePos, Tree2nd and
 * SelPDFName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DAO;
using TVDccl;
using VBLib;

namespace FenleRa
{
	public partial class ASP_MAIN : Form
	{
		#region フォーム

		private void ASP_MAIN_Load(object sender, EventArgs e)
		{
			// Saved sizes must be read before SizeControls lays out the panes with them.
			ReadGUISizeData();
			SizeControls();
			// The ツール conversion is offered only when ExecMode is 3.
			AspMnuPopTool.Visible = Program.ExecMode == 3;
			// With AspalFlg set and no existing user database, one is created, and its name is
			// read back from the UsrDB setting before the tree is built from it.
			if (Program.AspalFlg && (string.IsNullOrEmpty(Program.AspDBNam) || !File.Exists(Program.AspDBNam)))
			{
				UsrDBCreate();
				Program.AspDBNam = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrDB", "");
			}
			GetTreeViewDtl();
		}

		private void ASP_MAIN_FormClosed(object sender, FormClosedEventArgs e)
		{
			// LastPDF also names the entry whose values ASP_VEDT's OK remembered: an entry opened
			// from here leaves it to ASP_VEDT, so the entry does not get another one's values.
			string LastKey = Program.AspalFlg ? "UsrLastPDF" : "LastPDF";
			// The value is read before WriteGUISizeData runs. When OkCan is set, this same value
			// is written back afterwards.
			string LastPDF = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", LastKey, "");
			WriteGUISizeData();
			if (OkCan)
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", LastKey, LastPDF);
		}

		/// <summary>
		/// Mono ends a label edit by Escape as it ends an unchanged one by Enter, with no label:
		/// the last key tells them apart.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// This runs for every command key, so EscKey stays true only until the next key;
			// AspTreeView_AfterLabelEdit reads it.
			EscKey = keyData == Keys.Escape;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void ASP_MAIN_Activated(object sender, EventArgs e)
		{
			// Runs each time the form is activated, not only on first show.
			Program.SetWindowPos(Handle, -1, 0, 0, 0, 0, 3);
		}

		#endregion

		#region 開く・ｷｬﾝｾﾙ

		/// <summary>With an entry chosen, closes so that Program opens it in ASP_VEDT.</summary>
		private void AspOpen()
		{
			// SelPDFName is filled by AspPdfList_SelectedIndexChanged; without a list selection
			// and a found entry nothing happens and the form stays open.
			if (AspPdfList.SelectedIndex < 0 || string.IsNullOrEmpty(Program.SelPDFName)) return;
			OkCan = true;
			Close();
		}

		/// <summary>Closes with nothing chosen, told to the caller as ASP_VEDT's cancel tells it.</summary>
		private void AspCancel()
		{
			// The file is overwritten, not appended (false), in code page 932, so it always holds
			// this one line after a cancel.
			using (StreamWriter fp_ = new StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, Encoding.GetEncoding(932)))
			{
				fp_.WriteLine("NO SELECT");
			}
			// OkCan false also keeps ASP_MAIN_FormClosed from writing the LastPDF setting back.
			Program.SelectVar = false;
			OkCan = false;
			Close();
		}

		private void AspMnuFileOpen_Click(object sender, EventArgs e) { AspOpen(); }
		private void AspMnuFileCan_Click(object sender, EventArgs e) { AspCancel(); }
		private void AspPdfList_DoubleClick(object sender, EventArgs e) { AspOpen(); }

		private void AspToolbar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == Tbar_Open)
				AspOpen();
			else if (e.ClickedItem == Tbar_Cansel)
				AspCancel();
		}

		private void AspPDFSlide_LButtonDown(object sender, EventArgs e)
		{
			// Only arms the open; AspPDFSlide_LButtonUp acts only when this press came first.
			PDFSlideClick = true;
		}

		private void AspPDFSlide_LButtonUp(object sender, EventArgs e)
		{
			// A release with no matching press on the viewer is ignored, and the flag is cleared
			// so one press opens once.
			if (!PDFSlideClick) return;
			PDFSlideClick = false;
			AspOpen();
		}

		#endregion

		#region 表示

		private void AspMnuDispTB_Click(object sender, EventArgs e)
		{
			// The check mark is the stored state; the toolbar follows it, and SizeControls
			// relayouts the panes around the changed height.
			AspMnuDispTB.Checked = !AspMnuDispTB.Checked;
			AspToolbar.Visible = AspMnuDispTB.Checked;
			SizeControls();
		}

		private void AspMnuDispSB_Click(object sender, EventArgs e)
		{
			AspMnuDispSB.Checked = !AspMnuDispSB.Checked;
			AspStatusBar.Visible = AspMnuDispSB.Checked;
			SizeControls();
		}

		// A splitter is dragged as a ghost bar (the Pic); the splitter (the Img) moves on mouse up.
		private void Split_MouseDown(PictureBox img, PictureBox pic)
		{
			// The ghost bar starts exactly over the splitter and is raised above the frames so it
			// stays visible while dragged.
			pic.Bounds = img.Bounds;
			pic.Visible = true;
			pic.BringToFront();
			// SplitDrag names the ghost of the drag in progress; Move and Up ignore events for any
			// other pair.
			SplitDrag = pic;
		}

		private void Split_MouseMove(PictureBox img, PictureBox pic, MouseEventArgs e)
		{
			if (SplitDrag != pic) return;
			// SizeNS marks the vertical splitter. e holds coordinates relative to img, so adding
			// img's position gives the parent's. For example, img.Left 162 and e.X -20 put the
			// ghost at Left 142.
			if (img.Cursor == Cursors.SizeNS)
				pic.Top = e.Y + img.Top;
			else
				pic.Left = e.X + img.Left;
		}

		private void Split_MouseUp(PictureBox img, PictureBox pic)
		{
			if (SplitDrag != pic) return;
			// The splitter jumps to the ghost's last spot only on release, so panes are relaid
			// once, not on every move.
			img.Location = pic.Location;
			pic.Visible = false;
			SplitDrag = null;
			// This marks that a splitter was moved by hand before SizeControls lays the panes out
			// again.
			SplitChg = true;
			SizeControls();
		}

		private void SplitImg_MouseDown(object sender, MouseEventArgs e) { Split_MouseDown(SplitImg, SplitPic); }
		private void SplitImg_MouseMove(object sender, MouseEventArgs e) { Split_MouseMove(SplitImg, SplitPic, e); }
		private void SplitImg_MouseUp(object sender, MouseEventArgs e) { Split_MouseUp(SplitImg, SplitPic); }
		private void TreeImg_MouseDown(object sender, MouseEventArgs e) { Split_MouseDown(TreeImg, TreePic); }
		private void TreeImg_MouseMove(object sender, MouseEventArgs e) { Split_MouseMove(TreeImg, TreePic, e); }
		private void TreeImg_MouseUp(object sender, MouseEventArgs e) { Split_MouseUp(TreeImg, TreePic); }
		private void PDFImg_MouseDown(object sender, MouseEventArgs e) { Split_MouseDown(PDFImg, PdfPic); }
		private void PDFImg_MouseMove(object sender, MouseEventArgs e) { Split_MouseMove(PDFImg, PdfPic, e); }
		private void PDFImg_MouseUp(object sender, MouseEventArgs e) { Split_MouseUp(PDFImg, PdfPic); }

		#endregion

		#region ツリー・一覧

		private void AspTreeView_BeforExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Children are loaded only when a node is about to expand. The prefix picks the loader
			// for the first or second database, and other keys load nothing.
			short OyaID = NodeID(e.Node);
			if (e.Node.Name.StartsWith("Nod"))
				GetSubTree(ref OyaID);
			else if (e.Node.Name.StartsWith("Nd2"))
				GetSubTre2nd(OyaID);
		}

		private void AspTreeView_Expand(object sender, TreeViewEventArgs e)
		{
			// Image index 1 is the open-folder icon and 0 the closed one, as the image list orders
			// them.
			e.Node.ImageIndex = 1;
		}

		private void AspTreeView_Collapse(object sender, TreeViewEventArgs e)
		{
			e.Node.ImageIndex = 0;
		}

		private void AspTreeView_NodeClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Right clicks are handled in AspTreeView_MouseDownEvent, so only the left button
			// selects here.
			if (e.Button != MouseButtons.Left) return;
			AspTreeView.SelectedNode = e.Node;
			TreeLast = e.Node.Name;
			AspTreeView_Select();
		}

		private void AspTreeView_MouseDownEvent(object sender, MouseEventArgs e)
		{
			TreeNode Node = AspTreeView.GetNodeAt(e.Location);
			// A right click selects the node under the pointer first, so the context menu acts on
			// that node and not on the old selection.
			if (e.Button != MouseButtons.Right || Node == null) return;
			AspTreeView.SelectedNode = Node;
			TreeLast = Node.Name;
			AspTreeView_Select();
		}

		private void AspTreeView_MouseUpEvent(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && AspTreeView.SelectedNode != null)
				AspMnuPop.DropDown.Show(AspTreeView, e.Location);
		}

		private void AspPdfList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AspPdfList.SelectedIndex < 0) return;
			// Program.Tree2nd chooses the database of the current folder, Program.TreePos its ID.
			Database AspDB = DBFunc.GetDB(Program.Tree2nd ? Program._2ndDBNam : Program.AspDBNam, 0);
			if (AspDB == null) return;
			Recordset PdfRst = DBFunc.GetRecordset(ref AspDB, "PDFFileTable");
			// When no entry of that name is found, SelPDFName and the preview keep their previous
			// values.
			if (PdfRst != null && SeekEntry(PdfRst, Program.TreePos, AspPdfList.SelectedItem.ToString()))
			{
				// The table stores paths relative to CmdLin, so the prefix is added back here.
				Program.SelPDFName = Program.CmdLin + PdfRst.Fields["PDFFileName"].Value;
				AspPDFSlide.FileName = Program.CmdLin + PdfRst.Fields["SLDFileName"].Value;
			}
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseDB(ref AspDB);
		}

		private void AspPdfList_MouseDown(object sender, MouseEventArgs e)
		{
			// IndexFromPoint gives -1 away from any item, so a right click on empty space keeps
			// the selection.
			int Index = AspPdfList.IndexFromPoint(e.Location);
			if (e.Button == MouseButtons.Right && Index >= 0)
				AspPdfList.SelectedIndex = Index;
		}

		private void AspPdfList_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				AspMnuEdit.DropDown.Show(AspPdfList, e.Location);
		}

		#endregion

		#region 編集（シンボル）

		/// <summary>Adds a .PDF of the data folder, chosen with Asp_FileFrm, to the selected folder.</summary>
		private void AspMnuEditAdd_Click(object sender, EventArgs e)
		{
			// TreeLast is empty until a folder has been clicked, so no folder is chosen to add to.
			if (string.IsNullOrEmpty(TreeLast)) return;
			Asp_FileFrm frmFDialog = new Asp_FileFrm();
			frmFDialog.FilePattern = "*.PDF";
			frmFDialog.Text = "PDFファイル選択";
			frmFDialog.ShowDialog();
			if (string.IsNullOrEmpty(Program.SelAspFile)) return;

			// The file is assumed to lie under CmdLin. For example, CmdLin "D:\Data\" and
			// "D:\Data\sym\A.PDF" give "sym\A.PDF", name "A" and slide "sym\A.SLD".
			string PdfFile = Program.SelAspFile.Substring(Program.CmdLin.Length);
			Database AspDB = DBFunc.GetDB(Program.Tree2nd ? Program._2ndDBNam : Program.AspDBNam, 0);
			if (AspDB == null) return;
			Recordset PdfRst = DBFunc.GetRecordset(ref AspDB, "PDFFileTable");
			if (PdfRst != null)
			{
				PdfRst.AddNew();
				PdfRst.Fields["FolderID"].Value = Program.TreePos;
				PdfRst.Fields["PDFName"].Value = Path.GetFileNameWithoutExtension(PdfFile);
				PdfRst.Fields["PDFFileName"].Value = PdfFile;
				PdfRst.Fields["SLDFileName"].Value = Path.ChangeExtension(PdfFile, "SLD");
				PdfRst.Update();
			}
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseDB(ref AspDB);
			// The list is read again so the new entry shows.
			AspPdfList_Set();
		}

		private void AspMnuEditDel_Click(object sender, EventArgs e)
		{
			if (AspPdfList.SelectedIndex < 0) return;
			if (MessageBox.Show(AspPdfList.SelectedItem + " を削除してよろしいですか", "ASPAL2", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			Database AspDB = DBFunc.GetDB(Program.Tree2nd ? Program._2ndDBNam : Program.AspDBNam, 0);
			if (AspDB == null) return;
			Recordset PdfRst = DBFunc.GetRecordset(ref AspDB, "PDFFileTable");
			// SeekEntry stops at the first match, so only one row is deleted even when names
			// repeat in the folder.
			if (PdfRst != null && SeekEntry(PdfRst, Program.TreePos, AspPdfList.SelectedItem.ToString()))
				PdfRst.Delete();
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseDB(ref AspDB);
			AspPdfList_Set();
		}

		/// <summary>Opens the selected entry in ASP_VEDT in table-edit mode.</summary>
		private void AspMnuEditEdt_Click(object sender, EventArgs e)
		{
			if (AspPdfList.SelectedIndex < 0 || string.IsNullOrEmpty(Program.SelPDFName)) return;
			short Mode = Program.ExecMode;
			// ExecMode is switched to 3 only while the dialog is open, then restored, so the rest
			// of the form sees its own mode.
			Program.ExecMode = 3;
			new ASP_VEDT().ShowDialog(this);
			Program.ExecMode = Mode;
		}

		#endregion

		#region 編集（フォルダ）

		/// <summary>A new sub-folder of the selected one, named by editing its label.</summary>
		private void AspMnuPopAdd_Click(object sender, EventArgs e)
		{
			TreeNode Parent = AspTreeView.SelectedNode;
			if (Parent == null) return;
			// Expanding first loads and shows the existing children, so the new node appears among
			// them.
			Parent.Expand();
			// The empty key "" is what marks the node as new in AspTreeView_AfterLabelEdit.
			TreeNode Node = Parent.Nodes.Add("", "新しいフォルダ", 0, 1);
			// An Escape pressed before this edit must not count as cancelling it.
			EscKey = false;
			AspTreeView.LabelEdit = true;
			Node.BeginEdit();
		}

		/// <summary>Renames the selected folder by editing its label.</summary>
		private void AspMnuPopEdt_Click(object sender, EventArgs e)
		{
			if (AspTreeView.SelectedNode == null) return;
			AspTreeView.LabelEdit = true;
			AspTreeView.SelectedNode.BeginEdit();
		}

		/// <summary>
		/// Stores the edited label: a node without a name is the new folder of 新規登録, any other
		/// is renamed. A cancelled edit of a new folder removes it; an unchanged one keeps its name.
		/// </summary>
		private void AspTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			AspTreeView.LabelEdit = false;
			bool NewNode = string.IsNullOrEmpty(e.Node.Name);
			// A typed label wins. With no label, a new node cancelled by Escape gets null and is
			// removed. A new node closed unchanged by Enter keeps "新しいフォルダ", and an existing node
			// keeps its text.
			string FolderName = e.Label ?? (NewNode && EscKey ? null : e.Node.Text);
			if (string.IsNullOrEmpty(FolderName))
			{
				e.CancelEdit = true;
				if (NewNode) e.Node.Remove();
				return;
			}
			TreeNode Folder = NewNode ? e.Node.Parent : e.Node;
			Database AspDB = DBFunc.GetDB(NodeDB(Folder), 0);
			if (AspDB == null) return;
			Recordset FolderRst = DBFunc.GetRecordset(ref AspDB, "FolderTable");
			if (FolderRst != null)
			{
				if (NewNode)
				{
					FolderRst.AddNew();
					FolderRst.Fields["ParentID"].Value = NodeID(Folder);
					FolderRst.Fields["SLDFileName"].Value = "";
					FolderRst.Fields["FolderName"].Value = FolderName;
					FolderRst.Update();
					// The new key keeps the parent's database prefix; parent "Nod5" and new row ID
					// 12 give "Nod12".
					e.Node.Name = Folder.Name.Substring(0, 3) + LastID(FolderRst);
				}
				else if (SeekRow(FolderRst, "ID", NodeID(Folder)))
				{
					FolderRst.Edit();
					FolderRst.Fields["FolderName"].Value = FolderName;
					FolderRst.Update();
				}
			}
			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref AspDB);
		}

		/// <summary>Removes the selected folder with its sub-folders and all their entries.</summary>
		private void AspMnuPopDel_Click(object sender, EventArgs e)
		{
			TreeNode Node = AspTreeView.SelectedNode;
			if (Node == null) return;
			if (MessageBox.Show(Node.Text + " を削除してよろしいですか", "ASPAL2", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			Database AspDB = DBFunc.GetDB(NodeDB(Node), 0);
			if (AspDB == null) return;
			Recordset FolderRst = DBFunc.GetRecordset(ref AspDB, "FolderTable");
			Recordset PdfRst = DBFunc.GetRecordset(ref AspDB, "PDFFileTable");
			if (FolderRst != null && PdfRst != null)
				DelFolder(FolderRst, PdfRst, NodeID(Node));
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref AspDB);
			// A top-level folder has no parent, so TreeLast keeps its old value and the selection
			// becomes null.
			if (Node.Parent != null)
				TreeLast = Node.Parent.Name;
			// The folder shown is the one highlighted.
			AspTreeView.SelectedNode = Node.Parent;
			Node.Remove();
			AspTreeView_Select();
		}

		private void DelFolder(Recordset FolderRst, Recordset PdfRst, int FolderID)
		{
			List<int> Children = new List<int>();
			// Child IDs are collected before recursing, because the recursive calls move the same
			// FolderRst cursor.
			for (FolderRst.MoveFirst(); !FolderRst.EOF; FolderRst.MoveNext())
			{
				if (Convert.ToInt32(FolderRst.Fields["ParentID"].Value) == FolderID)
					Children.Add(Convert.ToInt32(FolderRst.Fields["ID"].Value));
			}
			foreach (int Child in Children)
				DelFolder(FolderRst, PdfRst, Child);
			// Entries go before the folder row itself, and sub-folders before both, so no entry or
			// child is left pointing at a deleted ID.
			for (PdfRst.MoveFirst(); !PdfRst.EOF; PdfRst.MoveNext())
			{
				if (Convert.ToInt32(PdfRst.Fields["FolderID"].Value) == FolderID)
					PdfRst.Delete();
			}
			if (SeekRow(FolderRst, "ID", FolderID))
				FolderRst.Delete();
		}

		private void AspMnuPopCut_Click(object sender, EventArgs e)
		{
			// Cut and copy only mark the node; nothing changes until Paste.
			CutNode = AspTreeView.SelectedNode;
			CopyFlg = false;
		}

		private void AspMnuPopCopy_Click(object sender, EventArgs e)
		{
			CutNode = AspTreeView.SelectedNode;
			CopyFlg = true;
		}

		/// <summary>
		/// Moves the marked folder under the selected one, or copies it with its entries; never
		/// into itself or below itself, nor into the other database.
		/// </summary>
		private void AspMnuPopPaste_Click(object sender, EventArgs e)
		{
			TreeNode Target = AspTreeView.SelectedNode;
			if (CutNode == null || Target == null || NodeDB(CutNode) != NodeDB(Target)) return;
			// Walking up from the target finds CutNode when the target is the folder itself or
			// lies below it, and the paste is then dropped.
			for (TreeNode Node = Target; Node != null; Node = Node.Parent)
			{
				if (Node == CutNode) return;
			}
			Database AspDB = DBFunc.GetDB(NodeDB(Target), 0);
			if (AspDB == null) return;
			Recordset FolderRst = DBFunc.GetRecordset(ref AspDB, "FolderTable");
			Recordset PdfRst = DBFunc.GetRecordset(ref AspDB, "PDFFileTable");
			if (FolderRst != null && PdfRst != null && SeekRow(FolderRst, "ID", NodeID(CutNode)))
			{
				if (CopyFlg)
				{
					string FolderName = Convert.ToString(FolderRst.Fields["FolderName"].Value);
					string SldName = Convert.ToString(FolderRst.Fields["SLDFileName"].Value);
					FolderRst.AddNew();
					FolderRst.Fields["ParentID"].Value = NodeID(Target);
					FolderRst.Fields["FolderName"].Value = FolderName;
					FolderRst.Fields["SLDFileName"].Value = SldName;
					FolderRst.Update();
					int NewID = LastID(FolderRst);
					// Entries are gathered first because adding rows while scanning would move the
					// cursor of the same recordset. Only the folder's own entries are copied, not
					// its sub-folders.
					List<string[]> Entries = new List<string[]>();
					for (PdfRst.MoveFirst(); !PdfRst.EOF; PdfRst.MoveNext())
					{
						if (Convert.ToInt32(PdfRst.Fields["FolderID"].Value) == NodeID(CutNode))
							Entries.Add(new string[] { PdfRst.Fields["PDFName"].Value, PdfRst.Fields["PDFFileName"].Value, PdfRst.Fields["SLDFileName"].Value });
					}
					foreach (string[] Entry in Entries)
					{
						PdfRst.AddNew();
						PdfRst.Fields["FolderID"].Value = NewID;
						PdfRst.Fields["PDFName"].Value = Entry[0];
						PdfRst.Fields["PDFFileName"].Value = Entry[1];
						PdfRst.Fields["SLDFileName"].Value = Entry[2];
						PdfRst.Update();
					}
				}
				else
				{
					// A move only changes ParentID, so the folder's entries and sub-folders follow
					// it unchanged.
					FolderRst.Edit();
					FolderRst.Fields["ParentID"].Value = NodeID(Target);
					FolderRst.Update();
				}
			}
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref AspDB);
			// The mark is cleared, so each cut or copy pastes at most once.
			CutNode = null;
			// The tree is read again and reopens at the folder pasted into.
			Program.Tree2nd = Target.Name.StartsWith("Nd2");
			Program.TreePos = NodeID(Target);
			GetTreeViewDtl();
		}

		/// <summary>
		/// ツール: converts an old symbol list, chosen with Asp_FileFrm, into a new parametric
		/// symbol database (Aspal.mdb in the data folder), then reads the tree again.
		/// </summary>
		private void AspMnuPopTool_Click(object sender, EventArgs e)
		{
			Asp_FileFrm frmFDialog = new Asp_FileFrm();
			frmFDialog.FilePattern = "*.*";
			frmFDialog.Text = "シンボルリスト選択";
			frmFDialog.ShowDialog();
			if (string.IsNullOrEmpty(Program.SelAspFile)) return;

			string strNewDb = FunctionClass.PathCombine(Program.CmdLin, "Aspal.mdb");
			if (File.Exists(strNewDb))
			{
				if (MessageBox.Show($"{strNewDb} はすでに存在します。更新してよろしいですか", "ASPAL2", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
				// An existing database is deleted only after the user confirms.
				File.Delete(strNewDb);
			}
			NewDb_Create(ref strNewDb);
			// These counters are reset before the first line is fed to OldAspTblChg.
			AspID[0] = 0;
			OyaLebel = 0;
			AspCnt = 0;

			Database dBase = DBFunc.GetDB(strNewDb, 0);
			if (dBase == null) return;
			Recordset FolderRst = DBFunc.GetRecordset(ref dBase, "FolderTable");
			Recordset PdfRst = DBFunc.GetRecordset(ref dBase, "PDFFileTable");
			if (FolderRst != null && PdfRst != null)
			{
				// Each line of the list goes through OldAspTblChg in file order, sharing the two
				// recordsets.
				foreach (string Line in File.ReadAllLines(Program.SelAspFile, Encoding.Default))
				{
					string strSymLst = Line;
					OldAspTblChg(ref strSymLst, ref FolderRst, ref PdfRst);
				}
			}
			DBFunc.CloseRecordset(ref PdfRst);
			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref dBase);
			// Folder 0 is where the rebuilt tree opens.
			Program.TreePos = 0;
			GetTreeViewDtl();
		}

		#endregion

		#region 共通

		/// <summary>The database of a tree node: "Nd2" nodes are the second database's.</summary>
		private static string NodeDB(TreeNode Node)
		{
			return Node.Name.StartsWith("Nd2") ? Program._2ndDBNam : Program.AspDBNam;
		}

		/// <summary>The folder ID in a node's key ("Nod12", "Nd212").</summary>
		private static short NodeID(TreeNode Node)
		{
			// Everything after the three-character prefix is the ID; Convert.ToInt16 throws when
			// it is not a number that fits a short.
			return Convert.ToInt16(Node.Name.Substring(3));
		}

		/// <summary>Moves to the first row whose field holds the value; false when none does.</summary>
		private static bool SeekRow(Recordset Rst, string FieldName, object Value)
		{
			for (Rst.MoveFirst(); !Rst.EOF; Rst.MoveNext())
			{
				// Values are compared as strings, so an int field matches a short or string
				// argument, e.g. 12 and "12".
				if (Convert.ToString(Rst.Fields[FieldName].Value) == Convert.ToString(Value)) return true;
			}
			return false;
		}

		/// <summary>Moves to the folder's entry of that name; false when it has none.</summary>
		private static bool SeekEntry(Recordset PdfRst, short FolderID, string PDFName)
		{
			for (PdfRst.MoveFirst(); !PdfRst.EOF; PdfRst.MoveNext())
			{
				if (Convert.ToInt32(PdfRst.Fields["FolderID"].Value) == FolderID && Convert.ToString(PdfRst.Fields["PDFName"].Value) == PDFName) return true;
			}
			return false;
		}

		/// <summary>The highest ID, which COUNTER gave the row added last.</summary>
		private static int LastID(Recordset Rst)
		{
			// An empty table gives 0.
			int ID = 0;
			for (Rst.MoveFirst(); !Rst.EOF; Rst.MoveNext())
				ID = Math.Max(ID, Convert.ToInt32(Rst.Fields["ID"].Value));
			return ID;
		}

		#endregion
	}
}
