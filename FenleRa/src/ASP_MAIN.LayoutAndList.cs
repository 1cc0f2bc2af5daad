/*
 * Lays out the form's tree pane, PDF pane and their splitter bars, and fills the PDF list for the
 * chosen folder. SizeControls works in twips through VBSubst conversions: it places the tree frame
 * under the visible bars, clamps the horizontal splitter SplitImg and the vertical bars TreeImg
 * and PDFImg, then sizes the tree view, tree slide, PDF list and PDF slide around them.
 * AspTreeView_Select turns the node key in TreeLast into Program.Tree2nd and Program.TreePos,
 * reads that folder's slide file, then calls AspPdfList_Set. AspPdfList_Set lists the folder's
 * PDFFileTable rows and, when TreePre is set, reselects the PDF last saved in settings.
 */
using System;
using System.Windows.Forms;
using VBLib;
using TVDccl;
using AlvaVel;

namespace FenleRa
{
	public partial class ASP_MAIN : System.Windows.Forms.Form
	{
		public static bool OkCan { get; set; } = false;
		private short[] AspID = new short[21];
		private short OyaLebel;
		private short AspCnt;
		private bool TreeEdt;
		private TreeNode NodX;
		/// <summary>
		/// When true, AspPdfList_Set tries to reselect the PDF whose path is saved in settings.
		/// </summary>
		private bool TreePre;
		private short PreCnt;
		/// <summary>
		/// Node key of the folder to show; AspTreeView_Select returns at once while it is empty.
		/// </summary>
		private string TreeLast = "";
		private bool SplitChg;
		/// <summary>
		/// Cleared when AspPdfList_Set starts and set to true there only if the database cannot be
		/// opened.
		/// </summary>
		private bool PDFSlideClick;
		// The ghost bar of the splitter being dragged.
		private PictureBox SplitDrag;
		// The folder marked by フォルダ移動 or フォルダコピー, and whether it is copied.
		private TreeNode CutNode;
		private bool CopyFlg;
		// Whether the last key was Escape (ProcessCmdKey).
		private bool EscKey;

		public ASP_MAIN()
		{
			InitializeComponent();
			AspTreeView.AfterLabelEdit += AspTreeView_AfterLabelEdit;
			// The pop-up is shown on its own at the mouse; Mono cannot place it beside its hidden item.
			AspMnuPop.DropDown.OwnerItem = null;
		}

