/*
 * Edits the "Now" value grid (Vedt_NowFGrid), which is backed by NowTable in ASPALNOW.mdb under
 * Program.TmpPath, and checks that its values are filled in. NowTable links the grids: Valdis
 * holds a column index of Vedt_FlexGrid, and Valnum holds the 1-based row of Vedt_NowFGrid.
 * CurEdit_NowFSet copies a column header into the matching row, both on screen and in ValName. In
 * ExecMode 2, a click records NowCol/NowRow, writes back any pending CurCmb choice, and overlays
 * CurCmb with distinct PmnTable values for that row. Return sends a click to column 1, and the
 * handlers share the NowCol, NowRow, SelFlg and CurCmb state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VBLib;
using AlvaVel;
using TVDccl;
using DBFunc = TVDccl.DBFunc;
using DAO;

namespace FenleRa
{
    public partial class ASP_VEDT : System.Windows.Forms.Form
    {
        //'***********************************************************************
        //'*  機能        :  値テーブルの名前の編集
        //'*  引き数      :  SetRow : 編集を行う行,SetCol : 編集を行う列
        //'*  戻り値      :  なし
        //'***********************************************************************
        private void CurEdit_NowFSet(Int16 SetRow, Int16 SetCol)
        {
            string StrWk;
            DAO.Database mdb;
            DAO.Recordset wrs = null;

            // Only a header position (row -1) of a column after the first is handled, so any other
            // call does nothing.
            if (SetRow == -1 && SetCol > 0)
            {
                /*Now DB OPEN */
                mdb = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, @"ASPALNOW.mdb"), 0);
                if (mdb == null)
                {
                    return;
                }

                wrs = DBFunc.GetRecordset(ref mdb, "SELECT * FROM NowTable");
                if (wrs == null)
                {
                    DBFunc.CloseDB(ref mdb);
                    return;
                }

                try
                {
                    // Finds the NowTable record for this Vedt_FlexGrid column; if none exists,
                    // nothing changes.
                    wrs.FindFirst("Valdis = " + Convert.ToString(SetCol));
                    if (!wrs.NoMatch)
                    {
                        // A Valnum of 0 or less has no row in Vedt_NowFGrid, so the record is left
                        // alone.
                        if (Convert.ToInt16(wrs.Fields["Valnum"].Value) > 0)
                        {
                            wrs.Edit();
                            StrWk = Vedt_FlexGrid.Columns[SetCol].HeaderText.ToString().Trim();
                            // Valnum is 1-based, hence the -1: for Valdis 3 and Valnum 2, the
                            // header of column 3 goes into Vedt_NowFGrid[1, 1] and into ValName.
                            Vedt_NowFGrid[1, Convert.ToInt32(wrs.Fields["Valnum"].Value) - 1].Value = StrWk;
                            wrs.Fields["ValName"].Value = StrWk;
                            wrs.Update(1, false);
                        }
                    }
                    // The finally block closes the recordset and then the database on this return,
                    // on the error return below, and on a normal end.
                    return;
                }
                catch
                {
                    // Any exception abandons the edit silently, with no message.
                    return;
                }
                finally
                {
                    DBFunc.CloseRecordset(ref wrs);
                    DBFunc.CloseDB(ref mdb);
                }
            }
        }

        //'***********************************************************************
        //'*  機能        :  詳細編集モードのマウスクリック
        //'*  引き数      :  Button : ボタン,Shift : Shiftキー,xx : X位置,yy : Y位置
        //'*  戻り値      :  なし
        //'***********************************************************************
        private void Vedt_NowFGrid_ClickEvent(object sender, EventArgs e)
        {
            string SelStr;

            // Hides the other combo and calls CurCombo_Sel before this click is handled.
            if (Vedt_Combo.Visible)
            {
                Vedt_Combo.Visible = false;
                Vedt_Combo.SelectedItem = 0;
                CurCombo_Sel();
            }

            // The handler expects mouse arguments; the hit test gives the cell under the pointer,
            // or -1 outside the cells.
            MouseEventArgs me = (MouseEventArgs)e;
            DataGridView.HitTestInfo hti = ((DataGridView)sender).HitTest(me.X, me.Y);

            if (Program.ExecMode == 2)      /*変更な編集モード*/
            {
                // While an in-cell editor is open, only the position is recorded, so typing
                // continues and CellValidated saves it.
                if ((((DataGridView)sender).EditingControl) != null)
                {
                    if (hti.ColumnIndex >= 0)
                    {
                        NowCol = Convert.ToInt16(hti.ColumnIndex);
                    }
                    if (hti.RowIndex >= 0)
                    {
                        NowRow = Convert.ToInt16(hti.RowIndex);
                    }
                    return;
                }

                // A combo left open by an earlier click is written to the old NowCol/NowRow before
                // they are replaced, so this order must stay. It is written only when SelFlg is 1.
                if (CurCmb.Visible)
                {
                    CurCmb.Visible = false;
                    if (SelFlg == 1)
                    {
                        Vedt_NowFGrid[NowCol, NowRow].Value = CurCmb.Text;
                        Vedt_NowfUpd();
                    }
                }
                // A hit outside the cells keeps the previous position.
                if (hti.ColumnIndex >= 0)
                {
                    NowCol = Convert.ToInt16(hti.ColumnIndex);
                }
                if (hti.RowIndex >= 0)
                {
                    NowRow = Convert.ToInt16(hti.RowIndex);
                }

                // Column 0 is the file column and gets no dropdown.
                if (NowCol == 0)
                {
                    return;
                }
                SelFlg = 1;

                DAO.Database mdb;
                DAO.Recordset rs = null;
                Int16 ii = 0;

                /*Now DB OPEN */
                mdb = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, @"ASPALNOW.mdb"), 0);
                if (mdb == null)
                {
                    return;
                }
                rs = DBFunc.GetRecordset(ref mdb, "SELECT * FROM NowTable");
                if (rs == null)
                {
                    DBFunc.CloseDB(ref mdb);
                    return;
                }

                try
                {

                    // Maps the grid row to its Valdis. For example, NowRow 0 looks up ValNum 1,
                    // and a Valdis of 4 then picks field index 4 of PmnTable.
                    rs.FindFirst("ValNum = " + Convert.ToString(NowRow + 1));/*1から始まるので，+1*/
                    if (!rs.NoMatch)
                    {
                        ii = Convert.ToInt16(rs.Fields["Valdis"].Value);
                    }

                    // Closed here because rs is reused for the second query below.
                    DBFunc.CloseRecordset(ref rs);

                    // If no record matched, ii stays 0 and no dropdown is built.
                    if (ii != 0)
                    {
                        /*レコードセット設定*/
                        SelStr = "SELECT * FROM PmnTable " + " WHERE Val1='" + Vedt_FlexGrid[1, Program.LastTbl].Value.ToString().Trim().Replace("'", "''") + "';";
                        rs = DBFunc.GetRecordset(ref mdb, SelStr);
                        if (rs == null)
                        {
                            DBFunc.CloseDB(ref mdb);
                            return;
                        }
                        if (!rs.EOF)
                        {
                            CurCmb.Items.Clear();
                            //プルダウン取得
                            string wcmbNa = ((DataGridView)sender)[NowCol, NowRow].Value.ToString();
                            string StrWk = "";

                            rs.MoveFirst();
                            // The first record is added without a check, and every later value is
                            // compared against all entries added so far.
                            CurCmb.Items.Add(rs.Fields[ii].Value);
                            rs.MoveNext();
                            Int32 Max;
                            while (!rs.EOF)
                            {
                                StrWk = Convert.ToString(rs.Fields[ii].Value);
                                Max = CurCmb.Items.Count;
                                Boolean AFlg = false;
                                for (Int32 i = 0; i < Max; i++)
                                {
                                    // Duplicates are skipped when they match either
                                    // case-insensitively or numerically. For example, "1.0" and
                                    // "1" count as one entry. Text values are compared as text only.
                                    if (ExtendFunc.CompareNoCase(CurCmb.Items[i].ToString(), StrWk))
                                    {
                                        AFlg = true;
                                        break;
                                    }
                                    else
                                    {
                                        // double.TryParse uses the current culture, so which
                                        // strings count as equal numbers depends on the system's
                                        // decimal separator.
                                        if (double.TryParse(StrWk, out double NewNum) && double.TryParse(CurCmb.Items[i].ToString(), out double ItemNum) && NewNum.CompareTo(ItemNum) == 0)
                                        {
                                            AFlg = true;
                                            break;
                                        }
                                    }
                                }
                                if (!AFlg)
                                {
                                    CurCmb.Items.Add(StrWk);
                                }
                                rs.MoveNext();
                            }

                            // FInd becomes the list index of the cell's current value, or stays -1
                            // if it is absent.
                            Int32 FInd = -1;
                            Max = CurCmb.Items.Count;
                            for (Int32 i = 0; i < Max; i++)
                            {
                                // The current cell value is matched in the same two ways.
                                if (ExtendFunc.CompareNoCase(wcmbNa, CurCmb.Items[i].ToString()))
                                {
                                    FInd = i;
                                    break;
                                }
                                else
                                {
                                    if (double.TryParse(wcmbNa, out double CurNum) && double.TryParse(CurCmb.Items[i].ToString(), out double ItemNum) && CurNum.CompareTo(ItemNum) == 0)
                                    {
                                        FInd = i;
                                        break;
                                    }
                                }
                            }

                            // With one entry equal to the cell value there is nothing to choose,
                            // so no combo is shown. For example, items {"A"} and cell "A" show
                            // nothing, while cell "B" gives the list {"B","A"} with "B" selected.
                            if (CurCmb.Items.Count > 1 || FInd == -1)
                            {
                                Rectangle r;
                                r = Vedt_NowFGrid.GetCellDisplayRectangle(NowCol, NowRow, false);
                                CmbDown = false;
                                // The cell rectangle is relative to the grid, so adding the grid's
                                // Top and Left places the combo exactly over the cell in the
                                // grid's container.
                                CurCmb.Top = Vedt_NowFGrid.Top + r.Top;
                                CurCmb.Left = Vedt_NowFGrid.Left + r.Left;
                                CurCmb.Width = r.Width;
                                CurCmb.Height = r.Height;
                                if (FInd == -1)
                                {
                                    // Inserting the current value at the top keeps the list
                                    // holding the cell's own value as the selection.
                                    CurCmb.Items.Insert(0, wcmbNa);
                                    CurCmb.SelectedIndex = 0;
                                }
                                else
                                {
                                    CurCmb.SelectedIndex = FInd;
                                }
                                CurCmb.BringToFront();
                                CurCmb.Visible = true;
                                CurCmb.Show();
                                CurCmb.Focus();
                            }
                        }
                    }

                    return;
                }
                catch
                {
                    return;
                }
                finally
                {
                    DBFunc.CloseRecordset(ref rs);
                    DBFunc.CloseDB(ref mdb);
                }
            }
        }

        //'***********************************************************************
        //'*  機能        :  詳細編集モードのキー押込み
        //'*  引き数      :  KeyCode : キーコード,Shift : Shiftキー
        //'*  戻り値      :  なし
        //'***********************************************************************
        private void Vedt_NowFGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (Program.ExecMode == 2)      /*変更な編集モード*/
            {
                // Only Return is handled, and only in ExecMode 2.
                if (e.KeyCode != Keys.Return)
                {
                    return;
                }

                if (Vedt_NowFGrid.SelectedRows.Count == 0)
                {
                    return;
                }

                // Marks the key as handled so the grid does not also act on Return.
                e.Handled = true;
                Int32 wRow = Vedt_NowFGrid.SelectedRows[0].Index;
                {
                    // SelFlg is set to 1 so that a combo opened by the following click is written
                    // back later.
                    SelFlg = 1;
                    Rectangle r;
                    r = Vedt_NowFGrid.GetCellDisplayRectangle(1, wRow, false);

                    // The centre of column 1 in the selected row, in the parent's coordinates
                    // because Location is relative to the parent. PointToScreen then converts it
                    // for FunctionClass.MouseClick.
                    Int32 x = Vedt_NowFGrid.Location.X + r.Left + r.Width / 2;
                    Int32 y = Vedt_NowFGrid.Location.Y + r.Top + r.Height / 2;

                    Point curp = new Point(x, y);

                    FunctionClass.MouseClick(Vedt_NowFGrid.Parent.PointToScreen(curp));
                }
            }
        }

        //'***********************************************************************
        //'*  機能        :  Grid更新
        //'*  引き数      :  なし
        //'*  戻り値      :  なし
        //'***********************************************************************
        private void Vedt_NowFGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            /*ファイル欄は修正しない*/
            if (e.ColumnIndex == 0 || Vedt_NowFGrid.ReadOnly)
            {
                // Column 0 and a read-only grid are never saved.
                return;
            }
            // Saves only when an editor is attached, so the value came from in-cell editing.
            if ((((DataGridView)sender).EditingControl) != null)
            {
                Vedt_NowfUpd();
            }
        }

        private void Vedt_NowFGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // The overlay would no longer sit on its cell after scrolling, so it is hidden. Its
            // value is not written here; SelFlg is left as it is.
            if (CurCmb.Visible)
            {
                CurCmb.Visible = false;
            }
        }
        
        //'***********************************************************************
        //'*  機能        :  画面ブロックデータチェック
        //'*  引き数      :  なし
        //'*  戻り値      :  TRUE:正常 FALSE:異常
        //'***********************************************************************
        private Boolean Vedt_NowFChk()
        {
            Boolean funcRet = false;

            funcRet = true;
            // Scans column 1 from the top and stops at the first empty value, which is selected,
            // reported and followed by CurEdit_Show. A grid with no rows passes.
            for (Int32 tRow = 0; tRow < Vedt_NowFGrid.RowCount; tRow++)
            {
                if (String.IsNullOrEmpty(Vedt_NowFGrid[1, tRow].Value.ToString()))
                {
                    Vedt_NowFGrid[1, tRow].Selected = true;
                    funcRet = false;
                    System.Windows.Forms.MessageBox.Show("値を入力してください。", "ASPAL2");
                    CurEdit_Show();
                    break;
                }
            }

            return funcRet;
        }
        
        //'***********************************************************************
        //'*  機能        :  グリッドテーブルチェック
        //'*  引き数      :  なし
        //'*  戻り値      :  TRUE:正常 FALSE:異常
        //'***********************************************************************
        private Boolean Vedt_TblChk()
        {
            // Works like Vedt_NowFChk, but first clears the grid's selection so only the empty
            // cell stays selected, and returns false at once.
            for (Int32 tRow = 0, loopTo2 = Vedt_NowFGrid.RowCount; tRow < loopTo2; tRow++)
            {
                if (String.IsNullOrEmpty(Vedt_NowFGrid[1, tRow].Value.ToString()))
                {
                    Vedt_NowFGrid.ClearSelection();
                    Vedt_NowFGrid[1, tRow].Selected = true;

                    System.Windows.Forms.MessageBox.Show("値を入力してください。", "ASPAL2");
                    CurEdit_Show();

                    return false;
                }
            }

            return true;
        }
    }

}
