/*
 * Rebuilds the .PMN table file next to the selected PDF from the grid's current contents and the
 * column definitions in NowTable of the temporary ASPALNOW.mdb. The new content goes to a .TMP
 * file first, which then replaces the .PMN. The file holds a column count, a definition block per
 * grid column, a row count, and one fixed-width line per grid row. The open and close helpers
 * report failure by return value and always leave their ref argument null once closed or unopened.
 */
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
		private void Vedt_PMNUpd()
		{
			DAO.Database NowDB = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
			if (NowDB == null)
			{
				return;
			}
			DAO.Recordset NowRst = DBFunc.GetRecordset(ref NowDB, "SELECT * FROM NowTable");
			if (NowRst == null)
			{
				DBFunc.CloseDB(ref NowDB);
			}
			else
			{
				StreamReader streamReader = null;
				StreamWriter streamWriter = null;
				try
				{
					string PmnFile = System.IO.Path.ChangeExtension(Program.SelPDFName, "PMN");
					string TmpFile = System.IO.Path.ChangeExtension(Program.SelPDFName, "TMP");
					bool NoPmn = false;
					// A missing or unreadable .PMN is not an error; NoPmn then skips every read
					// from it.
					if (!ReaderOpen(ref streamReader, PmnFile))
					{
						NoPmn = true;
					}
					if (!WriterOpen(ref streamWriter, TmpFile))
					{
						MessageBox.Show("作業ファイルが作成できません", "ASPAL2");
						ReaderClose(ref streamReader);
						DBFunc.CloseRecordset(ref NowRst);
						DBFunc.CloseDB(ref NowDB);
					}
					else
					{
						string buf = "";
						if (!NoPmn)
						{
							buf = streamReader.ReadLine();
						}
						buf = "";
						streamWriter.WriteLine("");
						if (!NoPmn)
						{
							buf = streamReader.ReadLine();
						}
						int columnCount = Vedt_FlexGrid.ColumnCount;
						// Grid column 0 is never written, so the count excludes it and the loops
						// start at 1.
						streamWriter.WriteLine(Convert.ToString(columnCount - 1));
						for (int i = 1; i < columnCount; i++)
						{
							streamWriter.WriteLine(i.ToString());
							// A column with no NowTable row whose Valdis equals its index gets
							// only its index line, with no definition fields after it.
							NowRst.FindFirst("Valdis = " + i.ToString());
							if (!NowRst.NoMatch)
							{
								if (NowRst.Fields["Valnum"].Value == 0)
								{
									streamWriter.WriteLine("ｺﾒﾝﾄ");
								}
								else
								{
									// Adding 10000 turns a small number into a five-digit string
									// before the cut, e.g. ValNo 7 becomes "10007".
									buf = Convert.ToString(NowRst.Fields["ValNo"].Value + 10000);
									streamWriter.WriteLine("V" + ExtendFunc.Mid(buf, 1));
								}
								streamWriter.WriteLine(Convert.ToString(NowRst.Fields["ValLen"].Value));
								streamWriter.WriteLine(Convert.ToString(NowRst.Fields["ValSmall"].Value));
								streamWriter.WriteLine(Convert.ToString(NowRst.Fields["ValName"].Value));
							}
						}
						int rowCount = Vedt_FlexGrid.RowCount;
						streamWriter.WriteLine(rowCount.ToString());
						for (int j = 0; j < rowCount; j++)
						{
							buf = "";
							for (int k = 1; k < columnCount; k++)
							{
								string CellText = Convert.ToString(Vedt_FlexGrid[k, j].Value);
								NowRst.FindFirst("Valdis = " + k.ToString());
								if (!NowRst.NoMatch)
								{
									// A positive alignment pads on the left, so with ValLen 5 the
									// text "12" becomes "   12"; longer text is not cut, and
									// unmatched columns add nothing.
									buf += string.Format("{0, " + NowRst.Fields["ValLen"].Value + "}", CellText);
								}
							}
							streamWriter.WriteLine(buf);
						}
						if (!NoPmn)
						{
							ReaderClose(ref streamReader);
						}
						WriterClose(ref streamWriter);
						// File.Move throws when the target exists, so the old .PMN is deleted
						// first.
						if (System.IO.File.Exists(PmnFile))
						{
							System.IO.File.Delete(PmnFile);
						}
						System.IO.File.Move(TmpFile, PmnFile);
					}
				}
				catch
				{
					ReaderClose(ref streamReader);
					WriterClose(ref streamWriter);
					MessageBox.Show("テーブルファイルが保存できません", "ASPAL2");
				}
				finally
				{
					DBFunc.CloseRecordset(ref NowRst);
					DBFunc.CloseDB(ref NowDB);
				}
			}
		}

		/// <summary>
		/// Returns true only if the file opened; on any failure the reader is left null. Reads use
		/// the system default code page.
		/// </summary>
		private bool ReaderOpen(ref StreamReader reader, string FileName)
		{
			bool flag = false;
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
				return flag;
			}
			return flag;
		}

		/// <summary>
		/// Swallows errors while closing and nulls the caller's reference, so calling it twice or
		/// on null does nothing.
		/// </summary>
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
			try
			{
				// Overwrites any existing file and writes Shift_JIS text.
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
				return flag;
			}
			return flag;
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

		/// <summary>
		/// Releases designer-created components only when disposing explicitly, then defers to the
		/// base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
