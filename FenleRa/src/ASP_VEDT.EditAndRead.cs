/*
 * Edits and loads the headings and rows of an ASP table shown in two grids, backed by a scratch
 * Access database named ASPALNOW.mdb in the temp folder. Vedt_PDF_Read fills Vedt_NowFGrid and the
 * NowTable work table from the $VAR section of the selected text file. Vedt_PMN_Read then reads
 * the matching .PMN file and updates the NowTable rows that Vedt_PDF_Read created, so it must run
 * after it. It also builds the Vedt_FlexGrid columns and rows and copies each fixed-width record
 * into a new PmnTable. The CurEdit handlers let the user rename Vedt_FlexGrid column headings in
 * place; they share ClickCol, ClickRow and SelFlg with the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;
using DAO;
using VBLib;
using TVDccl;
using AlvaVel;

namespace FenleRa
{
	// ASP表編集ツール
	public partial class ASP_VEDT : Form
	{
        //////////////////////////////////////////////////////////////////////////////
        //  名称        ：  Key_Down                   
        //  処理概要    ：  編集項目
        //	解説		: 
        //////////////////////////////////////////////////////////////////////////////
        private void CurEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled only when SelFlg is 2; in that mode CurEdit edits a column heading,
            // not a cell.
            Keys KeyC = e.KeyCode;
            // When SelFlg is 1 the heading editor is not used, so every key is ignored.
            if (SelFlg == 1)
            {
            }
            else if (SelFlg == 2)
            {
                // Enter commits the text to both HeaderText and the header cell value, hides the
                // editor and returns focus to the grid.
                if (KeyC == Keys.Enter)
                {   //Return
                    Vedt_FlexGrid.Columns[ClickCol].HeaderText = CurEdit.Text;
                    Vedt_FlexGrid.Columns[ClickCol].HeaderCell.Value = CurEdit.Text;
                    CurEdit.Visible = false;
                    CurEdit_NowFSet(ClickRow, ClickCol);
                    Vedt_FlexGrid.Focus();
                }
                else if (KeyC == Keys.Left)
                {   //左矢印
                    // The lower bound is 1, not 0, so the editor never moves onto column 0, which
                    // holds the row numbers set in Vedt_PMN_Read.
                    if (ClickCol > 1)
                    {
                        // The heading is committed before ClickCol changes, so the text goes to
                        // the column that was being edited.
                        Vedt_FlexGrid.Columns[ClickCol].HeaderText = CurEdit.Text;
                        Vedt_FlexGrid.Columns[ClickCol].HeaderCell.Value = CurEdit.Text;
                        CurEdit.Visible = false;
                        CurEdit_NowFSet(ClickRow, ClickCol);
                        ClickCol--;
                        Vedt_FlexGrid.ClearSelection();
                        // DataGridView accepts FullColumnSelect only when no column uses automatic
                        // sorting, which is why Vedt_PMN_Read sets every column to NotSortable.
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                        for (int i = Vedt_FlexGrid.RowCount - 1; i >= 0; i--)
                        {
                            Vedt_FlexGrid[ClickCol, i].Selected = true;
                        }
                        // The column must be selected before CurEdit_Show runs, because
                        // CurEdit_Show reads ClickCol back from SelectedColumns[0].
                        Vedt_FlexGrid.Columns[ClickCol].Selected = true;
                        CurEdit_Show();
                    }
                }
                else if (KeyC == Keys.Right || KeyC == Keys.Tab)
                {   //Tab,右矢印
                    // pmax is the last column index; Right or Tab on the last column does nothing.
                    int pmax = Vedt_FlexGrid.ColumnCount - 1;
                    if (ClickCol < pmax)
                    {
                        Vedt_FlexGrid.Columns[ClickCol].HeaderText = CurEdit.Text;
                        Vedt_FlexGrid.Columns[ClickCol].HeaderCell.Value = CurEdit.Text;
                        CurEdit.Visible = false;
                        CurEdit_NowFSet(ClickRow, ClickCol);
                        ClickCol++;
                        Vedt_FlexGrid.ClearSelection();
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                        for (int i = Vedt_FlexGrid.RowCount - 1; i >= 0; i--)
                        {
                            Vedt_FlexGrid[ClickCol, i].Selected = true;
                        }
                        Vedt_FlexGrid.Columns[ClickCol].Selected = true;
                        CurEdit_Show();
                    }
                }
                else if (KeyC == Keys.Escape)
                {   // esc
                    // Escape hides the editor without writing its text, so the heading keeps its
                    // previous value.
                    CurEdit.Visible = false;
                    Vedt_FlexGrid.Focus();
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        //  名称        ：  Key_Up                   
        //  処理概要    ：  編集項目
        //	解説		: 
        //////////////////////////////////////////////////////////////////////////////
        private void CurEdit_KeyUp(object sender, KeyEventArgs e)
        {
            // Focus goes back to the visible editor after each key is released, so the key
            // handling above does not leave CurEdit without focus.
            if (SelFlg == 2)
            {
                if (CurEdit.Visible == true)
                    CurEdit.Focus();  // CurEdit にフォーカスを移す
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        //  名称        ：  CurEdit_Show                   
        //  処理概要    ：  現在編集位置にコントロールを表示
        //	解説		: 
        //////////////////////////////////////////////////////////////////////////////
        private void CurEdit_Show()
        {
            // The method only runs in heading-edit mode and only when a column is selected;
            // otherwise the editor stays hidden.
            if (SelFlg == 1)
                return;

            if (Vedt_FlexGrid.SelectedColumns.Count == 0)
                return;

            DataGridViewColumn gcol = Vedt_FlexGrid.SelectedColumns[0];
            // ClickCol is taken from the first selected column, so the editor follows whatever
            // column the caller selected.
            ClickCol = Convert.ToInt16(gcol.Index);
            // A ClickRow of -1 marks the header rather than a data row, and it is passed on to
            // CurEdit_NowFSet when the edit is committed.
            ClickRow = -1;

            // The rectangle is relative to the grid, so the grid's own Top and Left are added;
            // this assumes CurEdit and the grid share the same parent.
            Rectangle Rx = Vedt_FlexGrid.GetColumnDisplayRectangle(ClickCol, false);
            CurEdit.Top = Vedt_FlexGrid.Top + Rx.Top;
            CurEdit.Left = Vedt_FlexGrid.Left + Rx.Left;
            CurEdit.Width = Rx.Width;
            CurEdit.Height = Rx.Height;

            // The editor starts with the current heading so the user edits it rather than retyping
            // it.
            CurEdit.Text = gcol.HeaderText;

            CurEdit.Visible = true;
            CurEdit.BringToFront();
            CurEdit.Show();
            CurEdit.Focus();
        }

        /// <summary>
        /// Reads the variable definitions and shows one row per variable in Vedt_NowFGrid, storing
        /// each variable in NowTable with default display settings.
        /// </summary>
        private void Vedt_PDF_Read()
        {
            // 先頭列の凍結解除
            Vedt_NowFGrid.Columns[0].Frozen = false;

            // ベンチベース.PDF の変数
            VCnt = 0;

            // ワークＤＢ作成（変数）
            NowTblDb_Create();

            // An early return here or at the recordset check happens before the try block, so the
            // no-variables display in finally is skipped.
            Database NowDB = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
            if (NowDB == null)
                return;
            Recordset NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM NowTable");
            if(NowRst == null)
            {
                DBFunc.CloseDB(ref NowDB);
                return;
            }

            try
            {
                // Valnum 0 is a placeholder row for the comment column; Vedt_PMN_Read finds it
                // with "Valnum = 0" and fills it in.
                NowRst.AddNew();
                NowRst.Fields["Valnum"].Value = 0; 
                NowRst.Fields["ValNo"].Value = 0; 
                NowRst.Fields["ValName"].Value = "";
                NowRst.Fields["Valdis"].Value = 0;
                NowRst.Fields["ValLen"].Value = 0; 
                NowRst.Fields["ValSmall"].Value  = 0; 
                NowRst.Update();

                // PDFテキストファイル
                using (StreamReader r1 = new StreamReader(Program.SelPDFName, Encoding.Default))
                {
                    string buf1 = "";
                    // 変数
                    while ((buf1 = r1.ReadLine()) != null)
                    {
                        // Lines are skipped until the $VAR marker, compared without regard to
                        // case; if no marker is found, no variables are read.
                        if (ExtendFunc.CompareNoCase(buf1, "$VAR"))
                            break;
                    }
                    if (ExtendFunc.CompareNoCase(buf1, "$VAR"))
                    {
                        string buf;
                        while ((buf = r1.ReadLine()) != null)
                        {
                            // The variable section ends at $GEO or at end of file.
                            if (ExtendFunc.CompareNoCase(buf, "$GEO"))
                                break;
                            string st1 = "";
                            string st2 = "";
                            string st3 = "";
                            // VarDataAnalysis splits a line into number (st1), name (st2) and a
                            // third part (st3); lines it rejects are skipped and not counted.
                            if (VarDataAnalysis(buf, ref st1, ref st2, ref st3))
                            {
                                VCnt++;
                                // strVDef is filled from index 1, because VCnt is incremented
                                // first.
                                strVDef[VCnt] = st3;
                                int n1 = Convert.ToInt32(st1);
                                int w1;
                                // Example: st1 "3", st2 "W" gives the row "V3" with "W" in the
                                // second column in ExecMode 3, and "V3(W)" with st3 otherwise.
                                if (Program.ExecMode == 3)
                                {
                                    w1 = Vedt_NowFGrid.Rows.Add(new object[] { "V" + n1.ToString(), st2 });
                                }
                                else
                                {
                                    w1 = Vedt_NowFGrid.Rows.Add(new object[] { "V" + n1.ToString() + "(" + st2 + ")", st3 });
                                }

                                // Making the selection colours equal to the normal button colours
                                // keeps the label column looking unselected; only column 1 is
                                // editable.
                                DataGridViewCellStyle cs = new DataGridViewCellStyle();
                                cs.SelectionBackColor = SystemColors.ButtonFace;
                                cs.SelectionForeColor = SystemColors.ControlText;
                                Vedt_NowFGrid.Rows[w1].Cells[0].Style = cs;
                                Vedt_NowFGrid.Rows[w1].Cells[1].ReadOnly = false;

                                // Valnum is the 1-based position in the grid; Vedt_PMN_Read later
                                // uses Valnum - 1 as the grid row index. ValNo is the number from
                                // the file and is what PMN definitions refer to.
                                NowRst.AddNew();
                                NowRst.Fields["Valnum"].Value = VCnt.ToString();
                                NowRst.Fields["ValNo"].Value = n1.ToString();
                                NowRst.Fields["ValName"].Value = st2;
                                NowRst.Fields["Valdis"].Value = 0;
                                NowRst.Fields["ValLen"].Value = 10;
                                NowRst.Fields["ValSmall"].Value = 0;
                                NowRst.Update();
                            }
                        }
                    }
                }
            }
            catch
            {
                // 変数が存在しない場合
                return;
            }
            finally
            {
                // This also runs after the catch block's return, so the database is closed even
                // when reading fails partway through.
                DBFunc.CloseRecordset(ref NowRst);
                DBFunc.CloseDB(ref NowDB);

                // 先頭列の凍結（変数がない場合）
                if (VCnt == 0)
                {
                    // With no variables, column 0 becomes one frozen, full-width column whose
                    // heading says there are no variables.
                    Vedt_NowFGrid.Columns[0].Frozen = true;
                    Vedt_NowFGrid.Columns[0].Width = Vedt_NowFGrid.Width;
                    Vedt_NowFGrid.Columns[0].HeaderText = "変数がありません";
                }
            }
        }

        /// <summary>
        /// Builds Vedt_FlexGrid and PmnTable from the .PMN file next to the selected file. EMsg
        /// records how far it got, so the catch block can choose between an empty table, a blank
        /// editable table or a truncated one.
        /// </summary>
        private void Vedt_PMN_Read()
        {
            // EMsg is set to 1, 2 or 3 as the work progresses; 0 is never assigned here.
            short EMsg = 3;  // 0:データチェック 1:ワークDB作成 2:ファイル作成 3:その他 

            // DB
            Database NowDB = null;
            Recordset NowRst = null;
            string fnam = FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb");

            // コレクション
            int n1 = 0;                        // nループ

            // 表定義 PMN 要素数
            short c1 = 0;                      // 定義数
            // t1 is the index of the last grid data row in use; -1 means none yet.
            int t1 = -1;                     // 件数カウンタ

            try
            {
                NowDB = DBFunc.GetDB(fnam, 0);
                if (NowDB == null)
                    throw new Exception();
                NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM NowTable");
                if (NowRst == null)
                    throw new Exception();
                EMsg = 1; // ---------------------------------------------------- 1:ワークDB作成

                // PMNテキストファイル
                string buf;
                // The .PMN path is the selected file with its extension replaced; if the file is
                // missing, the exception leaves EMsg at 1.
                string wPMN = Path.ChangeExtension(Program.SelPDFName, "PMN");
                // ファイルがない場合例外（通常処理はこない）
                if (!File.Exists(wPMN))
                    throw new Exception();

                using (StreamReader r1 = new StreamReader(wPMN, Encoding.Default))
                {
                    EMsg = 2; // --------------------------------------------- 2:PMNファイルオープン
                    // 一行目 識別子
                    buf = r1.ReadLine();
                    // ２行目 項目件数
                    buf = r1.ReadLine();
                    // The second line gives the number of column definitions; the first line is
                    // read and ignored.
                    c1 = Convert.ToInt16(buf);
                    PMNMax = c1;

                    // とりあえず列数確定
                    Vedt_FlexGrid.ColumnCount = 1;
                    Vedt_FlexGrid.Columns[0].Frozen = false; // 見出し列の固定を解除
                    Vedt_FlexGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable; // 見出し列のソートを禁止

                    // st1 collects the PmnTable column list; for two definitions it ends as "ValID
                    // COUNTER, Val1 TEXT, Val2 TEXT".
                    string st1 = "ValID COUNTER";

                    // PMNデータ
                    List<Int32> c2 = new List<Int32>();
                    while (n1 < c1)
                    {
                        n1++;
                        buf = r1.ReadLine();

                        string s1 = buf;
                        // Each definition starts with its 1-based sequence number; a missing line
                        // or a wrong number stops reading definitions early.
                        if (s1 == null || s1.Length == 0 || n1 != ExtendFunc.ConvertToInt32(s1))
                            break;

                        // The other four lines of a definition are: the kind (comment or a
                        // variable reference), the field width in characters, the decimal places
                        // and the heading.
                        string s2 = r1.ReadLine();
                        int l1 = Convert.ToInt32(r1.ReadLine());
                        c2.Add(l1);
                        short d1 = Convert.ToInt16(r1.ReadLine());

                        string s3 = r1.ReadLine();

                        // 列項目追加
                        Vedt_FlexGrid.Columns.Add(s3, s3);
                        // 見出し列のソートを禁止
                        Vedt_FlexGrid.Columns[Vedt_FlexGrid.ColumnCount - 1].Frozen = false;
                        Vedt_FlexGrid.Columns[Vedt_FlexGrid.ColumnCount - 1].SortMode = DataGridViewColumnSortMode.NotSortable;

                        // ワークDB作成
                        if (ExtendFunc.CompareNoCase(s2, "ｺﾒﾝﾄ"))
                        {
                            // A comment definition updates the placeholder row that Vedt_PDF_Read
                            // added with Valnum 0.
                            NowRst.FindFirst("Valnum = 0");
                            if (!NowRst.NoMatch)
                            {
                                NowRst.Edit();
                                NowRst.Fields["ValName"].Value = s3;
                                NowRst.Fields["Valdis"].Value = n1;
                                NowRst.Fields["ValLen"].Value = l1;
                                NowRst.Fields["ValSmall"].Value = d1;
                                NowRst.Update();
                            }
                        }
                        else
                        {
                            // The first character of the kind is dropped and the rest is read as a
                            // number, so "V3" finds the NowTable row with ValNo 3.
                            string wno = ExtendFunc.ConvertToInt32(s2.Substring(1)).ToString();
                            NowRst.FindFirst("ValNo = " + Convert.ToString(wno));
                            if (!NowRst.NoMatch)
                            {
                                NowRst.Edit();
                                NowRst.Fields["ValName"].Value = s3;
                                NowRst.Fields["Valdis"].Value = n1;
                                NowRst.Fields["ValLen"].Value = l1;
                                NowRst.Fields["ValSmall"].Value = d1;
                                NowRst.Update();
                                if (Program.ExecMode == 3)
                                {
                                    // Valnum k maps to grid row k - 1, because Vedt_PDF_Read added
                                    // the grid rows in Valnum order, starting at 1.
                                    Vedt_NowFGrid.Rows[NowRst.Fields["Valnum"].Value - 1].Cells[1].Value = s3;
                                }
                            }
                        }

                        // 表表示データ
                        st1 = st1 + ", Val" + Convert.ToString(n1) + " TEXT";
                    }

                    DBFunc.CloseRecordset(ref NowRst);

                    // PmnTable gets one text column per definition read, after a counter column;
                    // the database is then closed and reopened before PmnTable is opened.
                    EMsg = 3; // --------------------------------------------------3:ワークDB作成
                    // ＤＢ作成
                    NowDB.Execute("CREATE TABLE PmnTable (" + st1 + ");");
                    DBFunc.CloseDB(ref NowDB);

                    NowDB = DBFunc.GetDB(fnam, 0);
                    if (NowDB == null)
                        throw new Exception();
                    NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM PmnTable");
                    if (NowRst == null)
                        throw new Exception();



                    EMsg = 2; // --------------------------------------------- 2:PMNファイルオープン
                    // The line after the definitions gives the record count. A missing or blank
                    // line here fails at EMsg 2 with n1 still holding the definition count.
                    string wbuf = r1.ReadLine();
                    if (wbuf == null || wbuf.Trim().Length == 0)
                        throw new Exception();
                    TblMax = Convert.ToInt32(wbuf.Trim());

                    string wfiller = "";
                    // wfiller is a blank record as wide as all fields together; for example,
                    // widths 4 and 6 give 10 spaces.
                    foreach (Int32 w1 in c2)
                    {
                        wfiller += string.Concat(Enumerable.Repeat(" ", w1));
                    }
                    t1 = -1;
                    n1 = 0;
                    while (n1 < TblMax)
                    {
                        n1++;
                        buf = r1.ReadLine();
                        // A blank record still counts toward TblMax. In ExecMode 3 it becomes an
                        // all-blank row; in other modes it is dropped.
                        if ((buf == null || buf.Trim().Length == 0))
                        {
                            if (Program.ExecMode != 3)       // 総合運転席 2:複合 3:単一
                            {
                                continue;
                            }
                            else
                            {
                                buf = wfiller;
                            }
                        }

                        // 1列目
                        // 列目項目取得
                        string s1 = ExtendFunc.Left(buf, c2[0]).Trim();

                        // 行検索 :
                        // 一致した場合はその行に入れる : CSVの行が分割されている
                        //                              : テーブル行の一致は1列目
                        Boolean f1 = false;
                        Int32 ww = 0;
                        // The search runs backwards over rows already filled, matching column 1
                        // case-insensitively. A match means this record continues an earlier row
                        // with the same first field, and ww keeps that row index.
                        for (ww = t1; ww >= 0; ww--)
                        {
                            Object gyo = Vedt_FlexGrid[1, ww].Value;
                            if (gyo != null && !String.IsNullOrEmpty(s1) && (ExtendFunc.CompareNoCase(s1, gyo.ToString())))
                            {
                                f1 = true;
                                break;
                            }
                        }
                        // A new row is started when there is no match. In ExecMode 3 a row is
                        // added even on a match, and the loop below moves it into place.
                        if (f1 == false || Program.ExecMode == 3)  // 総合運転席 2:複合 3:単一
                        {
                            t1++;
                            if (Vedt_FlexGrid.RowCount <= t1)
                            {
                                Vedt_FlexGrid.Rows.Add();
                            }
                            DataGridViewCellStyle cs = new DataGridViewCellStyle();
                            cs.SelectionBackColor = SystemColors.ButtonFace;
                            cs.SelectionForeColor = SystemColors.ControlText;
                            Vedt_FlexGrid.Rows[t1].Cells[0].Style = cs;
                            foreach (DataGridViewCell vc in Vedt_FlexGrid.Rows[t1].Cells)
                            {
                                // Column 0 is always read-only; the other cells are editable only
                                // when EdtFlg is set.
                                if (vc.ColumnIndex == 0 || (!EdtFlg))
                                {
                                    vc.ReadOnly = true;
                                }
                                else
                                {
                                    vc.ReadOnly = false;
                                }
                            }

                            // Column 0 shows the 1-based row number.
                            Vedt_FlexGrid[0, t1].Value = Convert.ToString(t1 + 1);
                        }

                        // 2列目以降
                        int m1 = 0;
                        int k1 = 0; // byte pos
                        // Each record becomes one PmnTable row, including continuation records
                        // that do not start a new grid row.
                        NowRst.AddNew(); // pmn流し込み用
                        // Only the definitions actually read have a width and a PmnTable column.
                        while (m1 < c2.Count)
                        {
                            string s2 = ""; // 列目項目取得
                            // Fields are cut from running offset k1. A field that would reach the
                            // end of the line takes the rest of the line via Mid, and a field past
                            // the end is empty.
                            if (buf.Length > (k1 + c2[m1]))
                            {
                                s2 = buf.Substring(k1, c2[m1]).Trim();
                            }
                            else if (buf.Length > k1)
                            {
                                s2 = ExtendFunc.Mid(buf, k1).Trim();
                            }
                            // Field index m1 + 1 skips the ValID counter column.
                            NowRst.Fields[m1 + 1].Value = s2; // 流し込み用

                            k1 = k1 + c2[m1];
                            m1++;
                            // m1 has already been incremented, so grid column m1 is the field's
                            // column, one past the row-number column.
                            if (f1 == false)
                            {
                                Vedt_FlexGrid[m1, t1].Value = s2;    // pmn画面表示用
                            }
                            else if (Program.ExecMode == 3)  // 総合運転席 2:複合 3:単一
                            {
                                // In ExecMode 3 a continuation is placed directly below its
                                // matching row. Cells from ww+2 to t1 move down one row; for
                                // example, with ww 2 and t1 5, rows 5←4 and 4←3, and the value
                                // goes into row 3.
                                for (Int32 w2 = t1; w2 >= ww + 2; w2 += -1)
                                {
                                    Vedt_FlexGrid[m1, w2].Value = Vedt_FlexGrid[m1, w2 - 1].Value;
                                }
                                Vedt_FlexGrid[m1, ww + 1].Value = s2;
                            }
                        }
                        NowRst.Update();
                    }
                }

                // No grid row was filled.
                if (t1 == -1)
                {
                    // In ExecMode 2 the grid becomes a single "no table" column; in other modes it
                    // keeps one numbered empty row and TblMax is set to 1.
                    if (Program.ExecMode == 2)   // 総合運転席 2:複合 3:単一
                    {
                        Vedt_FlexGrid.RowCount = 1;
                        Vedt_FlexGrid.ColumnCount = 1;
                        Vedt_FlexGrid.Columns[0].Width = 3600;
                        Vedt_FlexGrid.Columns[0].HeaderText = "テーブルはありません";
                    }
                    else
                    {
                        Vedt_FlexGrid.RowCount = 2;
                        Vedt_FlexGrid[0, 0].Value = "1";
                        TblMax = 1;
                    }
                }
                else
                {
                    // Rows left over from earlier contents are trimmed so that only rows 0 to t1
                    // remain.
                    if (Vedt_FlexGrid.RowCount > (t1 + 1))
                    {
                        Vedt_FlexGrid.RowCount = t1 + 1;
                    }
                }

            }
            catch
            {
                // A failure at phase 1, or at phase 2 before any definition was read, means no
                // usable .PMN data, so a default table is built instead. A failure at phase 3
                // matches neither branch and leaves the grid as it was.
                if ((EMsg == 1 || (EMsg == 2 && n1 == 0)))
                {
                    try
                    {
                        // Example: with ExecMode 3 and VCnt 2, the grid gets 4 columns: the row
                        // number, "呼び" for the comment, and one column per variable. Valnum 0 to 2
                        // get Valdis 1 to 3.
                        if (Program.ExecMode == 3 && VCnt > 0)          // 総合運転席 2:複合 3:単一
                        {
                            c1 = (short)(VCnt + 1);
                            TblMax = 1;

                            Vedt_FlexGrid.RowCount = 2;
                            // The new columns are made NotSortable so that CurEdit_KeyDown can
                            // switch to FullColumnSelect.
                            Vedt_FlexGrid.ColumnCount = VCnt + 2;
                            foreach (DataGridViewColumn NewColumn in Vedt_FlexGrid.Columns)
                                NewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                            // ワークDB
                            for (n1 = 0; n1 <= VCnt; n1++)
                            {
                                // NowRst is still the NowTable recordset here only when the failure
                                // came before PmnTable was opened. If NowRst is null, the
                                // surrounding empty catch swallows the error.
                                NowRst.FindFirst("Valnum = " + Convert.ToString(n1));
                                if (!NowRst.NoMatch)
                                {
                                    NowRst.Edit();
                                    if (n1 == 0)
                                    {
                                        NowRst.Fields["ValName"].Value = "呼び";
                                        Vedt_FlexGrid.Columns[1].HeaderText = "呼び";
                                    }
                                    else
                                    {
                                        Vedt_FlexGrid.Columns[n1 + 1].HeaderText = NowRst.Fields["ValName"].Value;
                                    }
                                    NowRst.Fields["Valdis"].Value = n1 + 1;
                                    NowRst.Fields["ValLen"].Value = 10;
                                    NowRst.Fields["ValSmall"].Value = 0;
                                    NowRst.Update();
                                }
                            }

                            // The row is numbered while two rows exist, then the count drops to 1;
                            // NewPmn marks the table as newly created.
                            Vedt_FlexGrid[0, 0].Value = "1";
                            Vedt_FlexGrid.RowCount = 1;
                            NewPmn = true;
                        }
                        else
                        {
                            // Any other case, or an error inside this fallback that is caught and
                            // ignored, ends with a single "no table" column.
                            TblMax = 0;
                            Vedt_FlexGrid.RowCount = 1;
                            Vedt_FlexGrid.ColumnCount = 1;
                            Vedt_FlexGrid.Columns[0].Width = 3600;
                            Vedt_FlexGrid.Columns[0].HeaderText = "テーブルはありません";
                            NewPmn = false;

                        }
                    }
                    catch { }
                }
                else if (EMsg == 2)
                {
                    // At phase 2, TblMax becomes whatever n1 held when reading failed, and the
                    // grid gets that many rows plus one.
                    TblMax = n1;
                    Vedt_FlexGrid.RowCount = TblMax + 1;
                }
            }
            finally
            {
                // This runs on every path, including after the recordset and database were already
                // closed and reopened in the try block.
                DBFunc.CloseRecordset(ref NowRst);
                DBFunc.CloseDB(ref NowDB);
            }
        }
	}
}