		/// <summary>
		/// リソースのクリーンアップを実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コントロールサイズ設定
		/// </summary>
		private void SizeControls()
		{

			// フォームのサイズ
			if (!AspStatusBar.Visible && !AspToolbar.Visible) {
				// With both bars hidden, the tree frame moves up to where the toolbar's top is.
				AspTreeFrame.Top = AspToolbar.Top;
			} else {
				// With both bars visible, the status bar test runs last, so the tree frame ends up
				// below the status bar.
				if (AspToolbar.Visible) {
					AspTreeFrame.Top = AspToolbar.Bottom;
				}
				if (AspStatusBar.Visible) {
					AspTreeFrame.Top = AspStatusBar.Bottom;
				}
			}

			// スプリッタバーの位置修正
			if (VBSubst.PixelsToTwipsY(SplitImg.Top) < VBSubst.PixelsToTwipsY(AspTreeFrame.Top) + 200.0) {
				// The splitter stays at least 200 twips below the tree frame's top and at least
				// 900 twips above the form's bottom; with the frame top at 1000 twips, a splitter
				// at 1100 moves to 1200.
				SplitImg.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(AspTreeFrame.Top) + 200.0));
			} else if (VBSubst.PixelsToTwipsY(SplitImg.Top) > VBSubst.PixelsToTwipsY(this.Height) - 900.0) {
				SplitImg.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(this.Height) - 900.0));
			}

			// コントロールサイズ指定
			if (SplitChg) {
				// After a splitter drag (SplitChg) the tree frame's height follows the splitter
				// with a 20-twip gap; otherwise the splitter is placed 20 twips below the frame.
				AspTreeFrame.Height = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(SplitImg.Top) - VBSubst.PixelsToTwipsY(AspTreeFrame.Top) - 20.0));
			} else {
				SplitImg.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(AspTreeFrame.Top) + VBSubst.PixelsToTwipsY(AspTreeFrame.Height) + 20.0));
			}
			// The PDF frame moves to 5 twips under the splitter, and its height changes by the
			// shift of its bottom, so the bottom edge stays put: a bottom at 500 px that moves to
			// 530 px takes 30 px off the height.
			int bottom = AspPdfFrame.Bottom;
			AspPdfFrame.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(SplitImg.Top) + VBSubst.PixelsToTwipsY(SplitImg.Height) + 5.0));
			int bottom2 = AspPdfFrame.Bottom;
			AspPdfFrame.Height += bottom - bottom2;
			// The tree pane's vertical bar is kept between 200 twips from the left and 320 twips
			// short of the frame's width.
			if (VBSubst.PixelsToTwipsX(TreeImg.Left) < 200.0) {
				TreeImg.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(200.0));
			} else if (VBSubst.PixelsToTwipsX(TreeImg.Left) > VBSubst.PixelsToTwipsX(AspTreeFrame.Width) - 320.0) {
				TreeImg.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(AspTreeFrame.Width) - 320.0));
			}
			AspTreeView.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(5.0));
			AspTreeView.Width = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(TreeImg.Left) - 10.0));
			AspTreeView.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(5.0));
			AspTreeView.Height = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(VBSubst.PixelsToTwipsY(AspTreeFrame.Height) - 10.0));
			// The tree slide starts 10 twips right of the bar and takes the frame width left over
			// after the tree view and bar, less 24 twips.
			AspTreeSlide.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(TreeImg.Left) + VBSubst.PixelsToTwipsX(TreeImg.Width) + 10.0));
			AspTreeSlide.Width = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(AspTreeFrame.Width) - VBSubst.PixelsToTwipsX(AspTreeView.Width) - VBSubst.PixelsToTwipsX(TreeImg.Width) - 24.0));
			AspTreeSlide.Top = ExtendFunc.ToInt(VBSubst.TwipsToPixelsY(5.0));
			AspTreeSlide.Height = AspTreeView.Height;
			// The PDF pane's bar gets the same clamp against the PDF frame's width.
			if (VBSubst.PixelsToTwipsX(PDFImg.Left) < 200.0) {
				PDFImg.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(200.0));
			} else if (VBSubst.PixelsToTwipsX(PDFImg.Left) > VBSubst.PixelsToTwipsX(AspPdfFrame.Width) - 320.0) {
				PDFImg.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(AspPdfFrame.Width) - 320.0));
			}
			AspPdfList.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(4.0));
			AspPdfList.Width = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(PDFImg.Left) - 8.0));
			AspPdfList.Top = 0;
			AspPdfList.Height = AspPdfFrame.Height;
			AspPDFSlide.Left = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(PDFImg.Left) + VBSubst.PixelsToTwipsX(PDFImg.Width) + 2.0));
			AspPDFSlide.Width = ExtendFunc.ToInt(VBSubst.TwipsToPixelsX(VBSubst.PixelsToTwipsX(AspPdfFrame.Width) - VBSubst.PixelsToTwipsX(AspPdfList.Width) - VBSubst.PixelsToTwipsX(PDFImg.Width) - 24.0));
			AspPDFSlide.Top = 0;
			AspPDFSlide.Height = AspPdfList.Height;
			// The splitter images span the tree frame, and the vertical bar images take the height
			// of the control they divide.
			SplitImg.Left = AspTreeFrame.Left;
			SplitPic.Left = AspTreeFrame.Left;
			SplitImg.Width = AspTreeFrame.Width;
			SplitPic.Width = AspTreeFrame.Width;
			TreeImg.Top = AspTreeView.Top;
			TreePic.Top = AspTreeView.Top;
			TreeImg.Height = AspTreeView.Height;
			TreePic.Height = AspTreeView.Height;
			PDFImg.Top = AspPdfList.Top;
			PdfPic.Top = AspPdfList.Top;
			PDFImg.Height = AspPdfList.Height;
			PdfPic.Height = AspPdfList.Height;

		}

		#region イベントプロシージャ

		/// <summary>
		/// Selects the folder of the node named TreeLast: its place in Program, its slide and its
		/// entries.
		/// </summary>
		private void AspTreeView_Select()
		{
			if (string.IsNullOrEmpty(TreeLast)) return;
			// A key starting with "Nd2" selects the second database; the text after the first
			// three characters is the folder ID, so "Nd215" gives TreePos 15.
			Program.Tree2nd = TreeLast.StartsWith("Nd2");
			Program.TreePos = Convert.ToInt16(TreeLast.Substring(3));
			DAO.Database AspDB = DBFunc.GetDB(Program.Tree2nd ? Program._2ndDBNam : Program.AspDBNam, 0);
			// If the database cannot be opened, the slide and list keep showing the previous
			// folder.
			if (AspDB == null) return;
			DAO.Recordset FolderRst = DBFunc.GetRecordset(ref AspDB, "FolderTable");
			string SldName = "";
			if (FolderRst != null && SeekRow(FolderRst, "ID", Program.TreePos))
				SldName = Convert.ToString(FolderRst.Fields["SLDFileName"].Value);
			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref AspDB);
			// A missing folder row leaves SldName empty, which clears the slide; otherwise the
			// path is Program.CmdLin followed by the stored name.
			AspTreeSlide.FileName = string.IsNullOrEmpty(SldName) ? "" : Program.CmdLin + SldName;
			AspPdfList_Set();
		}

		private void AspPdfList_Set()
		{
			PDFSlideClick = false;
			DAO.Database AspDB = null;
			if (Program.Tree2nd)
				AspDB = DBFunc.GetDB(Program._2ndDBNam, 0);
			else
				AspDB = DBFunc.GetDB(Program.AspDBNam, 0);
			// Returns before the list is cleared, so the old entries stay.
			if (AspDB == null) { PDFSlideClick = true; return; }

			DAO.Recordset AspRecord = DBFunc.GetRecordset(ref AspDB, "SELECT * FROM PDFFileTable WHERE FolderID=" + Convert.ToString(Program.TreePos));
			string LastPDF = "";
			// AspalFlg picks which saved value, UsrLastPDF or LastPDF, holds the last PDF path.
			if (Program.AspalFlg) {
				LastPDF = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", "");
			} else {
				LastPDF = VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", "");
			}
			// The slide, list and SelPDFName are cleared first, so a folder without rows ends up
			// empty.
			AspPDFSlide.FileName = "";
			AspPdfList.Items.Clear();
			Program.SelPDFName = "";

			short cnt = 0;
			try {
				if (!(AspRecord == null)) {
					if (AspRecord.RecordCount > 0) {            //'資料がなければ抜ける
						AspRecord.MoveFirst();
						while (!AspRecord.EOF) {					//'登録されているPDFファイルを全て取得
							AspPdfList.SetSelected(AspPdfList.Items.Add(AspRecord.Fields["PDFName"].Value), true);
							cnt++;
							AspRecord.MoveNext();
						}
						if (TreePre && !(string.IsNullOrEmpty(LastPDF))) {
							// The CmdLin-length prefix is cut off and the rest upper-cased before
							// it is matched against PDFFileName.
							string PDFName = LastPDF.Substring(Program.CmdLin.Length).ToUpper();

							// Single quotes are doubled so the name cannot end the criteria
							// string.
							AspRecord.FindFirst("PDFFileName='" + PDFName.Replace("'", "''") + "'");
							if (AspRecord.NoMatch) {
								PDFName = "";	//'ファイル名無し
							} else {
								PDFName = AspRecord.Fields["PDFName"].Value;	//'PDF名
								// The first list item whose text equals the matched PDFName is
								// selected, and SelPDFName becomes CmdLin plus its file name.
								for (short i = 0; i <= cnt; i++) {
									if (string.Compare(AspPdfList.Items[i].ToString(), PDFName) == 0) {
										AspPdfList.SetSelected(i, true);
										Program.SelPDFName = Program.CmdLin + AspRecord.Fields["PDFFileName"].Value;
										break;
									}
								}
							}
						}
					}
				}
				DBFunc.CloseRecordset(ref AspRecord);
				DBFunc.CloseDB(ref AspDB);
			} catch {
				// On any error the recordset and database are still closed, and the list keeps
				// what was added so far.
				DBFunc.CloseRecordset(ref AspRecord);
				DBFunc.CloseDB(ref AspDB);
			}
		}
		#endregion
	}
}
