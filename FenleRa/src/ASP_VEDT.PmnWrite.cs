using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VBLib;
using TVDccl;
using AlvaVel;

namespace FenleRa
{
	public partial class ASP_VEDT : Form
	{
		/// <summary>
		/// Writes the grid to a .TMP file beside the selected file, then puts it in place of the
		/// .PMN file, so the .PMN is replaced only after every line is written.
		/// </summary>
		private void Vedt_PMNUpd()
		{
			DAO.Database Database = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if (Database == null)
			{
				return;
			}
			DAO.Recordset Recordset = DBFunc.GetRecordset(ref Database, "SELECT * FROM NowTable");
			if (Recordset == null)
			{
				DBFunc.CloseDB(ref Database);
			}
			else
			{
				StreamReader streamReader = null;
				StreamWriter streamWriter = null;
				try
				{
					string str = System.IO.Path.ChangeExtension(Program.SelPDFName, "PMN");
					string str2 = System.IO.Path.ChangeExtension(Program.SelPDFName, "TMP");
					bool flag = false;
					// A missing or unreadable .PMN is not an error; flag then skips every read
					// from it.
					if (!this.ReaderOpen(ref streamReader, str))
					{
						flag = true;
					}
					if (!this.WriterOpen(ref streamWriter, str2))
					{
						MessageBox.Show("作業ファイルが作成できません", "ASPAL2");
						this.ReaderClose(ref streamReader);
						DBFunc.CloseRecordset(ref Recordset);
						DBFunc.CloseDB(ref Database);
					}
					else
					{
						string text = "";
						if (!flag)
						{
							text = streamReader.ReadLine();
						}
						// The old file's first two lines are read but not copied; an empty line
						// takes the first one's place.
						text = "";
						streamWriter.WriteLine("");
						if (!flag)
						{
							text = streamReader.ReadLine();
						}
						int columnCount = this.Vedt_FlexGrid.ColumnCount;
						// Column 0 is skipped, so the count is one less than the grid's columns.
						streamWriter.WriteLine(Convert.ToString(columnCount - 1));
						for (int i = 1; i < columnCount; i++)
						{
							streamWriter.WriteLine(i.ToString());
							Recordset.FindFirst("Valdis = " + i.ToString());
							// A column with no NowTable row gets only its index line.
							if (!Recordset.NoMatch)
							{
								if (Recordset.Fields["Valnum"].Value == 0)
								{
									streamWriter.WriteLine("ｺﾒﾝﾄ");
								}
								else
								{
									// Adding 10000 gives five digits for ValNo 0 to 9999, e.g. 25
									// becomes "10025".
									text = Convert.ToString(Recordset.Fields["ValNo"].Value + 10000);
									streamWriter.WriteLine("V" + ExtendFunc.Mid(text, 1));
								}
								streamWriter.WriteLine(Convert.ToString(Recordset.Fields["ValLen"].Value));
								streamWriter.WriteLine(Convert.ToString(Recordset.Fields["ValSmall"].Value));
								streamWriter.WriteLine(Convert.ToString(Recordset.Fields["ValName"].Value));
							}
						}
						int rowCount = this.Vedt_FlexGrid.RowCount;
						streamWriter.WriteLine(rowCount.ToString());
						int columnCount2 = this.Vedt_FlexGrid.ColumnCount;
						for (int j = 0; j < rowCount; j++)
						{
							text = "";
							for (int k = 1; k < columnCount2; k++)
							{
								string text2 = Convert.ToString(this.Vedt_FlexGrid[k, j].Value);
								Recordset.FindFirst("Valdis = " + k.ToString());
								if (!Recordset.NoMatch)
								{
									// Right-aligns the cell in ValLen characters, e.g. width 6
									// turns "42" into "    42"; longer values are kept whole.
									text += string.Format("{0, " + Recordset.Fields["ValLen"].Value + "}", text2);
								}
							}
							streamWriter.WriteLine(text);
						}
						// The reader holds the .PMN open, so it is closed before the delete.
						if (!flag)
						{
							this.ReaderClose(ref streamReader);
						}
						this.WriterClose(ref streamWriter);
						// File.Move throws if the target exists, hence the delete first.
						if (System.IO.File.Exists(str))
						{
							System.IO.File.Delete(str);
						}
						System.IO.File.Move(str2, str);
					}
				}
				catch
				{
					this.ReaderClose(ref streamReader);
					this.WriterClose(ref streamWriter);
					MessageBox.Show("テーブルファイルが保存できません", "ASPAL2");
				}
				finally
				{
					DBFunc.CloseRecordset(ref Recordset);
					DBFunc.CloseDB(ref Database);
				}
			}
		}

		/// <summary>
		/// Returns false and leaves reader null when the file cannot be opened.
		/// </summary>
		private bool ReaderOpen(ref StreamReader reader, string FileName)
		{
			bool flag = false;
			bool result;
			try
			{
				reader = new StreamReader(FileName, Encoding.Default);
				flag = true;
			}
			catch
			{
				try
				{
					if (reader != null)
					{
						reader.Close();
						reader.Dispose();
					}
				}
				catch
				{
				}
				finally
				{
					reader = null;
				}
				result = flag;
				return result;
			}
			result = flag;
			return result;
		}

		private void ReaderClose(ref StreamReader reader)
		{
			if (reader == null)
			{
				return;
			}
			try
			{
				reader.Close();
				reader.Dispose();
			}
			catch
			{
			}
			finally
			{
				reader = null;
			}
		}

		private bool WriterOpen(ref StreamWriter writer, string FileName)
		{
			bool flag = false;
			bool result;
			try
			{
				writer = new StreamWriter(FileName, false, Encoding.GetEncoding("shift_jis"));
				flag = true;
			}
			catch
			{
				try
				{
					if (writer != null)
					{
						writer.Close();
						writer.Dispose();
					}
				}
				catch
				{
				}
				finally
				{
					writer = null;
				}
				result = flag;
				return result;
			}
			result = flag;
			return result;
		}

		private void WriterClose(ref StreamWriter writer)
		{
			if (writer == null)
			{
				return;
			}
			try
			{
				writer.Close();
				writer.Dispose();
			}
			catch
			{
			}
			finally
			{
				writer = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
