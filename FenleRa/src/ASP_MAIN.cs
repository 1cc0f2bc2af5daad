/*
 * Builds and displays folder trees stored in Access-style DAO databases. UsrDBCreate creates a
 * fresh database through NewDb_Create and seeds a root folder, then resets the form-level
 * counters. OldAspTblChg reads one symbol-list line at a time and passes folder or PDF rows to
 * NewTBL_Create. Those three members share AspCnt, OyaLebel and AspID, so they must be driven in
 * line order after that reset. GetTreeViewDtl loads the root and its subtree into AspTreeView,
 * then walks from Program.TreePos up to the root so it can expand and select the stored position.
 */
using DAO;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using VBLib;
using TVDccl;
using AlvaVel;

namespace FenleRa
{
	public partial class ASP_MAIN : Form
	{
		void UsrDBCreate()
		{
			string strNewDb;
			string strMsg;
			Database dBase;

			// The user database always sits under Program.CmdLin with a fixed file name, and its
			// path is saved to the settings in both branches below.
			strNewDb = FunctionClass.PathCombine(Program.CmdLin, "AspalUsr.mdb");
            if (File.Exists(strNewDb))
            {
                var result = MessageBox.Show($"{strNewDb} はすでに存在します。更新してよろしいですか", "ASPAL2", MessageBoxButtons.YesNo);
                // Declining keeps the existing file as it is and only records its path; accepting
                // deletes the file so NewDb_Create starts from an empty file.
                if (result != DialogResult.Yes)
                {
                    VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrDB", strNewDb);
                    return;
                }
                File.Delete(strNewDb);
            }
            NewDb_Create(ref strNewDb);

			VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrDB", strNewDb);
			// Resetting these counters makes the next parse start numbering folders from zero at
			// the top level.
			AspID[0] = 0;
			OyaLebel = 0;
			AspCnt = 0;

			dBase = DBFunc.GetDB(strNewDb, 0);
			if (dBase == null)
				return;
			Recordset FolderRst = DBFunc.GetRecordset(ref dBase, "FolderTable");
			if (FolderRst == null)
			{
				DBFunc.CloseDB(ref dBase);
				return;
			}

			try
			{
				// Seeds a top-level folder row (ParentID 0) with an empty SLD file name.
				FolderRst.AddNew();
				FolderRst.Fields["ParentID"].Value = 0;
				FolderRst.Fields["SLDFileName"].Value = "";
				FolderRst.Fields["Foldername"].Value = "ASPALデータ";
				FolderRst.Update();
			}
			catch
			{
			}

			DBFunc.CloseRecordset(ref FolderRst);
			DBFunc.CloseDB(ref dBase);
		}

