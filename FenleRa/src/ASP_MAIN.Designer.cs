using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace FenleRa
{
	public partial class ASP_MAIN : Form
	{
		//メモ：以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使って変更してください。
		//コード エディタは使用しないでください。
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASP_MAIN));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.AspMnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuFileCan = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuEditAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuEditDel = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuEditEdt = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuDisp = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuDispTB = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuDispSB = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPop = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopDel = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopEdt = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopTool = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopCut = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.AspMnuPopSort = new System.Windows.Forms.ToolStripMenuItem();
			this.AspTreeImgList = new System.Windows.Forms.ImageList(this.components);
			this.AspTreeFrame = new System.Windows.Forms.GroupBox();
			this.AspTreeSlide = new AlvaVel.Viewer();
			this.TreePic = new System.Windows.Forms.PictureBox();
			this.TreeImg = new System.Windows.Forms.PictureBox();
			this.AspTreeView = new System.Windows.Forms.TreeView();
			this.SplitPic = new System.Windows.Forms.PictureBox();
			this.SplitImg = new System.Windows.Forms.PictureBox();
			this.AspPdfFrame = new System.Windows.Forms.GroupBox();
			this.AspPDFSlide = new AlvaVel.Viewer();
			this.AspPdfList = new System.Windows.Forms.ListBox();
			this.PdfPic = new System.Windows.Forms.PictureBox();
			this.PDFImg = new System.Windows.Forms.PictureBox();
			this.AspStatusBar = new System.Windows.Forms.Label();
			this.AspToolbar = new System.Windows.Forms.ToolStrip();
			this.Tbar_Open = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Tbar_Cansel = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.MainMenu1.SuspendLayout();
			this.AspTreeFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TreePic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TreeImg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitImg)).BeginInit();
			this.AspPdfFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PdfPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PDFImg)).BeginInit();
			this.AspToolbar.SuspendLayout();
			this.SuspendLayout();
			//
			//MainMenu1
			//
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AspMnuFile,
				this.AspMnuEdit,
				this.AspMnuDisp,
				this.AspMnuPop
			});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(386, 24);
			this.MainMenu1.TabIndex = 0;
			this.MainMenu1.Text = "menuStrip1";
			//
			//AspMnuFile
			//
			this.AspMnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AspMnuFileOpen,
				this.AspMnuFileCan
			});
			this.AspMnuFile.Name = "AspMnuFile";
			this.AspMnuFile.Size = new System.Drawing.Size(67, 20);
			this.AspMnuFile.Text = "ファイル(&F)";
			//
			//AspMnuFileOpen
			//
			this.AspMnuFileOpen.Name = "AspMnuFileOpen";
			this.AspMnuFileOpen.Size = new System.Drawing.Size(119, 22);
			this.AspMnuFileOpen.Text = "開く(&O)";
			this.AspMnuFileOpen.Click += new System.EventHandler(this.AspMnuFileOpen_Click);
			//
			//AspMnuFileCan
			//
			this.AspMnuFileCan.Name = "AspMnuFileCan";
			this.AspMnuFileCan.Size = new System.Drawing.Size(119, 22);
			this.AspMnuFileCan.Text = "ｷｬﾝｾﾙ(&X)";
			this.AspMnuFileCan.Click += new System.EventHandler(this.AspMnuFileCan_Click);
			//
			//AspMnuEdit
			//
			this.AspMnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AspMnuEditAdd,
				this.AspMnuEditDel,
				this.AspMnuEditEdt
			});
			this.AspMnuEdit.Name = "AspMnuEdit";
			this.AspMnuEdit.Size = new System.Drawing.Size(57, 20);
			this.AspMnuEdit.Text = "編集(&E)";
			//
			//AspMnuEditAdd
			//
			this.AspMnuEditAdd.Name = "AspMnuEditAdd";
			this.AspMnuEditAdd.Size = new System.Drawing.Size(133, 22);
			this.AspMnuEditAdd.Text = "新規登録(&I)";
			this.AspMnuEditAdd.Click += new System.EventHandler(this.AspMnuEditAdd_Click);
			//
			//AspMnuEditDel
			//
			this.AspMnuEditDel.Name = "AspMnuEditDel";
			this.AspMnuEditDel.Size = new System.Drawing.Size(133, 22);
			this.AspMnuEditDel.Text = "削除(&D)";
			this.AspMnuEditDel.Click += new System.EventHandler(this.AspMnuEditDel_Click);
			//
			//AspMnuEditEdt
			//
			this.AspMnuEditEdt.Name = "AspMnuEditEdt";
			this.AspMnuEditEdt.Size = new System.Drawing.Size(133, 22);
			this.AspMnuEditEdt.Text = "変更(&E)";
			this.AspMnuEditEdt.Click += new System.EventHandler(this.AspMnuEditEdt_Click);
			//
			//AspMnuDisp
			//
			this.AspMnuDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AspMnuDispTB,
				this.AspMnuDispSB
			});
			this.AspMnuDisp.Name = "AspMnuDisp";
			this.AspMnuDisp.Size = new System.Drawing.Size(58, 20);
			this.AspMnuDisp.Text = "表示(&V)";
			//
			//AspMnuDispTB
			//
			this.AspMnuDispTB.Checked = true;
			this.AspMnuDispTB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AspMnuDispTB.Name = "AspMnuDispTB";
			this.AspMnuDispTB.Size = new System.Drawing.Size(136, 22);
			this.AspMnuDispTB.Text = "ﾂｰﾙﾊﾞｰ(&T)";
			this.AspMnuDispTB.Click += new System.EventHandler(this.AspMnuDispTB_Click);
			//
			//AspMnuDispSB
			//
			this.AspMnuDispSB.Checked = true;
			this.AspMnuDispSB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AspMnuDispSB.Name = "AspMnuDispSB";
			this.AspMnuDispSB.Size = new System.Drawing.Size(136, 22);
			this.AspMnuDispSB.Text = "ｽﾃｰﾀｽﾊﾞｰ(&S)";
			this.AspMnuDispSB.Click += new System.EventHandler(this.AspMnuDispSB_Click);
			//
			//AspMnuPop
			//
			this.AspMnuPop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AspMnuPopAdd,
				this.AspMnuPopDel,
				this.AspMnuPopEdt,
				this.AspMnuPopTool,
				this.AspMnuPopCopy,
				this.AspMnuPopCut,
				this.AspMnuPopPaste,
				this.AspMnuPopSort
			});
			this.AspMnuPop.Name = "AspMnuPop";
			this.AspMnuPop.Size = new System.Drawing.Size(120, 20);
			this.AspMnuPop.Text = "Aspal2 シンボル編集";
			this.AspMnuPop.Visible = false;
			//
			//AspMnuPopAdd
			//
			this.AspMnuPopAdd.Name = "AspMnuPopAdd";
			this.AspMnuPopAdd.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopAdd.Text = "新規登録(&I)";
			this.AspMnuPopAdd.Click += new System.EventHandler(this.AspMnuPopAdd_Click);
			//
			//AspMnuPopDel
			//
			this.AspMnuPopDel.Name = "AspMnuPopDel";
			this.AspMnuPopDel.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopDel.Text = "削除(&D)";
			this.AspMnuPopDel.Click += new System.EventHandler(this.AspMnuPopDel_Click);
			//
			//AspMnuPopEdt
			//
			this.AspMnuPopEdt.Name = "AspMnuPopEdt";
			this.AspMnuPopEdt.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopEdt.Text = "変更(&E)";
			this.AspMnuPopEdt.Click += new System.EventHandler(this.AspMnuPopEdt_Click);
			//
			//AspMnuPopTool
			//
			this.AspMnuPopTool.Name = "AspMnuPopTool";
			this.AspMnuPopTool.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopTool.Text = "ツール(&T)";
			this.AspMnuPopTool.Visible = false;
			this.AspMnuPopTool.Click += new System.EventHandler(this.AspMnuPopTool_Click);
			//
			//AspMnuPopCopy
			//
			this.AspMnuPopCopy.Name = "AspMnuPopCopy";
			this.AspMnuPopCopy.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopCopy.Text = "フォルダコピー(&C)";
			this.AspMnuPopCopy.Visible = false;
			this.AspMnuPopCopy.Click += new System.EventHandler(this.AspMnuPopCopy_Click);
			//
			//AspMnuPopCut
			//
			this.AspMnuPopCut.Name = "AspMnuPopCut";
			this.AspMnuPopCut.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopCut.Text = "フォルダ移動(&M)";
			this.AspMnuPopCut.Click += new System.EventHandler(this.AspMnuPopCut_Click);
			//
			//AspMnuPopPaste
			//
			this.AspMnuPopPaste.Name = "AspMnuPopPaste";
			this.AspMnuPopPaste.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopPaste.Text = "フォルダ貼付け(&P)";
			this.AspMnuPopPaste.Click += new System.EventHandler(this.AspMnuPopPaste_Click);
			//
			//AspMnuPopSort
			//
			this.AspMnuPopSort.Checked = true;
			this.AspMnuPopSort.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AspMnuPopSort.Name = "AspMnuPopSort";
			this.AspMnuPopSort.Size = new System.Drawing.Size(157, 22);
			this.AspMnuPopSort.Text = "ソート(&S)";
			this.AspMnuPopSort.Visible = false;
			//
			//AspTreeImgList
			//
			this.AspTreeImgList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("AspTreeImgList.ImageStream");
			this.AspTreeImgList.TransparentColor = System.Drawing.Color.Transparent;
			this.AspTreeImgList.Images.SetKeyName(0, "CloseFolder.ico");
			this.AspTreeImgList.Images.SetKeyName(1, "OpenFolder.ico");
			//
			//AspTreeFrame
			//
			this.AspTreeFrame.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.AspTreeFrame.BackColor = System.Drawing.SystemColors.Window;
			this.AspTreeFrame.Controls.Add(this.AspTreeSlide);
			this.AspTreeFrame.Controls.Add(this.TreePic);
			this.AspTreeFrame.Controls.Add(this.TreeImg);
			this.AspTreeFrame.Controls.Add(this.AspTreeView);
			this.AspTreeFrame.Location = new System.Drawing.Point(4, 86);
			this.AspTreeFrame.Name = "AspTreeFrame";
			this.AspTreeFrame.Padding = new System.Windows.Forms.Padding(0);
			this.AspTreeFrame.Size = new System.Drawing.Size(378, 121);
			this.AspTreeFrame.TabIndex = 2;
			this.AspTreeFrame.TabStop = false;
			//
			//AspTreeSlide
			//
			this.AspTreeSlide.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.AspTreeSlide.BackColor = System.Drawing.Color.Black;
			this.AspTreeSlide.FileName = "";
			this.AspTreeSlide.Location = new System.Drawing.Point(176, 14);
			this.AspTreeSlide.Name = "AspTreeSlide";
			this.AspTreeSlide.Size = new System.Drawing.Size(191, 100);
			this.AspTreeSlide.TabIndex = 13;
			//
			//TreePic
			//
			this.TreePic.BackColor = System.Drawing.SystemColors.ControlDark;
			this.TreePic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TreePic.Cursor = System.Windows.Forms.Cursors.Default;
			this.TreePic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TreePic.Location = new System.Drawing.Point(162, 72);
			this.TreePic.Name = "TreePic";
			this.TreePic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.TreePic.Size = new System.Drawing.Size(9, 41);
			this.TreePic.TabIndex = 11;
			this.TreePic.TabStop = false;
			//
			//TreeImg
			//
			this.TreeImg.Cursor = System.Windows.Forms.Cursors.SizeWE;
			this.TreeImg.Location = new System.Drawing.Point(162, 16);
			this.TreeImg.Name = "TreeImg";
			this.TreeImg.Size = new System.Drawing.Size(9, 41);
			this.TreeImg.TabIndex = 12;
			this.TreeImg.TabStop = false;
			this.TreeImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeImg_MouseDown);
			this.TreeImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TreeImg_MouseMove);
			this.TreeImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeImg_MouseUp);
			//
			//AspTreeView
			//
			this.AspTreeView.HideSelection = false;
			this.AspTreeView.ImageIndex = 0;
			this.AspTreeView.ImageList = this.AspTreeImgList;
			this.AspTreeView.Location = new System.Drawing.Point(8, 16);
			this.AspTreeView.Name = "AspTreeView";
			this.AspTreeView.SelectedImageKey = "OpenFolder.ico";
			this.AspTreeView.Size = new System.Drawing.Size(145, 97);
			this.AspTreeView.TabIndex = 0;
			this.AspTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.AspTreeView_Collapse);
			this.AspTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.AspTreeView_BeforExpand);
			this.AspTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.AspTreeView_Expand);
			this.AspTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AspTreeView_NodeClick);
			this.AspTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AspTreeView_MouseDownEvent);
			this.AspTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AspTreeView_MouseUpEvent);
			//
			//SplitPic
			//
			this.SplitPic.BackColor = System.Drawing.SystemColors.ControlDark;
			this.SplitPic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SplitPic.Cursor = System.Windows.Forms.Cursors.Default;
			this.SplitPic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SplitPic.Location = new System.Drawing.Point(144, 240);
			this.SplitPic.Name = "SplitPic";
			this.SplitPic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SplitPic.Size = new System.Drawing.Size(161, 9);
			this.SplitPic.TabIndex = 14;
			this.SplitPic.TabStop = false;
			this.SplitPic.Visible = false;
			//
			//SplitImg
			//
			this.SplitImg.Cursor = System.Windows.Forms.Cursors.SizeNS;
			this.SplitImg.Location = new System.Drawing.Point(8, 240);
			this.SplitImg.Name = "SplitImg";
			this.SplitImg.Size = new System.Drawing.Size(113, 9);
			this.SplitImg.TabIndex = 15;
			this.SplitImg.TabStop = false;
			this.SplitImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseDown);
			this.SplitImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseMove);
			this.SplitImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseUp);
			//
			//AspPdfFrame
			//
			this.AspPdfFrame.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.AspPdfFrame.BackColor = System.Drawing.SystemColors.Control;
			this.AspPdfFrame.Controls.Add(this.AspPDFSlide);
			this.AspPdfFrame.Controls.Add(this.AspPdfList);
			this.AspPdfFrame.Controls.Add(this.PdfPic);
			this.AspPdfFrame.Controls.Add(this.PDFImg);
			this.AspPdfFrame.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AspPdfFrame.Location = new System.Drawing.Point(4, 264);
			this.AspPdfFrame.Name = "AspPdfFrame";
			this.AspPdfFrame.Padding = new System.Windows.Forms.Padding(0);
			this.AspPdfFrame.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.AspPdfFrame.Size = new System.Drawing.Size(378, 149);
			this.AspPdfFrame.TabIndex = 16;
			this.AspPdfFrame.TabStop = false;
			//
			//AspPDFSlide
			//
			this.AspPDFSlide.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.AspPDFSlide.BackColor = System.Drawing.Color.Black;
			this.AspPDFSlide.FileName = "";
			this.AspPDFSlide.Location = new System.Drawing.Point(150, 10);
			this.AspPDFSlide.Name = "AspPDFSlide";
			this.AspPDFSlide.Size = new System.Drawing.Size(223, 130);
			this.AspPDFSlide.TabIndex = 7;
			this.AspPDFSlide.LButtonDown += new System.EventHandler(this.AspPDFSlide_LButtonDown);
			this.AspPDFSlide.LButtonUp += new System.EventHandler(this.AspPDFSlide_LButtonUp);
			//
			//AspPdfList
			//
			this.AspPdfList.BackColor = System.Drawing.SystemColors.Window;
			this.AspPdfList.Cursor = System.Windows.Forms.Cursors.Default;
			this.AspPdfList.ForeColor = System.Drawing.SystemColors.WindowText;
			this.AspPdfList.ItemHeight = 15;
			this.AspPdfList.Location = new System.Drawing.Point(6, 15);
			this.AspPdfList.Name = "AspPdfList";
			this.AspPdfList.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.AspPdfList.Size = new System.Drawing.Size(121, 124);
			this.AspPdfList.TabIndex = 5;
			this.AspPdfList.SelectedIndexChanged += new System.EventHandler(this.AspPdfList_SelectedIndexChanged);
			this.AspPdfList.DoubleClick += new System.EventHandler(this.AspPdfList_DoubleClick);
			this.AspPdfList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AspPdfList_MouseDown);
			this.AspPdfList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AspPdfList_MouseUp);
			//
			//PdfPic
			//
			this.PdfPic.BackColor = System.Drawing.SystemColors.ControlDark;
			this.PdfPic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PdfPic.Cursor = System.Windows.Forms.Cursors.Default;
			this.PdfPic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PdfPic.Location = new System.Drawing.Point(136, 64);
			this.PdfPic.Name = "PdfPic";
			this.PdfPic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PdfPic.Size = new System.Drawing.Size(9, 49);
			this.PdfPic.TabIndex = 10;
			this.PdfPic.TabStop = false;
			//
			//PDFImg
			//
			this.PDFImg.Cursor = System.Windows.Forms.Cursors.SizeWE;
			this.PDFImg.Location = new System.Drawing.Point(136, 16);
			this.PDFImg.Name = "PDFImg";
			this.PDFImg.Size = new System.Drawing.Size(9, 41);
			this.PDFImg.TabIndex = 11;
			this.PDFImg.TabStop = false;
			this.PDFImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PDFImg_MouseDown);
			this.PDFImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PDFImg_MouseMove);
			this.PDFImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PDFImg_MouseUp);
			//
			//AspStatusBar
			//
			this.AspStatusBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.AspStatusBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.AspStatusBar.Location = new System.Drawing.Point(4, 67);
			this.AspStatusBar.Name = "AspStatusBar";
			this.AspStatusBar.Size = new System.Drawing.Size(378, 17);
			this.AspStatusBar.TabIndex = 17;
			this.AspStatusBar.Text = "label1";
			this.AspStatusBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//AspToolbar
			//
			this.AspToolbar.AutoSize = false;
			this.AspToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Tbar_Open,
				this.toolStripSeparator1,
				this.Tbar_Cansel,
				this.toolStripSeparator2
			});
			this.AspToolbar.Location = new System.Drawing.Point(0, 24);
			this.AspToolbar.Name = "AspToolbar";
			this.AspToolbar.Size = new System.Drawing.Size(386, 43);
			this.AspToolbar.TabIndex = 1;
			this.AspToolbar.Text = "toolStrip1";
			this.AspToolbar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.AspToolbar_ButtonClick);
			//
			//Tbar_Open
			//
			this.Tbar_Open.AutoSize = false;
			this.Tbar_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.Tbar_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Tbar_Open.Name = "Tbar_Open";
			this.Tbar_Open.Size = new System.Drawing.Size(43, 43);
			this.Tbar_Open.Text = "開く";
			this.Tbar_Open.ToolTipText = "開く";
			//
			//toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 43);
			//
			//Tbar_Cansel
			//
			this.Tbar_Cansel.AutoSize = false;
			this.Tbar_Cansel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.Tbar_Cansel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Tbar_Cansel.Name = "Tbar_Cansel";
			this.Tbar_Cansel.Size = new System.Drawing.Size(43, 43);
			this.Tbar_Cansel.Text = "ｷｬﾝｾﾙ";
			this.Tbar_Cansel.ToolTipText = "ｷｬﾝｾﾙ";
			//
			//toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 43);
			//
			//ASP_MAIN
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(386, 422);
			this.Controls.Add(this.AspToolbar);
			this.Controls.Add(this.AspStatusBar);
			this.Controls.Add(this.AspPdfFrame);
			this.Controls.Add(this.SplitPic);
			this.Controls.Add(this.AspTreeFrame);
			this.Controls.Add(this.SplitImg);
			this.Controls.Add(this.MainMenu1);
			this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(128));
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MainMenuStrip = this.MainMenu1;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimumSize = new System.Drawing.Size(402, 461);
			this.Name = "ASP_MAIN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Aspal シンボル選択";
			this.Activated += new System.EventHandler(this.ASP_MAIN_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ASP_MAIN_FormClosed);
			this.Load += new System.EventHandler(this.ASP_MAIN_Load);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.AspTreeFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TreePic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TreeImg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitImg)).EndInit();
			this.AspPdfFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PdfPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PDFImg)).EndInit();
			this.AspToolbar.ResumeLayout(false);
			this.AspToolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.ToolStripMenuItem AspMnuFile;
		private System.Windows.Forms.ToolStripMenuItem AspMnuFileOpen;
		private System.Windows.Forms.ToolStripMenuItem AspMnuFileCan;
		private System.Windows.Forms.ToolStripMenuItem AspMnuEdit;
		private System.Windows.Forms.ToolStripMenuItem AspMnuEditAdd;
		private System.Windows.Forms.ToolStripMenuItem AspMnuEditDel;
		private System.Windows.Forms.ToolStripMenuItem AspMnuEditEdt;
		private System.Windows.Forms.ToolStripMenuItem AspMnuDisp;
		private System.Windows.Forms.ToolStripMenuItem AspMnuDispTB;
		private System.Windows.Forms.ToolStripMenuItem AspMnuDispSB;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPop;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopAdd;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopDel;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopEdt;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopTool;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopCopy;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopCut;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopPaste;
		private System.Windows.Forms.ToolStripMenuItem AspMnuPopSort;
		private System.Windows.Forms.ImageList AspTreeImgList;
		private System.Windows.Forms.GroupBox AspTreeFrame;
		private AlvaVel.Viewer AspTreeSlide;
		private System.Windows.Forms.PictureBox TreePic;
		private System.Windows.Forms.PictureBox TreeImg;
		private System.Windows.Forms.TreeView AspTreeView;
		private System.Windows.Forms.PictureBox SplitPic;
		private System.Windows.Forms.PictureBox SplitImg;
		private System.Windows.Forms.GroupBox AspPdfFrame;
		private AlvaVel.Viewer AspPDFSlide;
		private System.Windows.Forms.ListBox AspPdfList;
		private System.Windows.Forms.PictureBox PdfPic;
		private System.Windows.Forms.PictureBox PDFImg;
		private System.Windows.Forms.Label AspStatusBar;
		private System.Windows.Forms.ToolStrip AspToolbar;
		private System.Windows.Forms.ToolStripButton Tbar_Open;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton Tbar_Cansel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	}
}
