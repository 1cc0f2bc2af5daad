/*
 * Handles the mouse, keyboard, context-menu and toolbar actions for the editor form's table grid
 * (Vedt_FlexGrid) and its value grid (Vedt_NowFGrid). Menu handlers append or duplicate rows and
 * append columns, keeping column 0 as a read-only 1-based row number and TblMax equal to the row
 * count. Clicks switch the grid between row, column and cell selection, and a right click on a
 * header sets up and opens the context menu. When EdtFlg is false, a left click on a row copies
 * that row's values into column 1 of Vedt_NowFGrid, matching columns by name through the NowTable
 * database table, and records the row in Program.LastTbl. The toolbar handler then commits any
 * open editor, writes Vedt_NowFGrid and the last table to two temporary files and to settings, and
 * closes the form. SelFlg chooses where an open CurEdit's text is committed: 1 writes it into
 * Vedt_NowFGrid and 2 makes it the header of the clicked Vedt_FlexGrid column.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using VBLib;
using TVDccl;

namespace FenleRa
{
    public partial class ASP_VEDT : Form
    {
        /// <summary>
        /// Works in whichever selection mode the last header click set. In row mode it appends one
        /// row at the end. In column mode it clones the single selected column and appends the
        /// clone as the new rightmost column, whichever column was selected.
        /// </summary>
        private void VedtHdrPopAdd_Click(object sender, EventArgs e)
        {

            if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {

                //新規行（ヘッダ以外）
                Vedt_FlexGrid.Rows.Add(1);
                // After the Add, RCnt is the new row count, so the new row's index is RCnt - 1 and
                // its number is RCnt. For example, 4 rows become 5, and row index 4 is numbered
                // 5.0 in column 0.
                int RCnt = Vedt_FlexGrid.Rows.Count;
                Vedt_FlexGrid[0, RCnt - 1].Value = Convert.ToSingle(RCnt);
                // Giving the selection the button-face colours makes the number cell look the same
                // whether or not its row is selected.
                DataGridViewCellStyle CellStyle = new DataGridViewCellStyle()
                {
                    SelectionBackColor = SystemColors.ButtonFace,
                    SelectionForeColor = SystemColors.ControlText
                };
                Vedt_FlexGrid.Rows[RCnt - 1].Cells[0].Style = CellStyle;
                foreach (DataGridViewCell CurCell in Vedt_FlexGrid.Rows[RCnt - 1].Cells)
                {
                    // Column 0 is always read-only, and every cell is read-only when EdtFlg is
                    // false.
                    if ((CurCell.ColumnIndex == 0) || (EdtFlg == false))
                       CurCell.ReadOnly = true;
                    else
                        CurCell.ReadOnly = false;
                }
                // TblMax must track the row count, because the key handler ignores every key while
                // TblMax is 0.
                TblMax = RCnt;
                //アクティブ行
                Vedt_FlexGrid.Rows[RCnt - 1].Selected = true;
                Vedt_FlexGrid.FirstDisplayedScrollingRowIndex = RCnt - 1;
                CurEdit_Show();
            }
            else if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
            {
                //列挿入
                if (Vedt_FlexGrid.SelectedColumns.Count != 1)
                    return;

                // The early return above ensures exactly one column is selected. Clone copies the
                // column's settings but not its cell values, so the new column starts empty.
                int CurCol = Vedt_FlexGrid.SelectedColumns[0].Index;
                DataGridViewColumn newCol = (DataGridViewColumn)Vedt_FlexGrid.Columns[CurCol].Clone();
                newCol.Frozen = false;
                newCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                // The copied header is replaced, and the name and header text are cleared, so the
                // new column starts untitled. Frozen is set false so the column scrolls with the
                // rest, and it is not sortable.
                newCol.HeaderCell = new DataGridViewColumnHeaderCell();
                newCol.Name = "";
                newCol.HeaderText = "";
                Vedt_FlexGrid.Columns.Add(newCol);

                //追加列
                Vedt_FlexGrid.Columns[Vedt_FlexGrid.ColumnCount - 1].Selected = true;
                Vedt_FlexGrid.FirstDisplayedScrollingColumnIndex = Vedt_FlexGrid.ColumnCount - 1;
                int CurCnt = Vedt_FlexGrid.Rows.Count;
                // Sets the read-only flag on every existing cell of the new column to match
                // EdtFlg.
                for (int i = 0; i < CurCnt; i++)
                    Vedt_FlexGrid[Vedt_FlexGrid.ColumnCount - 1, i].ReadOnly = (EdtFlg == false);
                CurCombo_Show();
            }
        }

        /// <summary>
        /// Duplicates the first selected row. A blank row is inserted at its index, which pushes
        /// the original down by one, and the original's values are then copied up into the blank
        /// row. Example: with row 2 selected, a new row appears at index 2, the original moves to
        /// index 3, and column 0 is renumbered from index 2 onward as 3, 4 and so on.
        /// </summary>
        private void VedtHdrPopCpy_Click(object sender, EventArgs e)
        {
            //行コピー
            if (Vedt_FlexGrid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                if (Vedt_FlexGrid.SelectedRows.Count == 0)
                    return;

                int CurRow = Vedt_FlexGrid.SelectedRows[0].Index;

                // The original row now sits at CurRow + 1. The steps below rely on that shift.
                Vedt_FlexGrid.Rows.Insert(CurRow, 1);
                DataGridViewCellStyle CellStyle = new DataGridViewCellStyle()
                {
                    SelectionBackColor = SystemColors.ButtonFace,
                    SelectionForeColor = SystemColors.ControlText
                };
                Vedt_FlexGrid.Rows[CurRow].Cells[0].Style = CellStyle;
                foreach (DataGridViewCell Cell in Vedt_FlexGrid.Rows[CurRow].Cells)
                {
                    if ((Cell.ColumnIndex == 0) || (EdtFlg == false))
                        Cell.ReadOnly = true;
                    else
                        Cell.ReadOnly = false;
                }
                int CurCnt = Vedt_FlexGrid.Rows.Count;
                // Every row from the insertion point down has moved by one, so each is renumbered
                // with its index + 1.
                for (int i = CurRow; i < CurCnt; i++)
                    Vedt_FlexGrid[0, i].Value = Convert.ToSingle(i + 1);
                int ColCnt = Vedt_FlexGrid.ColumnCount;
                // Column 0 is left out because it was just renumbered. Only the data columns are
                // copied from the shifted original.
                for (int i = 1; i < ColCnt; i++)
                    Vedt_FlexGrid[i, CurRow].Value = Vedt_FlexGrid[i, CurRow + 1].Value;

                // Selection moves to the original row, and TblMax takes the new row count.
                Vedt_FlexGrid.Rows[CurRow + 1].Selected = true;
                TblMax = CurCnt;
            }
        }

        private void Vedt_Toolbar_ButtonClick(object sender, EventArgs e)
        {
            // Any editor still open is committed first, in the same way a grid click commits it,
            // so the files written below include the last edit.
            if (CurEdit.Visible == true)
            {
                CurEdit.Visible = false;
                if (SelFlg == 1)
                {
                    Vedt_NowFGrid[NowCol, NowRow].Value = CurEdit.Text;
                }
                else if (SelFlg == 2)
                {
                    Vedt_FlexGrid.Columns[ClickCol].HeaderText = CurEdit.Text;
                    Vedt_FlexGrid.Columns[ClickCol].HeaderCell.Value = CurEdit.Text;
                    // With SelFlg 2, CurEdit's text becomes both the header text and the header
                    // cell value of column ClickCol.
                    CurEdit_NowFSet(ClickRow, ClickCol);
                }
            }
            else if (CurCmb.Visible == true)
            {
                // CurCmb's text is committed to the Vedt_NowFGrid cell at NowCol, NowRow, but
                // CurCmb is not hidden here.
                Vedt_NowFGrid[NowCol, NowRow].Value = CurCmb.Text;
            }

            // If Vedt_NowFChk returns false, nothing is written and the form stays open.
            if (Vedt_NowFChk() == false)
                return;

            // Overwrites aspal.ret in the temporary folder using Shift_JIS. The first line is
            // VCnt, followed by two lines for each of the first VCnt rows of Vedt_NowFGrid: column
            // 0, then column 1. For example, VCnt 3 gives 7 lines. ToString is called on each
            // Value, so each of these cells needs a value here.
            using(StreamWriter writer = new StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret"), false, Encoding.GetEncoding("shift_jis")))
            {
                writer.WriteLine(VCnt.ToString());
                for (int i = 0; i < VCnt; i++)
                {
                    writer.WriteLine(Vedt_NowFGrid[0, i].Value.ToString());
                    string CurVal = Vedt_NowFGrid[1, i].Value.ToString();
                    writer.WriteLine(CurVal);
                    // Column 1 is also saved as a setting named by mode and the 1-based row:
                    // AspTbl1, AspTbl2 and so on when AspalFlg is true, or SmbTbl1 and so on
                    // otherwise.
                    if (Program.AspalFlg == true)
                        VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspTbl" + (i + 1).ToString(), CurVal);
                    else
                        VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "SmbTbl" + (i + 1).ToString(), CurVal);
                }
                writer.Close();
            }

            // aspal.ret2 holds two lines: the selected PDF name, then the mode tag ASPAL or
            // PARASMB chosen by AspalFlg.
            using (StreamWriter writer = new StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, Encoding.GetEncoding("shift_jis")))
            {
                writer.WriteLine(Program.SelPDFName);
                if (Program.AspalFlg == true)
                    writer.WriteLine("ASPAL");
                else
                    writer.WriteLine("PARASMB");

                writer.Close();
            }

            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMode", "4");
            // DistNo is the 1-based row of the first selected cell in Vedt_NowFGrid, or 0 when no
            // cell is selected.
            int CurSel = 0;
            if (Vedt_NowFGrid.SelectedCells.Count > 0)
                CurSel = Vedt_NowFGrid.SelectedCells[0].RowIndex + 1;
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "DistNo", CurSel.ToString());
            // LastTbl holds the 0-based row chosen by a click, so it is saved + 1 as a 1-based
            // number. AspalFlg picks between the Usr-prefixed keys and the plain keys.
            if (Program.AspalFlg == true)
            {
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrTBLLast", Convert.ToString(Program.LastTbl + 1));
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", Program.SelPDFName);
            }
            else
            {
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TBLLast", Convert.ToString(Program.LastTbl + 1));
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", Program.SelPDFName);
            }
            // SelectVar is set true only on this path, after both files and all settings have been
            // written.
            Program.SelectVar = true;
            Close();
        }

        private void Vedt_FlexGrid_ClickEvent(object sender, EventArgs e)
        {
            // The cast assumes the event always carries mouse arguments.
            MouseEventArgs evt = (MouseEventArgs)e;

            // HitTest returns -1 for the row on a column-header click and -1 for the column on a
            // row-header click. Both are -1 on the top-left corner.
            DataGridView.HitTestInfo CurGrid = ((DataGridView)sender).HitTest(evt.X, evt.Y);

            int CurRow = CurGrid.RowIndex;      // クリック行．ヘッダのときはー１
            int CurCol = CurGrid.ColumnIndex;   // クリック列．ヘッダのときはー１

            // In edit mode, an open CurEdit is committed exactly as the toolbar commits it, and an
            // open Vedt_Combo is closed and reset before the click is handled.
            if (EdtFlg == true)
            {
                //クリック時の処理
                if (CurEdit.Visible == true)
                {
                    //テキストボックス表示中
                    CurEdit.Visible = false;
                    if (SelFlg == 1)
                    {
                        //固有変数グリッド
                        Vedt_NowFGrid[NowCol, NowRow].Value = CurEdit.Text;
                    }
                    else if (SelFlg == 2)
                    {
                        //注入場所グリッド
                        Vedt_FlexGrid.Columns[ClickCol].HeaderText = CurEdit.Text;
                        Vedt_FlexGrid.Columns[ClickCol].HeaderCell.Value = CurEdit.Text;
                        CurEdit_NowFSet(ClickRow, ClickCol);
                    }
                }
                if (Vedt_Combo.Visible == true)
                {
                    //コンボボックス表示中
                    Vedt_Combo.Visible = false;
                    Vedt_Combo.SelectedItem = 0;
                    CurCombo_Sel();
                }

                // A right click on a column header selects that whole column, and a right click in
                // column 0 selects that whole row. Both then configure and show the context menu.
                // A right click anywhere else just selects the single cell and shows no menu.
                if (evt.Button == MouseButtons.Right)
                {
                    //右ボタン押下
                    bool Sh_REN = false;
                    // CurCol > 0 excludes the numbering column, so only data columns can be
                    // selected as whole columns.
                    if ((CurCol > 0) && (CurRow == -1))
                    {
                        // 注入場所の列
                        int ClmMax = Vedt_FlexGrid.ColumnCount - 1;

                        Vedt_FlexGrid.ClearSelection();
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                        // Every cell of the column is marked as well as the column itself, so
                        // SelectedCells also reflects the selection.
                        for (int i = Vedt_FlexGrid.RowCount - 1; i >= 0; i--)
                            Vedt_FlexGrid[CurCol, i].Selected = true;
                        Vedt_FlexGrid.Columns[CurCol].Selected = true;
                        
                        int ndx;
                        // IndexOf returns -1 when the item is not in the menu, so every item is
                        // adjusted only after that check.
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopBef);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            // Before is disabled on column 1, the first data column. After is
                            // disabled on the last column.
                            Vedt_FlexMenu.Items[ndx].Enabled = (CurCol > 1);
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopAft);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = (CurCol != ClmMax);
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopRen);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = true;
                        }
                        int ndxi = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopIns);
                        int ndxa = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopAdd);
                        // Insert and Add are allowed only while ColumnCount is below VCnt + 2. For
                        // example, with VCnt 5, both stay available up to 6 columns. At 7 columns,
                        // Insert is disabled and Add is hidden.
                        if ((Vedt_FlexGrid.ColumnCount < (VCnt + 2)))
                        {
                            if (ndxi != -1)
                            {
                                Vedt_FlexMenu.Items[ndxi].Visible = true;
                                Vedt_FlexMenu.Items[ndxi].Enabled = true;
                            }
                            if (ndxa != -1)
                            {
                                // Add is shown only when the last column was clicked, because
                                // appending always happens at the right edge.
                                if ((ClmMax == CurCol))
                                {
                                    Vedt_FlexMenu.Items[ndxa].Visible = true;
                                    Vedt_FlexMenu.Items[ndxa].Enabled = true;
                                }
                                else
                                    Vedt_FlexMenu.Items[ndxa].Visible = false;
                            }
                        }
                        else
                        {
                            if (ndxi != -1)
                            {
                                Vedt_FlexMenu.Items[ndxi].Visible = true;
                                Vedt_FlexMenu.Items[ndxi].Enabled = false;
                            }
                            if (ndxa != -1)
                            {
                                Vedt_FlexMenu.Items[ndxa].Visible = false;
                            }
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopDel);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = true;
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopCpy);
                        if (ndx != -1)
                        {
                            // Copy is hidden for columns because the copy handler only acts in row
                            // mode.
                            Vedt_FlexMenu.Items[ndx].Visible = false;
                        }
                        Sh_REN = true;
                    }
                    else if ((CurCol == 0) && (CurRow >= 0))
                    {
                        //リストのヘッダー（縦）
                        // 各Pon名のある列
                        int ClmMax = Vedt_FlexGrid.RowCount - 1;
                        
                        Vedt_FlexGrid.ClearSelection();
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                        for (int i = Vedt_FlexGrid.ColumnCount - 1; i >= 0; i--)
                            Vedt_FlexGrid[i, CurRow].Selected = true;
                        Vedt_FlexGrid.Rows[CurRow].Selected = true;
                        
                        int ndx;
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopBef);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            // Before is disabled on row 0 and After on the last row. Rename is
                            // hidden, Insert, Delete and Copy are enabled, and Add is shown only
                            // on the last row.
                            Vedt_FlexMenu.Items[ndx].Enabled = (CurRow != 0);
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopAft);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = (CurRow != ClmMax);
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopRen);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = false;
                        }
                        int ndxi = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopIns);
                        if (ndxi != -1)
                        {
                            Vedt_FlexMenu.Items[ndxi].Visible = true;
                            Vedt_FlexMenu.Items[ndxi].Enabled = true;
                        }
                        int ndxa = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopAdd);
                        if (ndxa != -1)
                        {
                            if ((CurRow == ClmMax))
                            {
                                Vedt_FlexMenu.Items[ndxa].Visible = true;
                                Vedt_FlexMenu.Items[ndxa].Enabled = true;
                            }
                            else
                                Vedt_FlexMenu.Items[ndxa].Visible = false;
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopDel);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = true;
                        }
                        ndx = Vedt_FlexMenu.Items.IndexOf(VedtHdrPopCpy);
                        if (ndx != -1)
                        {
                            Vedt_FlexMenu.Items[ndx].Visible = true;
                            Vedt_FlexMenu.Items[ndx].Enabled = true;
                        }
                        Sh_REN = true;
                    }
                    else
                    {
                        Vedt_FlexGrid.ClearSelection();
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
                        if ((CurCol > 0) && (CurRow >= 0))
                            Vedt_FlexGrid[CurCol, CurRow].Selected = true;
                    }
                    // The menu opens at the click point, only after one of the two header cases
                    // configured it.
                    if (Sh_REN == true)
                        Vedt_FlexMenu.Show(Vedt_FlexGrid, evt.Location);

                }
                else if (evt.Button == MouseButtons.Left)
                {
                    //左ボタン押下
                    if ((CurCol > 0) && (CurRow == -1))
                    {
                        // 注入場所の列

                        CurEdit.Visible = false;
                        // A left click on a header closes CurEdit and CurCmb without committing
                        // them. Their text was already committed at the top of this handler only
                        // for CurEdit.
                        CurCmb.Visible = false;
                        if (Vedt_Combo.Visible == true)
                        {
                            //コンボボックス表示中
                            Vedt_Combo.Visible = false;
                            Vedt_Combo.SelectedItem = 0;
                            CurCombo_Sel();
                        }
                        int ClmMax = Vedt_FlexGrid.ColumnCount;
                        Vedt_FlexGrid.ClearSelection();
                        // Column mode is set before the cells are selected, so the column
                        // selection is not lost to a mode change.
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                        for (int i = Vedt_FlexGrid.RowCount - 1; i >= 0; i--)
                            Vedt_FlexGrid[CurCol, i].Selected = true;
                        Vedt_FlexGrid.Columns[CurCol].Selected = true;
                    }
                    else if ((CurCol == 0) && (CurRow >= 0))
                    {
                        //リストのヘッダー（縦）

                        CurEdit.Visible = false;
                        CurCmb.Visible = false;
                        if (Vedt_Combo.Visible == true)
                        {
                            //コンボボックス表示中
                            Vedt_Combo.Visible = false;
                            Vedt_Combo.SelectedItem = 0;
                            CurCombo_Sel();
                        }
                        int ClmMax = Vedt_FlexGrid.RowCount;
                        Vedt_FlexGrid.ClearSelection();
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                        for (int i = Vedt_FlexGrid.ColumnCount - 1; i >= 0; i--)
                            Vedt_FlexGrid[i, CurRow].Selected = true;
                        Vedt_FlexGrid.Rows[CurRow].Selected = true;
                    }
                    else
                    {
                        Vedt_FlexGrid.ClearSelection();
                        // A left click on a data cell selects only that cell and opens the editor
                        // on it. Clicks on column 0's header corner fall here too, but they only
                        // clear the selection.
                        Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
                        if ((CurCol > 0) && (CurRow >= 0))
                        {
                            Vedt_FlexGrid[CurCol, CurRow].Selected = true;
                            CurEdit_Show();
                        }
                    }
                }
            }
            else
            {
                //選択行の表示
                if (CurRow >= 0)
                {
                    int ClmMax = Vedt_FlexGrid.RowCount;
                    Vedt_FlexGrid.ClearSelection();
                    Vedt_FlexGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    int ColMax = Vedt_FlexGrid.ColumnCount;
                    Vedt_FlexGrid[CurGrid.ColumnIndex, CurGrid.RowIndex].Selected = true;
                }
                // Only a left click on a row loads that row into Vedt_NowFGrid.
                if (evt.Button == MouseButtons.Left && CurRow >= 0)
                {
                    if (CurEdit.Visible == true)
                        CurEdit.Visible = false;

                    if (CurCmb.Visible == true)
                        CurCmb.Visible = false;

                    if (Vedt_Combo.Visible == true)
                    {
                        //コンボボックス表示中
                        Vedt_Combo.Visible = false;
                        Vedt_Combo.SelectedItem = 0;
                        CurCombo_Sel();
                    }

                    //左ボタン押下
                    Program.LastTbl = Convert.ToInt16(CurRow);

                    // NowTable in ASPALNOW.mdb maps a variable name (ValName) to its 1-based row
                    // (Valnum) in Vedt_NowFGrid.
                    string DBPath = FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb");
                    DAO.Database DB = null;
                    DAO.Recordset Rs = null;
                    try
                    {
                        DB = DBFunc.GetDB(DBPath, 0);
                        if (DB != null)
                        {
                            // Columns from index 2 onward are looked up by their trimmed Name.
                            for (int i = 2; i < Vedt_FlexGrid.ColumnCount; i++)
                            {
                                string CurKey = Vedt_FlexGrid.Columns[i].Name.ToString().Trim();
                                // Each single quote in the key is doubled, so a name containing an
                                // apostrophe stays inside the SQL string literal.
                                string SqlStr = "SELECT * FROM NowTable WHERE ValName='" + CurKey.Replace("'", "''") + "';";
                                Rs = DBFunc.GetRecordset(ref DB, SqlStr);
                                if (Rs != null)
                                {
                                    try
                                    {
                                        if (Rs.RecordCount > 0)
                                        {
                                            Rs.MoveFirst();
                                            while (!Rs.EOF)
                                            {
                                                // The record's name is checked again with an exact,
                                                // case-sensitive compare, and only the first match
                                                // is used.
                                                if (string.Compare(Rs.Fields["ValName"].Value, CurKey) == 0)
                                                {
                                                    // Example: column "X" with Valnum 3 copies the
                                                    // clicked row's value in that column into
                                                    // Vedt_NowFGrid[1, 2].
                                                    Vedt_NowFGrid[1, Rs.Fields["Valnum"].Value - 1].Value = Vedt_FlexGrid[i, Program.LastTbl].Value;
                                                    break;
                                                }
                                                Rs.MoveNext();
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        // Any exception in one column's lookup is ignored and the
                                        // loop moves on to the next column. The recordset is
                                        // closed after each column.
                                        DBFunc.CloseRecordset(ref Rs);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        DBFunc.CloseRecordset(ref Rs);
                        // The outer finally releases the database however the loop ends.
                        DBFunc.CloseDB(ref DB);
                    }
                }
            }
            // SelFlg is set to 2 after every click. The key handler acts only when SelFlg is 2,
            // and the next commit treats CurEdit as the header editor.
            SelFlg = 2;
        }

        /// <summary>
        /// Acts only when TblMax is non-zero, EdtFlg is true, SelFlg is 2 and CurEdit is hidden.
        /// The selection is first reduced to its first selected cell. Return opens the editor, and
        /// each arrow moves that single selection by one cell.
        /// </summary>
        private void Vedt_FlexGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (TblMax == 0)
                return;

            if (EdtFlg == true)
            {
                if ((SelFlg == 2) && (CurEdit.Visible == false))
                {
                    DataGridViewCell CurCell = null;
                    DataGridViewSelectedCellCollection Cells = Vedt_FlexGrid.SelectedCells;
                    if ((Cells != null) && (Cells.Count > 0))
                    {
                        CurCell = Cells[0];
                        Vedt_FlexGrid.ClearSelection();
                        CurCell.Selected = true;
                    }
                    if (e.KeyCode == Keys.Return)
                    {
                        CurEdit.Visible = false;
                        CurEdit_Show();
                    }
                    else if (e.KeyCode == Keys.Left)
                    {
                        // Left stops at column 1, so column 0's numbers are never selected. Right
                        // stops at the last column, and Up and Down stop at the first and last
                        // rows.
                        if ((CurCell != null) && (CurCell.ColumnIndex > 1))
                        {
                            Vedt_FlexGrid[CurCell.ColumnIndex - 1, CurCell.RowIndex].Selected = true;
                            // The new cell is selected before the old one is cleared, so the grid
                            // never has an empty selection in between.
                            CurCell.Selected = false;
                        }
                    }
                    else if (e.KeyCode == Keys.Right)
                    {
                        if ((CurCell != null) && (CurCell.ColumnIndex < Vedt_FlexGrid.ColumnCount - 1))
                        {
                            Vedt_FlexGrid[CurCell.ColumnIndex + 1, CurCell.RowIndex].Selected = true;
                            CurCell.Selected = false;
                        }
                    }
                    else if (e.KeyCode == Keys.Up)
                    {
                        if ((CurCell != null) && (CurCell.RowIndex > 0))
                        {
                            Vedt_FlexGrid[CurCell.ColumnIndex, CurCell.RowIndex - 1].Selected = true;
                            CurCell.Selected = false;
                        }
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        if ((CurCell != null) && (CurCell.RowIndex < (Vedt_FlexGrid.RowCount - 1)))
                        {
                            Vedt_FlexGrid[CurCell.ColumnIndex, CurCell.RowIndex + 1].Selected = true;
                            CurCell.Selected = false;
                        }
                    }
                }
            }
        }

        private void Vedt_FlexGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Keeps the button of the latest mouse press in the form's Mouse_Btn field.
            Mouse_Btn = e.Button;
        }

        private void Vedt_FlexGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // Every scroll hides CurEdit without committing its text.
            CurEdit.Visible = false;
            // Vedt_Combo is closed and reset only on horizontal scrolls, and CurCombo_Sel is
            // called as in the click handler. It stays open on vertical scrolls.
            if ((Vedt_Combo.Visible == true) && (e.ScrollOrientation == ScrollOrientation.HorizontalScroll))
            {
                Vedt_Combo.SelectedItem = 0;
                Vedt_Combo.Visible = false;
                CurCombo_Sel();
            }
        }
    }
}