		/// <summary>
		/// Classifies one line by the positions of its first "(", its first quoted span and the ")"
		/// after that span. A line with no "(" closes a level, and a "(" with no ")" opens one. The
		/// first quoted line becomes the root folder. Later quoted lines are cut at the two commas
		/// after the opening quote into a name, an SLD part and an optional PDF part.
		/// </summary>
		void OldAspTblChg(ref string strSymLst, ref Recordset FolderRst, ref Recordset PdfRst)
		{
			int intP1;
			int intP2;
			int intP3;

			intP1 = strSymLst.IndexOf("(", 0, StringComparison.Ordinal);
			// With no "(" intP1 is -1, so this search starts at index 0.
			intP2 = strSymLst.IndexOf('"', intP1 + 1);
			intP3 = -1;

			int intP4 = -1;
			if (intP2 == -1)
			{
				intP3 = strSymLst.IndexOf(")", intP1 + 1, StringComparison.Ordinal);
			}
			else
			{
				intP4 = strSymLst.IndexOf('"', intP2 + 1);
				intP3 = strSymLst.IndexOf(")", intP4 + 1, StringComparison.Ordinal);
			}

			if (intP2 == -1)
			{
				if (intP1 == -1)
				{
					if (0 < OyaLebel)
					{
						OyaLebel--;
					}
				}
				else if (intP3 == -1)
				{
					OyaLebel++;
				}
			}
			else if (intP4 >= 0)
			{
				// AspCnt is 0 only before any folder row has been added here, so the first quoted
				// line becomes the fixed root folder, whatever its text.
				if (AspCnt == 0)
				{
					NewTBL_Create("パラメトリックシンボル", "", "", ref FolderRst, ref PdfRst);
					AspID[0] = AspCnt;
				}
				else
				{
					int intS1;
					int intS2;
					intS1 = strSymLst.IndexOf(",", intP2 + 1, StringComparison.Ordinal);
					intS2 = strSymLst.IndexOf(",", intS1 + 1, StringComparison.Ordinal);

					string strName;
					string strSLDFile;
					string strPDFFile;
					strName = ExtendFunc.Mid(strSymLst, intP2 + 1, intS1 - intP2 - 1);
					strSLDFile = ExtendFunc.Mid(strSymLst, intS1 + 3, intS2 - intS1 - 3);
					strPDFFile = "";
					// When the second comma sits just before the closing quote, there is no PDF
					// part and the entry is a folder.
					if (intS2 != intP4 - 1)
					{
						strPDFFile = ExtendFunc.Mid(strSymLst, intS2 + 3, strSymLst.Length - intS2 - 4);
					}

					NewTBL_Create(strName, strSLDFile, strPDFFile, ref FolderRst, ref PdfRst);
					// Only folder entries change nesting, and PDF entries never move OyaLebel.
					// When a folder opens a level, its AspCnt is stored in AspID for that level,
					// so its children use it as their ParentID.
					if (string.IsNullOrEmpty(strPDFFile))
					{
						if (intP1 == -1)
						{
							if (OyaLebel > 0)
							{
								OyaLebel--;
							}
						}
						else if (intP3 == -1)
						{
							OyaLebel++;
							AspID[OyaLebel] = AspCnt;
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty strPDF adds a FolderTable row and advances AspCnt. Otherwise it adds a
		/// PDFFileTable row tied to the current AspCnt, meaning the folder added most recently.
		/// Stored file names get the "SMB" prefix.
		/// </summary>
		void NewTBL_Create(string strNam, string strSLD, string strPDF, ref Recordset FolderRst, ref Recordset PdfRst)
		{
			try
			{
				if (string.IsNullOrEmpty(strPDF))
				{
					AspCnt = Convert.ToInt16(AspCnt + 1);
					FolderRst.AddNew();
					// The first folder has no parent and no SLD name. Later folders hang under the
					// ID recorded for the current OyaLebel.
					if (AspCnt == 1)
					{
						FolderRst.Fields["ParentID"].Value = 0;
					}
					else
					{
						FolderRst.Fields["ParentID"].Value = AspID[OyaLebel];
                        FolderRst.Fields["SLDFileName"].Value = "SMB" + strSLD;
                    }
					FolderRst.Fields["Foldername"].Value = strNam;
					FolderRst.Update();
				}
				else
				{
					PdfRst.AddNew();
					PdfRst.Fields["FolderiD"].Value = AspCnt;
					PdfRst.Fields["PDFName"].Value = strNam;
                    PdfRst.Fields["PDFFileName"].Value = "SMB" + strPDF;
                    PdfRst.Fields["SLDFileName"].Value = "SMB" + strSLD;
                    PdfRst.Update();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Creates the file through DBFunc.CreateDB and builds both tables one column at a time.
		/// Each table has an autonumber ID. The database is closed in both paths, so callers must
		/// reopen it.
		/// </summary>
		void NewDb_Create(ref string strNewDb)
		{
			Database newDB;
			Recordset newRS;

			newDB = DBFunc.CreateDB(strNewDb);
			if (newDB == null)
				return;

			try
			{
                newDB.Execute("CREATE TABLE FolderTable (ID COUNTER);", System.Type.Missing);
                newDB.Execute("ALTER TABLE FolderTable ADD COLUMN ParentID LONG;", System.Type.Missing);
                newDB.Execute("ALTER TABLE FolderTable ADD COLUMN FolderName TEXT;", System.Type.Missing);
                newDB.Execute("ALTER TABLE FolderTable ADD COLUMN SLDFileName TEXT;", System.Type.Missing);
                newDB.Execute("CREATE TABLE PDFFileTable (ID COUNTER);", System.Type.Missing);
                newDB.Execute("ALTER TABLE PDFFileTable ADD COLUMN FolderID LONG;", System.Type.Missing);
                newDB.Execute("ALTER TABLE PDFFileTable ADD COLUMN PDFName TEXT;", System.Type.Missing);
                newDB.Execute("ALTER TABLE PDFFileTable ADD COLUMN PDFFileName TEXT;", System.Type.Missing);
                newDB.Execute("ALTER TABLE PDFFileTable ADD COLUMN SLDFileName TEXT;", System.Type.Missing);

				DBFunc.CloseDB(ref newDB);
			}
			catch
			{
				DBFunc.CloseDB(ref newDB);
			}
		}

		/// <summary>
		/// TreeEdt stays true while the tree is rebuilt. It is set false before each return after
		/// that point and in the catch.
		/// </summary>
		void GetTreeViewDtl()
		{
			string strSQLTxt;
			TreeNode nodX;
			short intCnt;

			Database dBase = DBFunc.GetDB(Program.AspDBNam, 0);
			if (dBase is null)
				return;

			TreeEdt = true;
			strSQLTxt = "SELECT * FROM FolderTable WHERE ParentID=0";
			Recordset FolderRst = DBFunc.GetRecordset(ref dBase, strSQLTxt);
			if (FolderRst is null)
			{
				DBFunc.CloseDB(ref dBase);
				TreeEdt = false;
				return;
			}

			intCnt = 0;
			try
			{
				if (FolderRst.RecordCount == 0)
				{
					DBFunc.CloseRecordset(ref FolderRst);
					DBFunc.CloseDB(ref dBase);
					TreeEdt = false;
					return;
				}

				FolderRst.MoveFirst();
				AspTreeView.Visible = true;
				AspTreeView.Nodes.Clear();
				// Only the first ParentID=0 record becomes the visible root. Node keys are "Nod"
				// plus the row ID, which the Find calls below depend on.
				NodX = AspTreeView.Nodes.Add("Nod" + FolderRst.Fields["ID"].Value, FolderRst.Fields["FolderName"].Value, 0, 1);
				NodX.Expand();
				intCnt = Convert.ToInt16(FolderRst.Fields["ID"].Value);
				if (!DBFunc.CloseRecordset(ref FolderRst))
				{
					DBFunc.CloseDB(ref dBase);
					TreeEdt = false;
					return;
				}

				if (!DBFunc.CloseDB(ref dBase))
				{
					TreeEdt = false;
					return;
				}

				GetSubTree(ref intCnt);

                if (Program.ExecMode == 3)
                {
                    GetTreeView2ndDtl();
                }

				if (Program.Tree2nd)
				{
                    dBase = DBFunc.GetDB(Program._2ndDBNam, 0);
                }
				else
				{
                    dBase = DBFunc.GetDB(Program.AspDBNam, 0);
                }
				if (dBase == null)
				{
					TreeEdt = false;
					return;
				}

				strSQLTxt = "SELECT * FROM FolderTable WHERE ID=" + Convert.ToString(Program.TreePos);
				FolderRst = DBFunc.GetRecordset(ref dBase, strSQLTxt);
				if (FolderRst is null)
				{
					DBFunc.CloseDB(ref dBase);
					TreeEdt = false;
					return;
				}

				// Collects the IDs from the stored position up to the root, holding at most 21
				// entries. For example, with TreePos 7 whose parent is 4, and 4's parent 1 (a
				// root), ParAryCls becomes {7, 4} and ParCnt becomes 2.
				var ParAryCls = new short[21];
				short ParCnt = 0;
				if (FolderRst.RecordCount == 0)
				{
					// An unknown position falls back to 0 and leaves ParCnt at 0.
					Program.TreePos = 0;
				}
				else
				{
					FolderRst.MoveFirst();

					while (FolderRst.Fields["ParentID"].Value != 0)
					{
                        ParAryCls[ParCnt] = Convert.ToInt16(FolderRst.Fields["ID"].Value);
						ParCnt++;
						strSQLTxt = "SELECT * FROM FolderTable WHERE ID=" + Convert.ToString(FolderRst.Fields["ParentID"].Value);
						if (!DBFunc.CloseRecordset(ref FolderRst))
						{
							DBFunc.CloseDB(ref dBase);
							TreeEdt = false;
							return;
						}

						FolderRst = DBFunc.GetRecordset(ref dBase, strSQLTxt);
						if (FolderRst is null)
						{
							DBFunc.CloseDB(ref dBase);
							TreeEdt = false;
							return;
						}

						FolderRst.MoveFirst();
					}
				}

				if (!DBFunc.CloseRecordset(ref FolderRst))
				{
					DBFunc.CloseDB(ref dBase);
					TreeEdt = false;
					return;
				}

				if (!DBFunc.CloseDB(ref dBase))
				{
					TreeEdt = false;
					return;
				}

				TreePre = true;
				PreCnt = ParCnt;
				// Walks the chain from the top down. In the example, the subtree of 4 is loaded
				// and Nod4 expanded, then the subtree of 7 is loaded and Nod7 expanded, so each
				// node exists before its children are searched. The second tree uses "Nd2" keys.
				while (PreCnt != 0)
				{
					PreCnt--;
					if (Program.Tree2nd)
					{
						GetSubTre2nd(ParAryCls[PreCnt]);
						var fndAry = AspTreeView.Nodes.Find("Nd2" + ParAryCls[PreCnt], true);
						if (fndAry != null && fndAry.Count() > 0)
						{
							fndAry.First().Expand();
							fndAry.First().ImageIndex = 1;
						}
					}
					else
					{

						GetSubTree(ref ParAryCls[PreCnt]);
						var fndAry = AspTreeView.Nodes.Find("Nod" + ParAryCls[PreCnt], true);
						if (fndAry != null && fndAry.Count() > 0)
						{
							fndAry.First().Expand();
							fndAry.First().ImageIndex = 1;
						}
					}
				}

				AspTreeView.Visible = true;
				// With no chain, node ID 1 is selected by default.
				if (ParCnt == 0)
				{
					ParAryCls[0] = 1;
				}

                nodX = null;
				if (Program.Tree2nd)
				{
					var fndAry = AspTreeView.Nodes.Find("Nd2" + ParAryCls[0], true);
					if (fndAry.Count() > 0)
					{
						nodX = fndAry.First();
					}
				}
				else
				{
					var fndAry = AspTreeView.Nodes.Find("Nod" + ParAryCls[0], true);
					if (fndAry.Count() > 0)
					{
						nodX = fndAry.First();
					}
				}

				if (nodX != null)
				{
					// TreeLast records the key of the node about to be selected, before
					// AspTreeView_Select runs.
					TreeLast = nodX.Name;
				}
				AspTreeView_Select();
				if (Program.Tree2nd)
				{
					var fndAry = AspTreeView.Nodes.Find("Nd2" + ParAryCls[0], true);
					if (fndAry.Count() > 0)
					{
						AspTreeView.SelectedNode = fndAry.First();
						AspTreeView.Focus();
					}
				}
				else
				{
					var fndAry = AspTreeView.Nodes.Find("Nod" + ParAryCls[0], true);
					if (fndAry.Count() > 0)
					{
						AspTreeView.SelectedNode = fndAry.First();
						AspTreeView.Focus();
					}
				}
				TreePre = false;
				TreeEdt = false;
			}
			catch
			{
				DBFunc.CloseRecordset(ref FolderRst);
				DBFunc.CloseDB(ref dBase);
				TreeEdt = false;
			}
		}
	}
}
