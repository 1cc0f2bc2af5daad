/*
 * Lets the user assign variables to grid columns through a combo box, edit values with a second
 * combo, and finish with the OK, Cancel or Tree buttons. CurCombo_Show fills Vedt_Combo from
 * NowTable in the temporary ASPALNOW.mdb and places it over the selected column. CurCombo_Sel
 * turns the chosen text back into a ValNo and renumbers Valdis so the chosen row sits at the
 * clicked column. CmbFlg arms Vedt_Combo's key and selection handlers only after the list is
 * shown. OK writes aspal.ret and aspal.ret2 in code page 932, saves settings and deletes the
 * temporary database; Cancel writes "NO SELECT" instead.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using DAO;
using VBLib;
using TVDccl;
using AlvaVel;

namespace FenleRa
{
	public partial class ASP_VEDT : System.Windows.Forms.Form
	{

		private void CurCombo_Show()
		{
			// Cleared first, so setting SelectedIndex below does not trigger CurCombo_Sel before
			// the list is ready.
			CmbFlg = false;
			if (Vedt_FlexGrid.SelectedColumns.Count == 0)
			{
				return;
			}
			DataGridViewColumn SelCol = Vedt_FlexGrid.SelectedColumns[0];
			ClickCol = Convert.ToInt16(SelCol.Index);
			ClickRow = -1;

			// The rectangle is relative to the grid, so the grid's Top and Left are added to place
			// the combo in form coordinates.
			System.Drawing.Rectangle ColRect = Vedt_FlexGrid.GetColumnDisplayRectangle(ClickCol, false);

			Vedt_Combo.Top = Vedt_FlexGrid.Top + ColRect.Top;
			Vedt_Combo.Left = Vedt_FlexGrid.Left + ColRect.Left;
			Vedt_Combo.Width = ColRect.Width;
			Vedt_Combo.Height = ColRect.Height;

			Vedt_Combo.Items.Clear();

			// The database is opened here and closed in finally; no handle outlives this method.
			DAO.Database NowDB = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if ((NowDB == null))
			{
				return;
			}
			DAO.Recordset NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM NowTable");
			if ((NowRst == null))
			{
				DBFunc.CloseDB(ref NowDB);
				return;
			}

			try
			{
				// Only rows with Valdis 0 are listed, each as "Name (V<ValNo>)", or with the
				// comment suffix when Valnum is 0, which is the form CurCombo_Sel parses back.
				NowRst.FindFirst("Valdis = 0");

				while (!(NowRst.NoMatch))
				{

					if (NowRst.Fields["Valnum"].Value == 0)
					{
						Vedt_Combo.Items.Add(NowRst.Fields["ValName"].Value + " (ｺﾒﾝﾄ)");
					}
					else
					{
						Vedt_Combo.Items.Add(NowRst.Fields["ValName"].Value + " (V" + System.Convert.ToString(NowRst.Fields["ValNo"].Value) + ")");
					}

					NowRst.FindNext("Valdis = 0");
				}

			}
			catch
			{
			}
			finally
			{
				DBFunc.CloseRecordset(ref NowRst);
				DBFunc.CloseDB(ref NowDB);
			}

			// With no items the combo stays hidden and CmbFlg stays false.
			if ((Vedt_Combo.Items.Count > 0))
			{
				Vedt_Combo.Visible = true;
				Vedt_Combo.SelectedIndex = 0;
				Vedt_Combo.BringToFront();
				Vedt_Combo.Show();
				Vedt_Combo.Focus();
				CmbFlg = true;
			}
		}

		private void Vedt_Combo_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Keys KeyCode = e.KeyCode;
			// Any key press while armed disarms the combo, so later selection changes are no
			// longer applied.
			if (CmbFlg)
			{
				if (KeyCode == Keys.Escape)
				{
					//Cancel
					Vedt_Combo.Visible = false;
					// Escape still calls CurCombo_Sel, so the current text is applied rather than
					// discarded.
					Vedt_Combo.SelectedItem = 0;
					CurCombo_Sel();
				}
				else if (KeyCode == Keys.Return)
				{
					CurCombo_Sel();
				}
				CmbFlg = false;
			}
		}

		private void Vedt_Combo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (CmbFlg)
			{
				CurCombo_Sel();
			}
			CmbFlg = false;
		}

		private void CurCombo_Sel()
		{
			string CmbText = Vedt_Combo.Text;
			string ValNoStr = "";
			// For comment items Pos points at the comment suffix and ValNoStr becomes "0".
			int Pos = (CmbText.IndexOf(" (V", 0));
			if ((Pos == -1))
			{
				Pos = (CmbText.IndexOf(" (ｺﾒﾝﾄ)", 0));
				ValNoStr = "0";
			}
			else
			{
				int PosEnd = (CmbText.IndexOf(")", (Pos + 3)));
				// Example: "Depth (V12)" gives Pos at the space, PosEnd at the closing bracket, so
				// Mid returns "12".
				ValNoStr =  ExtendFunc.Mid(CmbText, (Pos + 3), (PosEnd - Pos - 3));
			}

			// The header shows only the name part left of the marker.
			Vedt_FlexGrid.Columns[ClickCol].HeaderText = ExtendFunc.Left(CmbText, Pos);

			Vedt_Combo.Visible = false;
			Database NowDB = null;
			DAO.Recordset NowRst = null;

			NowDB = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if ((NowDB == null))
			{
				return;
			}

			NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM NowTable");
			if ((NowRst == null))
			{
				DBFunc.CloseDB(ref NowDB);
				return;
			}

			try
			{
				// Walks from the last column down to ClickCol, raising each Valdis by one; going
				// downward keeps FindFirst from finding a row that was just moved, e.g. 4→5 is
				// done before 3→4.
				for (int ColCnt = Vedt_FlexGrid.ColumnCount - 1; ColCnt >= ClickCol; ColCnt--)
				{
					NowRst.FindFirst("Valdis = " + Convert.ToString(ColCnt));
					if (!(NowRst.NoMatch))
					{
						NowRst.Edit();
						NowRst.Fields["Valdis"].Value = ColCnt + 1;
						NowRst.Update();
					}
				}

				// The chosen row then takes the freed ClickCol slot and its name.
				NowRst.FindFirst("ValNo = " + Convert.ToString(Convert.ToInt32(ValNoStr)));
				if (!(NowRst.NoMatch))
				{
					NowRst.Edit();
					NowRst.Fields["Valdis"].Value = ClickCol;
					NowRst.Fields["ValName"].Value = ExtendFunc.Left(CmbText, Pos);
					NowRst.Update();
				}

				// Valnum is used as a 1-based row index into Vedt_NowFGrid, whose column 1
				// receives the name.
				if (NowRst.Fields["Valnum"].Value != 0)
				{
					Vedt_NowFGrid[1, NowRst.Fields["Valnum"].Value - 1].Value = NowRst.Fields["ValName"].Value;
				}
			}
			catch
			{
			}
			finally
			{
				DBFunc.CloseRecordset(ref NowRst);
				DBFunc.CloseDB(ref NowDB);
			}
		}

		/// <summary>
		/// Losing focus while the combo is visible applies its current text too.
		/// </summary>
		private void Vedt_Combo_Leave(System.Object sender, System.EventArgs e)
		{
			if (Vedt_Combo.Visible)
			{
				Vedt_Combo.Visible = false;
				Vedt_Combo.SelectedItem = 0;
				CurCombo_Sel();
			}
		}

		private void CurCombo_EdtShow()
		{
		}

		/// <summary>
		/// Return copies the text to column 1 of NowRow and refreshes with Vedt_NowfUpd; Escape
		/// only hides the combo.
		/// </summary>
		private void CurCmb_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{

				//Cancel
				CurCmb.Visible = false;
			}
			else if (e.KeyCode == Keys.Return)
			{
				Vedt_NowFGrid[1, NowRow].Value = CurCmb.Text;
				CurCmb.Visible = false;

				Vedt_NowfUpd();
			}
		}

		/// <summary>
		/// CmbDown makes CurCmb_SelectedIndexChanged act only on a pick made after the list was
		/// opened.
		/// </summary>
		private void CurCmb_DropDown(System.Object sender, System.EventArgs e)
		{
			CmbDown = true;
		}

		private void CurCmb_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (CmbDown)
			{
				Vedt_NowFGrid[1, NowRow].Value = CurCmb.Text;
				CurCmb.Visible = false;

				Vedt_NowfUpd();
				CmbDown = false;
			}
		}

		private void Vedt_OKBtn_Click(System.Object sender, System.EventArgs e)
		{
			int II = 0;

			// Pending edits are committed first: CurEdit goes to a cell when SelFlg is 1 or to a
			// column header when it is 2, and an open Vedt_Combo is applied; if Vedt_NowFChk fails
			// the form stays open.
			if (Program.ExecMode == 2)
			{
				if (CurEdit.Visible)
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
						CurEdit_NowFSet(ClickRow, ClickCol);
					}
				}

				if (Vedt_Combo.Visible)
				{
					Vedt_Combo.Visible = false;
					Vedt_Combo.SelectedItem = 0;
					CurCombo_Sel();
				}

				if (!Vedt_NowFChk())
				{
					return;
				}

				// aspal.ret holds VCnt, then a name line and a value line per row; with VCnt 2
				// that is five lines. Each value is also saved under AspTbl or SmbTbl plus its
				// 1-based index.
				using (StreamWriter writer = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret"), false, System.Text.Encoding.GetEncoding(932)))
				{
					writer.WriteLine(VCnt);
					for (II = 0; II <= (VCnt - 1); II++)
					{
						writer.WriteLine(Vedt_NowFGrid[0, II].Value.ToString());
						string valvalue = Vedt_NowFGrid[1, II].Value.ToString();
						writer.WriteLine(valvalue);

						if (Program.AspalFlg)
						{
							VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspTbl" + System.Convert.ToString(II + 1), valvalue);
						}
						else
						{
							VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "SmbTbl" + System.Convert.ToString(II + 1), valvalue);
						}
					}

					writer.Close();
				}

				// aspal.ret2 holds the selected PDF name and a mode tag.
				using (StreamWriter writer = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, System.Text.Encoding.GetEncoding(932)))
				{
					writer.WriteLine(Program.SelPDFName);

					if (Program.AspalFlg)
					{
						writer.WriteLine("ASPAL");
					}
					else
					{
						writer.WriteLine("PARASMB");
					}

					writer.Close();
				}
			}

			if (EdtFlg)
			{
				// If Vedt_TblChk fails the form stays open, though the files above are already
				// written.
				if (!Vedt_TblChk())
				{
					return;
				}
				Vedt_PMNUpd();
			}

			Program.SelectVar = true;

			if (Program.AspalFlg)
			{
				// LastTbl is stored one higher than its in-memory value.
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrTBLLast", Convert.ToString(Program.LastTbl + 1));
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", Program.SelPDFName);
			}
			else
			{
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TBLLast", Convert.ToString(Program.LastTbl + 1));
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", Program.SelPDFName);
			}

			File.Delete(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"));
			Close();
		}
		private void VEdt_CanBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Cancel leaves aspal.ret untouched and marks the result with "NO SELECT" and OkCan
			// false.
			using (StreamWriter writer = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, System.Text.Encoding.GetEncoding(932)))
			{
				writer.WriteLine("NO SELECT");
				writer.Close();
			}

			Program.SelectVar = false;
			File.Delete(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"));

			ASP_MAIN.OkCan = false;
			Close();
		}

		private void Vedt_TreeBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Closes without writing result files or deleting ASPALNOW.mdb.
			Program.ExecMode = 2;

			Close();
		}
	}
}
