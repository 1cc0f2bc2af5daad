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

		/// <summary>
		/// Places the variable combo over the selected header column and fills it with variables
		/// whose Valdis is 0; CmbFlg is set only when the list has entries, so the key and
		/// selection handlers act only for a combo opened here.
		/// </summary>
		private void CurCombo_Show()
		{
			CmbFlg = false;
			if (Vedt_FlexGrid.SelectedColumns.Count == 0)
			{
				return;
			}
			DataGridViewColumn C_ = Vedt_FlexGrid.SelectedColumns[0];
			ClickCol = Convert.ToInt16(C_.Index);
			ClickRow = -1;



			System.Drawing.Rectangle R_ = Vedt_FlexGrid.GetColumnDisplayRectangle(ClickCol, false);


			Vedt_Combo.Top = Vedt_FlexGrid.Top + R_.Top;
			Vedt_Combo.Left = Vedt_FlexGrid.Left + R_.Left;
			Vedt_Combo.Width = R_.Width;
			Vedt_Combo.Height = R_.Height;




			Vedt_Combo.Items.Clear();





			DAO.Database D_ = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if ((D_ == null))
			{
				return;
			}
			DAO.Recordset R1_ = DBFunc.GetRecordset(ref D_, "SELECT * FROM NowTable");
			if ((R1_ == null))
			{
				DBFunc.CloseDB(ref D_);
				return;
			}


			try
			{
				// FindFirst/FindNext walks every record matching the criteria; the loop ends when
				// NoMatch is set.
				R1_.FindFirst("Valdis = 0");

				while (!(R1_.NoMatch))
				{




					// Valnum 0 marks a comment entry, labelled so CurCombo_Sel can tell it from a
					// numbered variable.
					if (R1_.Fields["Valnum"].Value == 0)
					{
						Vedt_Combo.Items.Add(R1_.Fields["ValName"].Value + " (ｺﾒﾝﾄ)");
					}
					else
					{
						Vedt_Combo.Items.Add(R1_.Fields["ValName"].Value + " (V" + System.Convert.ToString(R1_.Fields["ValNo"].Value) + ")");
					}


					R1_.FindNext("Valdis = 0");
				}

			}
			catch ( Exception excep )
			{
			}
			finally
			{
				DBFunc.CloseRecordset(ref R1_);
				DBFunc.CloseDB(ref D_);
			}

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
			// Clearing CmbFlg after any key stops the SelectedIndexChanged that follows from
			// applying the choice a second time.
			if (CmbFlg)
			{
				if (KeyCode == Keys.Escape)
				{
					//Cancel
					Vedt_Combo.Visible = false;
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
			string SWK_ = Vedt_Combo.Text;
			string NoStr_ = "";
			// Combo text has the form "name (Vn)" or "name (ｺﾒﾝﾄ)"; the number between " (V" and
			// ")" picks the NowTable record, and a comment entry maps to ValNo 0.
			int Pos_ = (SWK_.IndexOf(" (V", 0));
			if ((Pos_ == -1))
			{
				Pos_ = (SWK_.IndexOf(" (ｺﾒﾝﾄ)", 0));
				NoStr_ = "0";
			}
			else
			{
				int Pos1_ = (SWK_.IndexOf(")", (Pos_ + 3)));
				// Example: "Depth (V12)" gives Pos_ at the space, Pos1_ at the closing bracket, so
				// Mid returns "12".
				NoStr_ =  ExtendFunc.Mid(SWK_, (Pos_ + 3), (Pos1_ - Pos_ - 3));
			}

			Vedt_FlexGrid.Columns[ClickCol].HeaderText = ExtendFunc.Left(SWK_, Pos_);

			Vedt_Combo.Visible = false;
			Database D_ = null;
			DAO.Recordset R1_ = null;

			D_ = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if ((D_ == null))
			{
				return;
			}

			R1_ = DBFunc.GetRecordset(ref D_, "SELECT * FROM NowTable");
			if ((R1_ == null))
			{
				DBFunc.CloseDB(ref D_);
				return;
			}

			try
			{
				for (int ColCnt = Vedt_FlexGrid.ColumnCount - 1; ColCnt >= ClickCol; ColCnt--)
				{
					// Walking from the last column down to ClickCol shifts each displayed variable
					// one slot right without overwriting a Valdis value not yet moved; an upward
					// loop would cascade one record repeatedly.
					R1_.FindFirst("Valdis = " + Convert.ToString(ColCnt));
					if (!(R1_.NoMatch))
					{
						R1_.Edit();
						R1_.Fields["Valdis"].Value = ColCnt + 1;
						R1_.Update();
					}
				}

				R1_.FindFirst("ValNo = " + Convert.ToString(Convert.ToInt32(NoStr_)));
				if (!(R1_.NoMatch))
				{
					R1_.Edit();
					R1_.Fields["Valdis"].Value = ClickCol;
					R1_.Fields["ValName"].Value = ExtendFunc.Left(SWK_, Pos_);
					R1_.Update();
				}

				// Reads the record current after the FindFirst above; Valnum 0 marks a comment
				// entry, which has no row in Vedt_NowFGrid, and Valnum n maps to row n-1.
				if (R1_.Fields["Valnum"].Value != 0)
				{
					Vedt_NowFGrid[1, R1_.Fields["Valnum"].Value - 1].Value = R1_.Fields["ValName"].Value;
				}
			}
			catch
			{
			}
			finally
			{
				DBFunc.CloseRecordset(ref R1_);
				DBFunc.CloseDB(ref D_);
			}
		}

		/// <summary>
		/// Leaving the combo while it is still shown commits the current text, the same as pressing
		/// Return.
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

		private void CurCmb_DropDown(System.Object sender, System.EventArgs e)
		{
			CmbDown = true;
		}

		private void CurCmb_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// CmbDown limits commits to changes made from the opened dropdown, not to programmatic
			// index changes.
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

			// The return files are written only in mode 2; open editors and the combo are
			// committed first so the files reflect pending edits.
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


				// aspal.ret holds the variable count followed by two lines per variable, in code
				// page 932 for the calling program.
				using (StreamWriter fp_ = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret"), false, System.Text.Encoding.GetEncoding(932)))
				{
					fp_.WriteLine(VCnt);
					for (II = 0; II <= (VCnt - 1); II++)
					{
						fp_.WriteLine(Vedt_NowFGrid[0, II].Value.ToString());
						string valvalue = Vedt_NowFGrid[1, II].Value.ToString();
						fp_.WriteLine(valvalue);

						if (Program.AspalFlg)
						{
							// The AspalFlg choice keeps separate remembered tables for the two
							// callers.
							VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspTbl" + System.Convert.ToString(II + 1), valvalue);
						}
						else
						{
							VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "SmbTbl" + System.Convert.ToString(II + 1), valvalue);
						}
					}

					fp_.Close();
				}




				using (StreamWriter fp_ = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, System.Text.Encoding.GetEncoding(932)))
				{
					fp_.WriteLine(Program.SelPDFName);

					if (Program.AspalFlg)
					{
						fp_.WriteLine("ASPAL");
					}
					else
					{
						fp_.WriteLine("PARASMB");
					}


					fp_.Close();
				}
			}

			if (EdtFlg)
			{
				if (!Vedt_TblChk())
				{
					return;
				}
				Vedt_PMNUpd();
			}

			Program.SelectVar = true;

			if (Program.AspalFlg)
			{
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrTBLLast", Convert.ToString(Program.LastTbl + 1));
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", Program.SelPDFName);
			}
			else
			{
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TBLLast", Convert.ToString(Program.LastTbl + 1));
				VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", Program.SelPDFName);
			}

			// The working database is removed only after all settings are saved; the dialog
			// rebuilds it on next use.
			File.Delete(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"));
			Close();
		}
		private void VEdt_CanBtn_Click(System.Object sender, System.EventArgs e)
		{
			// "NO SELECT" in aspal.ret2 tells the caller that nothing was chosen.
			using (StreamWriter fp_ = new System.IO.StreamWriter(FunctionClass.PathCombine(Program.TmpPath, "aspal.ret2"), false, System.Text.Encoding.GetEncoding(932)))
			{
				fp_.WriteLine("NO SELECT");
				fp_.Close();
			}

			Program.SelectVar = false;
			File.Delete(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"));

			ASP_MAIN.OkCan = false;
			Close();
		}

		private void Vedt_TreeBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Setting ExecMode before Close lets the caller reopen in tree mode instead of
			// treating this as OK or cancel.
			Program.ExecMode = 2;

			Close();
		}
	}
}
