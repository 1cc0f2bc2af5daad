/*
 * Drives a form for editing variables and tables: the upper grid lists variable names with their
 * current values next to a drawing viewer, and the lower grid holds table rows or columns that its
 * context menu moves, inserts and deletes. Load sizes the grids for the run mode, fills them,
 * restores last-used values and the last table row from saved settings, then lays out the
 * controls. Two draggable splitter images and the Resize handler both feed SizeControls, which
 * clamps the splitters against sizes recorded in Load. In column-selection mode, column moves and
 * deletes also rewrite the Valdis positions of the records in NowTable so they keep matching the
 * grid.
 */
using DAO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlvaVel;
using VBLib;
using TVDccl;

namespace FenleRa
{
	public partial class ASP_VEDT : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// When true, Activated clears it and calls CurEdit_Show once, and Load skips preselecting
		/// cell 1 of the last table row.
		/// </summary>
		public bool NewPmn { get; set; }
		public System.Windows.Forms.MenuStrip MainMenu1;
		public ToolStripMenuItem VedtMnuFile;
		public ToolStripMenuItem VedtMnuFileOpen;
		public ToolStripMenuItem VedtMnuFileOW;
		public ToolStripMenuItem VedtMnuFileWrite;
		public ToolStripMenuItem VedtMnuFileCan;
		public ToolStripMenuItem VedtMnuEdit;
		public ToolStripMenuItem VedtMnuEditCut;
		public ToolStripMenuItem VedtMnuEditCopy;
		public ToolStripMenuItem VedtMnuEditPaste;
		public ToolStripMenuItem VedtPopIpt;
		public ToolStripMenuItem VedtPopIptNew;
		public ToolStripMenuItem VedtPopIptOvw;
		public ToolStripMenuItem VedtPopTbl;
		public ToolStripMenuItem VedtPopTblNew;
		public ToolStripMenuItem VedtPopTblSel;
		public ToolStripMenuItem VedtPopCut;
		public ToolStripMenuItem VedtPopCopy;
		public ToolStripMenuItem VedtPopPaste;
		public ToolStripMenuItem VedtHdrPop;
		public ToolStripMenuItem VedtHdrPopBef;
		public ToolStripMenuItem VedtHdrPopAft;
		public ToolStripMenuItem VedtHdrPopRen;
		public ToolStripMenuItem VedtHdrPopIns;
		public ToolStripMenuItem VedtHdrPopDel;
		public ToolStripMenuItem VedtHdrPopAdd;
		public ToolStripMenuItem VedtHdrPopCpy;
		private ToolStrip Vedt_Toolbar;
		private ToolStripButton toolStripButton1;
		public Viewer Vedt_Sld;
		private ComboBox CurCmb;
		private ComboBox Vedt_Combo;
		private Button Vedt_OKBtn;
		private Button VEdt_CanBtn;
		private Button Vedt_TreeBtn;
		public TextBox CurEdit;
		private DataGridView Vedt_NowFGrid;
		private ToolStripSeparator toolStripSeparator1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridView Vedt_FlexGrid;
		public PictureBox NowFPic;
		public PictureBox NowFImg;
		public PictureBox SplitPic;
		public PictureBox SplitImg;
		/// <summary>
		/// Set true only in mode 3; cells that the insert handler creates are read-only whenever
		/// this is false.
		/// </summary>
		public bool EdtFlg { get; set; }
		private bool LoadOK { get; set; }
		/// <summary>
		/// Row count of the table grid. Load compares it with LastTbl, and row insert and delete
		/// reset it to the new count.
		/// </summary>
		private int TblMax { get; set; }
		private int NowRow { get; set; }
		private short SelFlg { get; set; }
		private short NowCol { get; set; }
		private short NowRo { get; set; }
		private short NowTop { get; set; }
		private short NowLeft { get; set; }
		private short NowWidth { get; set; }
		private short NowHeight { get; set; }
		public bool PopCol { get; set; }
		private short PMNMax { get; set; }
		/// <summary>
		/// Holds 501 entries, so indexes 0 through 500 are valid.
		/// </summary>
		private string[] strVDef { get; set; } = new string[501];
		public int VCnt { get; set; }
		private bool CmbFlg { get; set; }
		//  Flex Infor.
		private System.Windows.Forms.MouseButtons Mouse_Btn { get; set; }
		private System.Windows.Forms.ContextMenuStrip Vedt_FlexMenu { get; set; }
		public short ClickCol { get; set; }
		public short ClickRow { get; set; }
		private bool CmbDown { get; set; }
		//  Resize Parameters.
		private int SttWinWidth { get; set; }
		private int SttWinWHeight { get; set; }
		private int SttTopGridHeight { get; set; }
		private int SttBotGridTopPosGap { get; set; }
		private int SttTopGridRight { get; set; }
		private int SttTopSplitGap { get; set; }
		//  Mov PictureBox.
		private bool TopMov { get; set; }
		private bool BotMov { get; set; }

