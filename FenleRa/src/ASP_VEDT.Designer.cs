using System;
using System.Windows.Forms;
using System.Drawing;

namespace FenleRa
{
    public partial class ASP_VEDT : Form
    {
        /// <summary>
        /// Builds the layout; the popup and editor controls start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASP_VEDT));
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.VedtMnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuFileOW = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuFileWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuFileCan = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtMnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopIpt = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopIptNew = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopIptOvw = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopTbl = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopTblNew = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopTblSel = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopCut = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtPopPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPop = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopBef = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopAft = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopRen = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopIns = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopDel = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.VedtHdrPopCpy = new System.Windows.Forms.ToolStripMenuItem();
            this.Vedt_Toolbar = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Vedt_Sld = new AlvaVel.Viewer();
            this.CurCmb = new System.Windows.Forms.ComboBox();
            this.Vedt_Combo = new System.Windows.Forms.ComboBox();
            this.Vedt_OKBtn = new System.Windows.Forms.Button();
            this.VEdt_CanBtn = new System.Windows.Forms.Button();
            this.Vedt_TreeBtn = new System.Windows.Forms.Button();
            this.CurEdit = new System.Windows.Forms.TextBox();
            this.Vedt_NowFGrid = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Vedt_FlexGrid = new System.Windows.Forms.DataGridView();
            this.NowFPic = new System.Windows.Forms.PictureBox();
            this.NowFImg = new System.Windows.Forms.PictureBox();
            this.SplitPic = new System.Windows.Forms.PictureBox();
            this.SplitImg = new System.Windows.Forms.PictureBox();
            this.MainMenu1.SuspendLayout();
            this.Vedt_Toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Vedt_NowFGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vedt_FlexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NowFPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NowFImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitImg)).BeginInit();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtMnuFile,
            this.VedtMnuEdit,
            this.VedtPopIpt,
            this.VedtPopTbl,
            this.VedtHdrPop});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(562, 24);
            this.MainMenu1.TabIndex = 10;
            // 
            // VedtMnuFile
            // 
            this.VedtMnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtMnuFileOpen,
            this.VedtMnuFileOW,
            this.VedtMnuFileWrite,
            this.VedtMnuFileCan});
            this.VedtMnuFile.Name = "VedtMnuFile";
            this.VedtMnuFile.Size = new System.Drawing.Size(67, 20);
            this.VedtMnuFile.Text = "ファイル(&F)";
            // 
            // VedtMnuFileOpen
            // 
            this.VedtMnuFileOpen.Name = "VedtMnuFileOpen";
            this.VedtMnuFileOpen.Size = new System.Drawing.Size(175, 22);
            this.VedtMnuFileOpen.Text = "開く(&O)";
            this.VedtMnuFileOpen.Click += new System.EventHandler(this.VedtMnuFileOpen_Click);
            // 
            // VedtMnuFileOW
            // 
            this.VedtMnuFileOW.Name = "VedtMnuFileOW";
            this.VedtMnuFileOW.Size = new System.Drawing.Size(175, 22);
            this.VedtMnuFileOW.Text = "上書き(&W)";
            this.VedtMnuFileOW.Click += new System.EventHandler(this.VedtMnuFileOW_Click);
            // 
            // VedtMnuFileWrite
            // 
            this.VedtMnuFileWrite.Name = "VedtMnuFileWrite";
            this.VedtMnuFileWrite.Size = new System.Drawing.Size(175, 22);
            this.VedtMnuFileWrite.Text = "名前を付けて保存(&S)";
            this.VedtMnuFileWrite.Click += new System.EventHandler(this.VedtMnuFileWrite_Click);
            // 
            // VedtMnuFileCan
            // 
            this.VedtMnuFileCan.Name = "VedtMnuFileCan";
            this.VedtMnuFileCan.Size = new System.Drawing.Size(175, 22);
            this.VedtMnuFileCan.Text = "終了(&X)";
            this.VedtMnuFileCan.Click += new System.EventHandler(this.VedtMnuFileCan_Click);
            // 
            // VedtMnuEdit
            // 
            this.VedtMnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtMnuEditCut,
            this.VedtMnuEditCopy,
            this.VedtMnuEditPaste});
            this.VedtMnuEdit.Name = "VedtMnuEdit";
            this.VedtMnuEdit.Size = new System.Drawing.Size(57, 20);
            this.VedtMnuEdit.Text = "編集(&E)";
            // 
            // VedtMnuEditCut
            // 
            this.VedtMnuEditCut.Name = "VedtMnuEditCut";
            this.VedtMnuEditCut.Size = new System.Drawing.Size(114, 22);
            this.VedtMnuEditCut.Text = "削除(&X)";
            // 
            // VedtMnuEditCopy
            // 
            this.VedtMnuEditCopy.Name = "VedtMnuEditCopy";
            this.VedtMnuEditCopy.Size = new System.Drawing.Size(114, 22);
            this.VedtMnuEditCopy.Text = "コピー(&C)";
            // 
            // VedtMnuEditPaste
            // 
            this.VedtMnuEditPaste.Name = "VedtMnuEditPaste";
            this.VedtMnuEditPaste.Size = new System.Drawing.Size(114, 22);
            this.VedtMnuEditPaste.Text = "挿入(&P)";
            // 
            // VedtPopIpt
            // 
            this.VedtPopIpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtPopIptNew,
            this.VedtPopIptOvw});
            this.VedtPopIpt.Name = "VedtPopIpt";
            this.VedtPopIpt.Size = new System.Drawing.Size(108, 20);
            this.VedtPopIpt.Text = "現在値ポップアップ";
            this.VedtPopIpt.Visible = false;
            // 
            // VedtPopIptNew
            // 
            this.VedtPopIptNew.Name = "VedtPopIptNew";
            this.VedtPopIptNew.Size = new System.Drawing.Size(131, 22);
            this.VedtPopIptNew.Text = "新規登録";
            // 
            // VedtPopIptOvw
            // 
            this.VedtPopIptOvw.Name = "VedtPopIptOvw";
            this.VedtPopIptOvw.Size = new System.Drawing.Size(131, 22);
            this.VedtPopIptOvw.Text = "上書き登録";
            // 
            // VedtPopTbl
            // 
            this.VedtPopTbl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtPopTblNew,
            this.VedtPopTblSel,
            this.VedtPopCut,
            this.VedtPopCopy,
            this.VedtPopPaste});
            this.VedtPopTbl.Name = "VedtPopTbl";
            this.VedtPopTbl.Size = new System.Drawing.Size(108, 20);
            this.VedtPopTbl.Text = "テーブルポップアップ";
            this.VedtPopTbl.Visible = false;
            // 
            // VedtPopTblNew
            // 
            this.VedtPopTblNew.Name = "VedtPopTblNew";
            this.VedtPopTblNew.Size = new System.Drawing.Size(134, 22);
            this.VedtPopTblNew.Text = "新規登録";
            // 
            // VedtPopTblSel
            // 
            this.VedtPopTblSel.Name = "VedtPopTblSel";
            this.VedtPopTblSel.Size = new System.Drawing.Size(134, 22);
            this.VedtPopTblSel.Text = "既定値選択";
            // 
            // VedtPopCut
            // 
            this.VedtPopCut.Name = "VedtPopCut";
            this.VedtPopCut.Size = new System.Drawing.Size(134, 22);
            this.VedtPopCut.Text = "行選択";
            // 
            // VedtPopCopy
            // 
            this.VedtPopCopy.Name = "VedtPopCopy";
            this.VedtPopCopy.Size = new System.Drawing.Size(134, 22);
            this.VedtPopCopy.Text = "行コピー";
            // 
            // VedtPopPaste
            // 
            this.VedtPopPaste.Name = "VedtPopPaste";
            this.VedtPopPaste.Size = new System.Drawing.Size(134, 22);
            this.VedtPopPaste.Text = "行挿入";
            // 
            // VedtHdrPop
            // 
            this.VedtHdrPop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VedtHdrPopBef,
            this.VedtHdrPopAft,
            this.VedtHdrPopRen,
            this.VedtHdrPopIns,
            this.VedtHdrPopDel,
            this.VedtHdrPopAdd,
            this.VedtHdrPopCpy});
            this.VedtHdrPop.Name = "VedtHdrPop";
            this.VedtHdrPop.Size = new System.Drawing.Size(140, 20);
            this.VedtHdrPop.Text = "テーブル見出しポップアップ";
            this.VedtHdrPop.Visible = false;
            // 
            // VedtHdrPopBef
            // 
            this.VedtHdrPopBef.Name = "VedtHdrPopBef";
            this.VedtHdrPopBef.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopBef.Text = "前へ移動";
            this.VedtHdrPopBef.Click += new System.EventHandler(this.VedtHdrPopBef_Click);
            // 
            // VedtHdrPopAft
            // 
            this.VedtHdrPopAft.Name = "VedtHdrPopAft";
            this.VedtHdrPopAft.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopAft.Text = "後へ移動";
            this.VedtHdrPopAft.Click += new System.EventHandler(this.VedtHdrPopAft_Click);
            // 
            // VedtHdrPopRen
            // 
            this.VedtHdrPopRen.Name = "VedtHdrPopRen";
            this.VedtHdrPopRen.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopRen.Text = "名前変更";
            this.VedtHdrPopRen.Click += new System.EventHandler(this.VedtHdrPopRen_Click);
            // 
            // VedtHdrPopIns
            // 
            this.VedtHdrPopIns.Name = "VedtHdrPopIns";
            this.VedtHdrPopIns.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopIns.Text = "挿入";
            this.VedtHdrPopIns.Click += new System.EventHandler(this.VedtHdrPopIns_Click);
            // 
            // VedtHdrPopDel
            // 
            this.VedtHdrPopDel.Name = "VedtHdrPopDel";
            this.VedtHdrPopDel.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopDel.Text = "削除";
            this.VedtHdrPopDel.Click += new System.EventHandler(this.VedtHdrPopDel_Click);
            // 
            // VedtHdrPopAdd
            // 
            this.VedtHdrPopAdd.Name = "VedtHdrPopAdd";
            this.VedtHdrPopAdd.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopAdd.Text = "追加";
            this.VedtHdrPopAdd.Click += new System.EventHandler(this.VedtHdrPopAdd_Click);
            // 
            // VedtHdrPopCpy
            // 
            this.VedtHdrPopCpy.Name = "VedtHdrPopCpy";
            this.VedtHdrPopCpy.Size = new System.Drawing.Size(122, 22);
            this.VedtHdrPopCpy.Text = "複写";
            this.VedtHdrPopCpy.Click += new System.EventHandler(this.VedtHdrPopCpy_Click);
            // 
            // Vedt_Toolbar
            // 
            this.Vedt_Toolbar.AutoSize = false;
            this.Vedt_Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1});
            this.Vedt_Toolbar.Location = new System.Drawing.Point(0, 24);
            this.Vedt_Toolbar.Name = "Vedt_Toolbar";
            this.Vedt_Toolbar.Size = new System.Drawing.Size(562, 37);
            this.Vedt_Toolbar.TabIndex = 11;
            this.Vedt_Toolbar.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(139, 41);
            this.toolStripButton1.Text = "２点を指示して値を指定";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.toolStripButton1.Click += new System.EventHandler(this.Vedt_Toolbar_ButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // Vedt_Sld
            // 
            this.Vedt_Sld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Vedt_Sld.BackColor = System.Drawing.Color.Black;
            this.Vedt_Sld.FileName = "";
            this.Vedt_Sld.Location = new System.Drawing.Point(272, 64);
            this.Vedt_Sld.Name = "Vedt_Sld";
            this.Vedt_Sld.Size = new System.Drawing.Size(281, 185);
            this.Vedt_Sld.TabIndex = 12;
            // 
            // CurCmb
            // 
            this.CurCmb.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CurCmb.FormattingEnabled = true;
            this.CurCmb.Location = new System.Drawing.Point(8, 440);
            this.CurCmb.Name = "CurCmb";
            this.CurCmb.Size = new System.Drawing.Size(57, 20);
            this.CurCmb.TabIndex = 13;
            this.CurCmb.Visible = false;
            this.CurCmb.DropDown += new System.EventHandler(this.CurCmb_DropDown);
            this.CurCmb.SelectedIndexChanged += new System.EventHandler(this.CurCmb_SelectedIndexChanged);
            this.CurCmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CurCmb_KeyDown);
            // 
            // Vedt_Combo
            // 
            this.Vedt_Combo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Vedt_Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Vedt_Combo.FormattingEnabled = true;
            this.Vedt_Combo.Location = new System.Drawing.Point(80, 440);
            this.Vedt_Combo.Name = "Vedt_Combo";
            this.Vedt_Combo.Size = new System.Drawing.Size(57, 20);
            this.Vedt_Combo.TabIndex = 14;
            this.Vedt_Combo.Visible = false;
            this.Vedt_Combo.SelectedIndexChanged += new System.EventHandler(this.Vedt_Combo_SelectedIndexChanged);
            this.Vedt_Combo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Vedt_Combo_KeyDown);
            this.Vedt_Combo.Leave += new System.EventHandler(this.Vedt_Combo_Leave);
            // 
            // Vedt_OKBtn
            // 
            this.Vedt_OKBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Vedt_OKBtn.Location = new System.Drawing.Point(152, 432);
            this.Vedt_OKBtn.Name = "Vedt_OKBtn";
            this.Vedt_OKBtn.Size = new System.Drawing.Size(80, 32);
            this.Vedt_OKBtn.TabIndex = 15;
            this.Vedt_OKBtn.Text = "O K";
            this.Vedt_OKBtn.UseVisualStyleBackColor = true;
            this.Vedt_OKBtn.Click += new System.EventHandler(this.Vedt_OKBtn_Click);
            // 
            // VEdt_CanBtn
            // 
            this.VEdt_CanBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.VEdt_CanBtn.Location = new System.Drawing.Point(296, 432);
            this.VEdt_CanBtn.Name = "VEdt_CanBtn";
            this.VEdt_CanBtn.Size = new System.Drawing.Size(80, 32);
            this.VEdt_CanBtn.TabIndex = 16;
            this.VEdt_CanBtn.Text = "ｷｬﾝｾﾙ";
            this.VEdt_CanBtn.UseVisualStyleBackColor = true;
            this.VEdt_CanBtn.Click += new System.EventHandler(this.VEdt_CanBtn_Click);
            // 
            // Vedt_TreeBtn
            // 
            this.Vedt_TreeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Vedt_TreeBtn.Location = new System.Drawing.Point(432, 432);
            this.Vedt_TreeBtn.Name = "Vedt_TreeBtn";
            this.Vedt_TreeBtn.Size = new System.Drawing.Size(81, 33);
            this.Vedt_TreeBtn.TabIndex = 17;
            this.Vedt_TreeBtn.Text = "シンボル選択";
            this.Vedt_TreeBtn.UseVisualStyleBackColor = true;
            this.Vedt_TreeBtn.Visible = false;
            this.Vedt_TreeBtn.Click += new System.EventHandler(this.Vedt_TreeBtn_Click);
            // 
            // CurEdit
            // 
            this.CurEdit.AcceptsReturn = true;
            this.CurEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CurEdit.BackColor = System.Drawing.SystemColors.Control;
            this.CurEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CurEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CurEdit.Location = new System.Drawing.Point(520, 440);
            this.CurEdit.Name = "CurEdit";
            this.CurEdit.Size = new System.Drawing.Size(33, 19);
            this.CurEdit.TabIndex = 18;
            this.CurEdit.Visible = false;
            this.CurEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CurEdit_KeyDown);
            this.CurEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CurEdit_KeyUp);
            // 
            // Vedt_NowFGrid
            // 
            this.Vedt_NowFGrid.AllowUserToAddRows = false;
            this.Vedt_NowFGrid.AllowUserToResizeRows = false;
            this.Vedt_NowFGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Vedt_NowFGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Vedt_NowFGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.Vedt_NowFGrid.Location = new System.Drawing.Point(8, 64);
            this.Vedt_NowFGrid.MultiSelect = false;
            this.Vedt_NowFGrid.Name = "Vedt_NowFGrid";
            this.Vedt_NowFGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.Vedt_NowFGrid.RowHeadersVisible = false;
            this.Vedt_NowFGrid.RowTemplate.Height = 21;
            this.Vedt_NowFGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Vedt_NowFGrid.Size = new System.Drawing.Size(249, 185);
            this.Vedt_NowFGrid.TabIndex = 20;
            this.Vedt_NowFGrid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.Vedt_NowFGrid_CellValidated);
            this.Vedt_NowFGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Vedt_NowFGrid_Scroll);
            this.Vedt_NowFGrid.Click += new System.EventHandler(this.Vedt_NowFGrid_ClickEvent);
            this.Vedt_NowFGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Vedt_NowFGrid_KeyDown);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.HeaderText = "変数名(別名)";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn2.HeaderText = "現在の値";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // Vedt_FlexGrid
            // 
            this.Vedt_FlexGrid.AllowUserToAddRows = false;
            this.Vedt_FlexGrid.AllowUserToResizeRows = false;
            this.Vedt_FlexGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Vedt_FlexGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Vedt_FlexGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Vedt_FlexGrid.Location = new System.Drawing.Point(8, 268);
            this.Vedt_FlexGrid.MultiSelect = false;
            this.Vedt_FlexGrid.Name = "Vedt_FlexGrid";
            this.Vedt_FlexGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.Vedt_FlexGrid.RowHeadersVisible = false;
            this.Vedt_FlexGrid.RowTemplate.Height = 21;
            this.Vedt_FlexGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Vedt_FlexGrid.Size = new System.Drawing.Size(545, 158);
            this.Vedt_FlexGrid.TabIndex = 19;
            this.Vedt_FlexGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Vedt_FlexGrid_Scroll);
            this.Vedt_FlexGrid.Click += new System.EventHandler(this.Vedt_FlexGrid_ClickEvent);
            this.Vedt_FlexGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Vedt_FlexGrid_KeyDown);
            this.Vedt_FlexGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Vedt_FlexGrid_MouseDown);
            // 
            // NowFPic
            // 
            this.NowFPic.BackColor = System.Drawing.SystemColors.ControlDark;
            this.NowFPic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NowFPic.Cursor = System.Windows.Forms.Cursors.Default;
            this.NowFPic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.NowFPic.Location = new System.Drawing.Point(260, 127);
            this.NowFPic.Name = "NowFPic";
            this.NowFPic.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.NowFPic.Size = new System.Drawing.Size(9, 41);
            this.NowFPic.TabIndex = 21;
            this.NowFPic.TabStop = false;
            this.NowFPic.Visible = false;
            // 
            // NowFImg
            // 
            this.NowFImg.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.NowFImg.Location = new System.Drawing.Point(260, 71);
            this.NowFImg.Name = "NowFImg";
            this.NowFImg.Size = new System.Drawing.Size(9, 41);
            this.NowFImg.TabIndex = 22;
            this.NowFImg.TabStop = false;
            this.NowFImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NowFImg_MouseDown);
            this.NowFImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NowFImg_MouseMove);
            this.NowFImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NowFImg_MouseUp);
            // 
            // SplitPic
            // 
            this.SplitPic.BackColor = System.Drawing.SystemColors.ControlDark;
            this.SplitPic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitPic.Cursor = System.Windows.Forms.Cursors.Default;
            this.SplitPic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SplitPic.Location = new System.Drawing.Point(196, 255);
            this.SplitPic.Name = "SplitPic";
            this.SplitPic.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SplitPic.Size = new System.Drawing.Size(161, 9);
            this.SplitPic.TabIndex = 23;
            this.SplitPic.TabStop = false;
            this.SplitPic.Visible = false;
            // 
            // SplitImg
            // 
            this.SplitImg.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.SplitImg.Location = new System.Drawing.Point(60, 254);
            this.SplitImg.Name = "SplitImg";
            this.SplitImg.Size = new System.Drawing.Size(113, 9);
            this.SplitImg.TabIndex = 24;
            this.SplitImg.TabStop = false;
            this.SplitImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseDown);
            this.SplitImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseMove);
            this.SplitImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SplitImg_MouseUp);
            // 
            // ASP_VEDT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 471);
            this.Controls.Add(this.SplitPic);
            this.Controls.Add(this.SplitImg);
            this.Controls.Add(this.NowFPic);
            this.Controls.Add(this.NowFImg);
            this.Controls.Add(this.Vedt_NowFGrid);
            this.Controls.Add(this.Vedt_FlexGrid);
            this.Controls.Add(this.CurEdit);
            this.Controls.Add(this.Vedt_TreeBtn);
            this.Controls.Add(this.VEdt_CanBtn);
            this.Controls.Add(this.Vedt_OKBtn);
            this.Controls.Add(this.Vedt_Combo);
            this.Controls.Add(this.CurCmb);
            this.Controls.Add(this.Vedt_Sld);
            this.Controls.Add(this.Vedt_Toolbar);
            this.Controls.Add(this.MainMenu1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(372, 316);
            this.MainMenuStrip = this.MainMenu1;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(578, 510);
            this.Name = "ASP_VEDT";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Aspal2 変数入力";
            this.Activated += new System.EventHandler(this.ASP_VEDT_Activated);
            this.Load += new System.EventHandler(this.ASP_VEDT_Load);
            this.Resize += new System.EventHandler(this.ASP_VEDT_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Vedt_Toolbar.ResumeLayout(false);
            this.Vedt_Toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Vedt_NowFGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vedt_FlexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NowFPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NowFImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