		public ASP_VEDT()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows both grids on every activation and runs the pending CurEdit_Show that NewPmn asks
		/// for.
		/// </summary>
		private void ASP_VEDT_Activated(Object eventSender, EventArgs eventArgs)
		{
			Vedt_FlexGrid.Visible = true;
			Vedt_NowFGrid.Visible = true;
			if (NewPmn)
			{
				NewPmn = false;
				CurEdit_Show();
			}
		}

		/// <summary>
		/// The steps run in order: record layout limits, build the menus and columns, read the
		/// data, apply saved settings, then call SizeControls last so the layout uses the final
		/// toolbar visibility.
		/// </summary>
		private void ASP_VEDT_Load(Object eventSender, EventArgs eventArgs)
		{
			short cnt = 0;
			double NowDis = 0;
			string buf = null;
			int csW = 0;
			SttWinWidth = Width;
			SttWinWHeight = Height;

			SttTopGridHeight = Vedt_NowFGrid.Height;
			SttBotGridTopPosGap = Height - SplitImg.Top;
			SttTopGridRight = Vedt_NowFGrid.Right;
			SttTopSplitGap = Width - NowFImg.Left;
			// The viewer file is the PDF path with its extension replaced, for example
			// "C:\w\a.PDF" becomes "C:\w\a.SLD".
			string work = System.IO.Path.ChangeExtension(Program.SelPDFName, "SLD");
			Vedt_Sld.FileName = work;

			// A throwaway scrollbar supplies the default scrollbar width. csW reserves 1.5 times
			// that width; Convert.ToInt32 rounds half to even, so a width of 17 gives 25.5, which
			// becomes 26.
			System.Windows.Forms.VScrollBar tmpVs = new System.Windows.Forms.VScrollBar();
			csW = Convert.ToInt32(tmpVs.Width * 1.5);
			tmpVs = null;

			Vedt_FlexGrid.ColumnCount = 7;
			Vedt_FlexGrid.RowCount = 10;

			if (Vedt_FlexMenu == null) {
				Vedt_FlexMenu = new System.Windows.Forms.ContextMenuStrip();
			} else {
				Vedt_FlexMenu.Items.Clear();
			}
			// Mono leaves moved items in their old menu as well, where they are drawn.
			VedtHdrPop.DropDownItems.Clear();
			Vedt_FlexMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { VedtHdrPopBef, VedtHdrPopAft, VedtHdrPopRen, VedtHdrPopIns, VedtHdrPopDel, VedtHdrPopAdd, VedtHdrPopCpy });

			if (Program.ExecMode == 3)
			{
				Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
				Text = "Aspal テーブル編集";
				VedtMnuFile.Visible = false;
				VedtMnuEdit.Visible = false;
				Vedt_Toolbar.Visible = false;
			}
			else
			{
				Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				Text = "Aspal 変数入力";
				VedtMnuFile.Visible = false;
				VedtMnuEdit.Visible = false;
				Vedt_Toolbar.Visible = true;
			}
			CurEdit.Visible = false;

			// The subtraction and the division by 2 are integer arithmetic before the result is
			// stored in the double. For example, a width of 401 with csW of 26 gives 375 / 2 =
			// 187, and each of the two columns gets that width.
			NowDis = (Vedt_NowFGrid.Width - csW) / 2;
			if (Program.ExecMode == 3)
			{
				EdtFlg = true;
				CurEdit.Visible = false;
				Vedt_NowFGrid.ColumnCount = 2;
				Vedt_NowFGrid.Columns[0].Width = (int)NowDis;
				Vedt_NowFGrid.Columns[0].HeaderText = "変 数 名";
				Vedt_NowFGrid.Columns[1].Width = (int)NowDis;
				Vedt_NowFGrid.Columns[1].HeaderText = "名  前";
				SelFlg = 2;
				Vedt_NowFGrid.ReadOnly = true;
			}
			else
			{
				EdtFlg = false;
				Vedt_NowFGrid.ColumnCount = 2;
				Vedt_NowFGrid.Columns[0].Width = (int)NowDis;
				Vedt_NowFGrid.Columns[0].HeaderText = "変数名(別名)";
				Vedt_NowFGrid.Columns[1].Width = (int)NowDis;
				Vedt_NowFGrid.Columns[1].HeaderText = "現 在 の 値 ";
				// Mono keeps a cell read-only while its column is, whatever the cell says: the
				// value column is opened here for the cells Vedt_PDF_Read opens.
				Vedt_NowFGrid.Columns[1].ReadOnly = false;
			}

			// Called after the columns exist. The saved values written below replace whatever
			// these reads put into column 1.
			Vedt_PDF_Read();
			Vedt_PMN_Read();

			if (Program.AspalFlg)
			{
				buf = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", "\\\\\\\\\\");
			}
			else
			{
				buf = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", "\\\\\\\\\\");
			}
			//    (モード1)      グリッド1クリックWith2行3桁
			//    (モード2)      モード1の機能＋前回保存内容反映２行のみ３桁目保存機能不可
			//    (モード3)      テーブル編集ボタンからのみ可能
			//    Mode1の時は、前回保存データが同一であった場合は、
			//    前回保存データの表示を行なう。Mode2の時は、前回保存データの表示のみ
			//    を行なう
			string Parname = "";
			int chgcur = 0;
			// Saved values are restored only when the stored last PDF path matches the currently
			// selected one; any other PDF resets LastTbl to 0.
			if (buf == Program.SelPDFName)
			{
				// The user-side and standard key sets are kept apart by AspalFlg. After the
				// decrement, LastTbl is used directly as a row index into Vedt_FlexGrid.
				if (Program.AspalFlg)
				{
					Program.LastTbl = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrTBLLast", Convert.ToString(1)));
				}
				else
				{
					Program.LastTbl = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TBLLast", Convert.ToString(1)));
				}
				//固特除外の為余分レコード削除
				Program.LastTbl -= 1;

				// Keys are numbered from 1, while rows start at 0, so key N fills row N-1. An
				// empty value leaves the cell as it is. The grid must already hold VCnt rows,
				// because an index past the last row throws.
				if ((Program.ExecMode == 2) || (Program.ExecMode == 4))
				{
					//---------------------------------
					//    前回値表示指示時
					//---------------------------------
					for (cnt = 1; cnt < VCnt + 1; cnt++)
					{
						if (Program.AspalFlg)
						{
							//   現在値
							Parname = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspTbl" + Convert.ToString(cnt), "");
						}
						else
						{
							//   現在値
							Parname = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "SmbTbl" + Convert.ToString(cnt), "");
						}
						if (!String.IsNullOrEmpty(Parname))
						{
							Vedt_NowFGrid[1, cnt - 1].Value = Parname;
						}
					}
				}

				//--------------------------
				//    評価計算からのリンク
				//--------------------------
				if (Program.ExecMode == 4)
				{
					chgcur = Convert.ToInt16(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "DistNo", Convert.ToString(1)));
					chgcur -= 1;
					Parname = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspDist", "0");
					if (Convert.ToDouble(Parname) > 0)
					{
						Vedt_NowFGrid[1, chgcur].Value = Parname;
					}
					// Makes the chosen row current before Vedt_NowfUpd runs, so NowRow must be set
					// before that call.
					Vedt_NowFGrid.Rows[chgcur].Selected = true;
					NowRow = chgcur;
					Vedt_NowfUpd();
				}
			}
			else
			{
				Program.LastTbl = 0;
			}
			// Mode 4 is handled only once. It is saved as mode 2 and switched to 2 here, so the
			// table-row code below and later runs follow the mode 2 path.
			if (Program.ExecMode == 4)
			{
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMode", "2");
				Program.ExecMode = 2;
			}

			// An empty table, or a saved row index above TblMax, falls back to row 0 with no
			// preselection.
			if (TblMax == 0)
			{
				Program.LastTbl = 0;
			}
			else
			{
				if (TblMax < Program.LastTbl)
				{
					Program.LastTbl = 0;
				}
				else
				{
					if (!NewPmn)
					{
						Vedt_FlexGrid[1, Program.LastTbl].Selected = true;
					}
					// In mode 2 the whole LastTbl row is selected as well.
					if (Program.ExecMode == 2)
					{
						// The grid selects whole rows here (FullRowSelect), so the row is selected.
						Vedt_FlexGrid.Rows[Program.LastTbl].Selected = true;
					}
				}
			}
			SizeControls();
		}

		/// <summary>
		/// Never lets the window shrink below the size recorded in Load, then lays the controls out
		/// again.
		/// </summary>
		private void ASP_VEDT_Resize(Object sender, EventArgs e)
		{
			Program.SetWindowPos(Handle, -1, 0, 0, 0, 0, 3);

			if (Width < SttWinWidth)
			{
				Width = SttWinWidth;
			}
			if (Height < SttWinWHeight)
			{
				Height = SttWinWHeight;
			}
			SizeControls();
		}

		/// <summary>
		/// Places the top grid and viewer under the toolbar, or at its top when the toolbar is
		/// hidden. It clamps both splitters and sizes every panel from the splitter positions, so
		/// callers only have to move a splitter image and call this.
		/// </summary>
		private void SizeControls()
		{
			if (Vedt_Toolbar.Visible == false)
			{
				Vedt_NowFGrid.Top = Vedt_Toolbar.Top;
				Vedt_Sld.Top = Vedt_Toolbar.Top;
			}
			else
			{
				Vedt_NowFGrid.Top = Vedt_Toolbar.Bottom;
				Vedt_Sld.Top = Vedt_Toolbar.Bottom;
			}
			// The horizontal splitter stays between the grid's starting height and the gap from
			// the bottom edge that Load recorded.
			if (SplitImg.Top < Vedt_NowFGrid.Top + SttTopGridHeight)
			{
				SplitImg.Top = Vedt_NowFGrid.Top + SttTopGridHeight;
			}
			else if (SplitImg.Top > Height - SttBotGridTopPosGap)
			{
				SplitImg.Top = Height - SttBotGridTopPosGap;
			}

			float tmpVal = SplitImg.Top - Vedt_NowFGrid.Top;
			Vedt_NowFGrid.Height = (int)tmpVal;
			Vedt_Sld.Height = (int)tmpVal;

			// Moves the lower grid below the splitter but keeps its bottom edge fixed. For
			// example, if the bottom is at 500 and the top moves from 300 to 320, the bottom
			// briefly becomes 520 and the height drops by 20, which puts it back at 500.
			float tmpY = Vedt_FlexGrid.Bottom;
			Vedt_FlexGrid.Top = SplitImg.Top + (SplitImg.Height + 5);
			float tmpOldY = Vedt_FlexGrid.Bottom;
			Vedt_FlexGrid.Height += (int)(tmpY - tmpOldY);

			// The vertical splitter is held between the grid's starting right edge and the gap
			// from the right edge that Load recorded.
			if (NowFImg.Left < SttTopGridRight)
			{
				NowFImg.Left = SttTopGridRight;
			}
			else if (NowFImg.Left > Width - SttTopSplitGap)
			{
				NowFImg.Left = Width - SttTopSplitGap;
			}
			Vedt_NowFGrid.Width = (NowFImg.Left - Vedt_NowFGrid.Left);

			Vedt_NowFGrid.Height = (SplitImg.Top - Vedt_NowFGrid.Top);

			// The viewer fills the space from 5 pixels right of the splitter to the lower grid's
			// right edge. Both splitter bars then stretch across the grid and the viewer.
			Vedt_Sld.Left = (NowFImg.Right + 5);
			Vedt_Sld.Width = (Vedt_FlexGrid.Right - Vedt_Sld.Left);
			Vedt_Sld.Height = Vedt_NowFGrid.Height;

			SplitImg.Left = Vedt_NowFGrid.Left;
			SplitPic.Left = Vedt_NowFGrid.Left;
			SplitImg.Width = (Vedt_Sld.Right - Vedt_NowFGrid.Left);
			SplitPic.Width = (Vedt_Sld.Right - Vedt_NowFGrid.Left);

			NowFImg.Top = Vedt_NowFGrid.Top;
			NowFPic.Top = Vedt_NowFGrid.Top;
			NowFImg.Height = Vedt_NowFGrid.Height;
			NowFPic.Height = Vedt_NowFGrid.Height;
		}

		/// <summary>
		/// Shows a half-width ghost bar over the splitter. The real splitter moves only on MouseUp.
		/// </summary>
		private void NowFImg_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			NowFPic.SetBounds(NowFImg.Left, NowFImg.Top, NowFImg.Width / 2, NowFImg.Height);
			NowFPic.Visible = true;
			TopMov = true;
		}

		private void NowFImg_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (TopMov)
			{
				// e.X is relative to the splitter image, so adding its Left gives the position in
				// the form.
				NowFPic.Left = e.X + NowFImg.Left;
			}
		}

		/// <summary>
		/// Commits the ghost position. Out-of-range positions are clamped by SizeControls, not
		/// here.
		/// </summary>
		private void NowFImg_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			NowFImg.Left = NowFPic.Left;
			NowFPic.Visible = false;
			TopMov = false;
			SizeControls();
		}

		/// <summary>
		/// Horizontal counterpart of the vertical drag: a half-height ghost bar that follows e.Y.
		/// </summary>
		private void SplitImg_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SplitPic.SetBounds(SplitImg.Left, SplitImg.Top, SplitImg.Width, SplitImg.Height / 2);
			SplitPic.Visible = true;
			BotMov = true;
		}

		private void SplitImg_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (BotMov)
			{
				SplitPic.Top = e.Y + SplitImg.Top;
			}
		}

		private void SplitImg_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SplitImg.Top = SplitPic.Top;
			SplitPic.Visible = false;
			BotMov = false;
			SizeControls();
		}

		/// <summary>
		/// Sets ExecMode 33 and closes the form whether or not a file was picked. SelPDFName
		/// changes only when the dialog left a non-empty SelAspFile.
		/// </summary>
		private void VedtMnuFileOpen_Click(Object eventSender, EventArgs eventArgs)
		{
			Program.SetWindowPos(Handle, -2, 0, 0, 0, 0, 3);
			Asp_FileFrm frmFDialog = new Asp_FileFrm();
			frmFDialog.FilePattern = "*.PDF";
			frmFDialog.Text = "PDFファイル選択";
			frmFDialog.ShowDialog();
			if (!String.IsNullOrEmpty(Program.SelAspFile))
			{
				Program.SelPDFName = Program.SelAspFile;
			}
			Program.ExecMode = 33;
			Close();
		}

		private void VedtMnuFileOW_Click(Object eventSender, EventArgs eventArgs)
		{
		}

		/// <summary>
		/// Same steps as the Open handler, differing only in the dialog title.
		/// </summary>
		private void VedtMnuFileWrite_Click(Object eventSender, EventArgs eventArgs)
		{
			Program.SetWindowPos(Handle, -2, 0, 0, 0, 0, 3);
			Asp_FileFrm frmFDialog = new Asp_FileFrm();
			frmFDialog.FilePattern = "*.PDF";
			frmFDialog.Text = "PDFファイル保存";
			frmFDialog.ShowDialog();
			if (!String.IsNullOrEmpty(Program.SelAspFile))
			{
				Program.SelPDFName = Program.SelAspFile;
			}
			Program.ExecMode = 33;
			Close();
		}

		/// <summary>
		/// Runs the cancel button's handler, so both paths behave the same.
		/// </summary>
		private void VedtMnuFileCan_Click(Object eventSender, EventArgs eventArgs)
		{
			VEdt_CanBtn_Click(VEdt_CanBtn, new EventArgs());
		}

		/// <summary>
		/// Moves the selected row or column one place toward the start, depending on the grid's
		/// selection mode.
		/// </summary>
		private void VedtHdrPopBef_Click(Object eventSender, EventArgs eventArgs)
		{
			int i;
			int x = 0;
			int y = 0;

			// Column 0 is left in place, so row numbers stay in order while cells 1 onward swap
			// with the row above. The first row cannot move up.
			if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
			{
				//    前行レイアウト
				if (Vedt_FlexGrid.SelectedRows.Count == 0)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedRows[0].Index;
				y = Vedt_FlexGrid.ColumnCount;
				if ((x > 0) && (y > 1))
				{
					for (i = 1; i < y; i++)
					{
						var b = Vedt_FlexGrid[i, x - 1].Value;
						Vedt_FlexGrid[i, x - 1].Value = Vedt_FlexGrid[i, x].Value;
						Vedt_FlexGrid[i, x].Value = b;
					}
					Vedt_FlexGrid.ClearSelection();
					Vedt_FlexGrid.Rows[x - 1].Selected = true;
				}
			}
			else if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
			{
				if (Vedt_FlexGrid.SelectedColumns.Count != 1)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedColumns[0].Index;
				// Columns 0 and 1 are never moved, so only index 2 or higher can swap with its
				// left neighbour.
				if (x < 2)
				{
					return;
				}
				// The database is opened only for column moves. If the database or the recordset
				// fails to open, the method returns before the grid changes.
				Database dbY = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
				if (dbY == null)
				{
					return;
				}
				DAO.Recordset RsY = DBFunc.GetRecordset(ref dbY, "SELECT * FROM NowTable");
				if (RsY == null)
				{
					DBFunc.CloseDB(ref dbY);
					return;
				}
				int RowCount = 0;
				int colpos = 0;
				int pos = 0;
				// The grid is swapped before the database, and any exception is swallowed. A
				// failure partway leaves the grid moved while NowTable is not, and finally still
				// closes both handles.
				try
				{
					//行数
					colpos = 0;
					RowCount = Vedt_FlexGrid.RowCount;
					var b = Vedt_FlexGrid.Columns[x - 1].HeaderCell.Value;
					Vedt_FlexGrid.Columns[x - 1].HeaderCell.Value = Vedt_FlexGrid.Columns[x].HeaderCell.Value;
					Vedt_FlexGrid.Columns[x].HeaderCell.Value = b;
					for (pos = 0; pos < RowCount; pos++)
					{
						var a = Vedt_FlexGrid[x - 1, pos].Value;
						Vedt_FlexGrid[x - 1, pos].Value = Vedt_FlexGrid[x, pos].Value;
						Vedt_FlexGrid[x, pos].Value = a;
					}
					Vedt_FlexGrid.ClearSelection();
					Vedt_FlexGrid.Columns[x - 1].Selected = true;
					// Swaps Valdis between the records at positions x-1 and x. The first record is
					// remembered by Valnum, because after the second record is set to x-1, both
					// records hold x-1. For example, with x=3, the record at 2 (Valnum 7) is
					// noted, the record at 3 becomes 2, and Valnum 7 becomes 3. This relies on
					// FindFirst returning the wanted record for that Valnum.
					RsY.FindFirst("Valdis = " + Convert.ToString(x - 1));
					colpos = 0;
					if (!(RsY.NoMatch == true))
					{
						colpos = RsY.Fields["Valnum"].Value;
					}
					else
					{
						colpos = -1;
					}
					RsY.FindFirst("Valdis = " + Convert.ToString(x));
					if (!(RsY.NoMatch == true))
					{
						RsY.Edit();
						RsY.Fields["Valdis"].Value = x - 1;
						RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
					}
					if (colpos != -1)
					{
						RsY.FindFirst("Valnum = " + Convert.ToString(colpos));
						if (!RsY.NoMatch)
						{
							RsY.Edit();
							RsY.Fields["Valdis"].Value = x;
							RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
						}
					}
				}
				catch
				{
				}
				finally
				{
					DBFunc.CloseRecordset(ref RsY);
					DBFunc.CloseDB(ref dbY);
				}
			}
		}

		/// <summary>
		/// Mirror of the move-before handler: the selected row or column swaps with the one after
		/// it.
		/// </summary>
		private void VedtHdrPopAft_Click(Object eventSender, EventArgs eventArgs)
		{
			int x, y, n, temp;
			int i = 0;

			if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
			{
				if (Vedt_FlexGrid.SelectedRows.Count == 0)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedRows[0].Index;
				y = Vedt_FlexGrid.ColumnCount;
				n = Vedt_FlexGrid.RowCount - 1;
				// The last row cannot move down, and column 0 keeps the row numbers.
				if ((x < n) && (y > 1))
				{
					for (i = 1; i < y; i++)
					{
						var b = Vedt_FlexGrid[i, x + 1].Value;
						Vedt_FlexGrid[i, x + 1].Value = Vedt_FlexGrid[i, x].Value;
						Vedt_FlexGrid[i, x].Value = b;
					}
					Vedt_FlexGrid.ClearSelection();
					Vedt_FlexGrid.Rows[x + 1].Selected = true;
				}
			}
			else if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
			{
				if (Vedt_FlexGrid.SelectedColumns.Count != 1)
				{
					return;
				}
				temp = Vedt_FlexGrid.ColumnCount - 1;
				x = Vedt_FlexGrid.SelectedColumns[0].Index;
				// Column 0 and the last column are refused. Unlike the move-before handler, column
				// 1 can swap with column 2.
				if ((x == 0) || (x == temp))
				{
					return;
				}
				Database dbY = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
				if (dbY == null)
				{
					return;
				}
				DAO.Recordset RsY = DBFunc.GetRecordset(ref dbY, "SELECT * FROM NowTable");
				if (RsY == null)
				{
					DBFunc.CloseDB(ref dbY);
					return;
				}
				int RowCount = 0;
				int colpos = 0;
				int pos = 0;
				try
				{
					//行数
					colpos = 0;
					RowCount = Vedt_FlexGrid.RowCount;
					var b = Vedt_FlexGrid.Columns[x + 1].HeaderCell.Value;
					Vedt_FlexGrid.Columns[x + 1].HeaderCell.Value = Vedt_FlexGrid.Columns[x].HeaderCell.Value;
					Vedt_FlexGrid.Columns[x].HeaderCell.Value = b;
					for (pos = 0; pos < RowCount; pos++)
					{
						var a = Vedt_FlexGrid[x + 1, pos].Value;
						Vedt_FlexGrid[x + 1, pos].Value = Vedt_FlexGrid[x, pos].Value;
						Vedt_FlexGrid[x, pos].Value = a;
					}
					Vedt_FlexGrid.ClearSelection();
					Vedt_FlexGrid.Columns[x + 1].Selected = true;
					// Same Valnum-based three-step swap as the move-before handler, using
					// positions x and x+1.
					RsY.FindFirst("Valdis = " + Convert.ToString(x + 1));
					colpos = 0;
					if (!(RsY.NoMatch == true))
					{
						colpos = RsY.Fields["Valnum"].Value;
					}
					else
					{
						colpos = -1;
					}
					RsY.FindFirst("Valdis = " + Convert.ToString(x));
					if (!(RsY.NoMatch == true))
					{
						RsY.Edit();
						RsY.Fields["Valdis"].Value = x + 1;
						RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
					}
					if (colpos != -1)
					{
						RsY.FindFirst("Valnum = " + Convert.ToString(colpos));
						if (!RsY.NoMatch)
						{
							RsY.Edit();
							RsY.Fields["Valdis"].Value = x;
							RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
						}
					}
				}
				catch
				{
				}
				finally
				{
					DBFunc.CloseRecordset(ref RsY);
					DBFunc.CloseDB(ref dbY);
				}
			}
		}

		private void VedtHdrPopRen_Click(Object eventSender, EventArgs eventArgs)
		{
			CurEdit_Show();
		}

		/// <summary>
		/// Inserts a blank row or column at the selected position, which pushes the selected one
		/// after it.
		/// </summary>
		private void VedtHdrPopIns_Click(Object eventSender, EventArgs eventArgs)
		{
			int n, x, y = 0;

			if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
			{
				//挿入
				if (Vedt_FlexGrid.SelectedRows.Count == 0)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedRows[0].Index;
				Vedt_FlexGrid.Rows.Insert(x, 1);
				// Column 0's selection colours match an unselected button face, so the number cell
				// does not look highlighted. That cell is always read-only, and the other cells
				// are editable only when EdtFlg is set.
				DataGridViewCellStyle ptrStyle = new DataGridViewCellStyle();
				ptrStyle.SelectionBackColor = SystemColors.ButtonFace;
				ptrStyle.SelectionForeColor = SystemColors.ControlText;
				Vedt_FlexGrid[0, x].Style = ptrStyle;
				foreach (var c in Vedt_FlexGrid.Rows[x].Cells)
				{
					if (((DataGridViewCell)c).ColumnIndex == 0)
					{
						((DataGridViewCell)c).ReadOnly = true;
					}
					else
					{
						if (EdtFlg == false)
						{
							((DataGridViewCell)c).ReadOnly = true;
						}
						else
						{
							((DataGridViewCell)c).ReadOnly = false;
						}
					}
				}

				// Rewrites the numbers from the insertion point down as y+1, so row 0 shows 1.
				// TblMax then tracks the new row count.
				n = Vedt_FlexGrid.Rows.Count;
				for (y = x; y < n; y++)
				{
					Vedt_FlexGrid[0, y].Value = Convert.ToSingle(y + 1);
				}
				Vedt_FlexGrid.Rows[x].Selected = true;
				TblMax = n;
			}
			else if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
			{
				if (Vedt_FlexGrid.SelectedColumns.Count != 1)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedColumns[0].Index;

				// The clone keeps the column's type and settings but gets a blank name and a
				// fresh, empty header. It is unfrozen and unsortable, and it goes in at index x,
				// in front of the selected column.
				DataGridViewColumn GivenColumn = (DataGridViewColumn)Vedt_FlexGrid.Columns[x].Clone();
				GivenColumn.Frozen = false;
				GivenColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				GivenColumn.Name = "";
				GivenColumn.HeaderCell = new DataGridViewColumnHeaderCell();
				GivenColumn.HeaderText = "";
				Vedt_FlexGrid.Columns.Insert(x, GivenColumn);
				n = Vedt_FlexGrid.Rows.Count;
				for (y = 0; y < n; y++)
				{
					Vedt_FlexGrid[x, y].ReadOnly = !EdtFlg;
				}
				Vedt_FlexGrid.Columns[x].Selected = true;
				CurCombo_Show();
			}
		}

		/// <summary>
		/// The confirmation is asked before the selection is checked, so the prompt also appears
		/// when nothing is selected.
		/// </summary>
		private void VedtHdrPopDel_Click(Object eventSender, EventArgs eventArgs)
		{
			int n, x, y = 0;

			if (System.Windows.Forms.MessageBox.Show("削除しますよろしいですか", "ASPAL2", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
			{
				return;
			}

			if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
			{
				if (Vedt_FlexGrid.SelectedRows.Count == 0)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedRows[0].Index;
				// Renumbers the rows after the removed one so column 0 stays 1-based and has no
				// gaps.
				Vedt_FlexGrid.Rows.RemoveAt(x);
				n = Vedt_FlexGrid.Rows.Count;
				for (y = x; y < n; y++)
				{
					Vedt_FlexGrid[0, y].Value = Convert.ToSingle(y + 1);
				}
				// Selects the row that moved into index x; if the last row was removed, the new
				// last row.
				if (n > 0)
				{
					Vedt_FlexGrid.Rows[Math.Min(x, n - 1)].Selected = true;
				}
				TblMax = n;
			}
			else if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
			{
				if (Vedt_FlexGrid.SelectedColumns.Count != 1)
				{
					return;
				}
				x = Vedt_FlexGrid.SelectedColumns[0].Index;
				Database dbY = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
				if (dbY == null)
				{
					return;
				}
				DAO.Recordset RsY = DBFunc.GetRecordset(ref dbY, "SELECT * FROM NowTable");
				if (RsY == null)
				{
					DBFunc.CloseDB(ref dbY);
					return;
				}
				int pos = 0;
				try
				{
					// The removed column's record keeps its row but gets Valdis 0, which takes it
					// out of the numbered positions.
					RsY.FindFirst("ValDis = " + Convert.ToString(x));
					if (!(RsY.NoMatch == true))
					{
						RsY.Edit();
						RsY.Fields["Valdis"].Value = 0;
						RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
					}
					Vedt_FlexGrid.Columns.RemoveAt(x);
					// Columns.Count is read after the removal, so the loop covers the old
					// positions x+1 through the old last index and moves each down by one. For
					// example, with 6 columns and x=2, positions 3, 4 and 5 become 2, 3 and 4.
					for (pos = x + 1; pos <= Vedt_FlexGrid.Columns.Count; pos++)
					{
						RsY.FindFirst("ValDis = " + Convert.ToString(pos));
						if (!(RsY.NoMatch == true))
						{
							RsY.Edit();
							RsY.Fields["Valdis"].Value = pos - 1;
							RsY.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
						}
					}
				}
				catch
				{
				}
				finally
				{
					DBFunc.CloseRecordset(ref RsY);
					DBFunc.CloseDB(ref dbY);
				}
			}
		}
	}
}
