/*
 * Keeps the edit form's variable grid in step with a scratch DAO database in the temp folder.
 * NowTblDb_Create makes that database again with an empty NowTable, and Vedt_NowfUpd reads it
 * back. Vedt_NowfUpd links each grid row to a PmnTable column through NowTable's Valdis. Among the
 * PmnTable records for the key read from Vedt_FlexGrid, it picks the one whose value in the NowRow
 * column best fits the typed value, then copies that record's other columns into the grid.
 * VarDataAnalysis splits one variable definition line into number, name and initial value.
 */
using System;
using System.Windows.Forms;
using System.IO;
using VBLib;
using TVDccl;

namespace FenleRa
{
    partial class ASP_VEDT : Form
    {
        private void Vedt_NowfUpd()
        {
            // RBuff[i] holds, for grid row i, a column ordinal of PmnTable, with 0 meaning the row
            // is not linked.
            short[] RBuff = new short[Vedt_NowFGrid.RowCount+10];

            DAO.Database db = DBFunc.GetDB(FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb"), 0);
            if (db == null)
                return;

            DAO.Recordset Rset = DBFunc.GetRecordset(ref db, "SELECT * FROM NowTable");
            if ( Rset==null ){
                DBFunc.CloseDB( ref db );
                return;
            }

            try
            {
                // ValNum counts rows from 1 and RBuff from 0, so ValNum 3 fills RBuff[2]. A
                // missing ValNum, or a Valdis of zero or less, leaves the row unlinked.
                for ( int i = 1;  i <= Vedt_NowFGrid.RowCount;  i++ ){
                    Rset.FindFirst("ValNum = " + Convert.ToString(i));
                    if (Rset.NoMatch) {
                        RBuff[i - 1] = 0;
                    }else{
                        if (Convert.ToDouble(Rset.Fields["Valdis"].Value) > 0) {
                            RBuff[i - 1] = Convert.ToInt16(Rset.Fields["Valdis"].Value);
                        } else {
                            RBuff[i - 1] = 0;
                        }
                    }
                }

                DBFunc.CloseRecordset(ref Rset);
                Rset = DBFunc.GetRecordset(ref db, "SELECT * FROM PmnTable");
                // This return still passes through finally. CloseDB already set db to null through
                // ref, so the second close does nothing.
                if ( Rset==null ){
                    DBFunc.CloseDB( ref db );
                    return;
                }

                // ToDis is the best value found so far. Because it starts at 0, only values above
                // 0 can be chosen.
                double ToDis = 0;

                // Single quotes in the key are doubled so the DAO criteria string stays valid. The
                // loop ends at once if NowRow has no linked column.
                Rset.FindFirst("Val1 = '" + Vedt_FlexGrid[1, Program.LastTbl].Value.ToString().Trim().Replace("'", "''") + "'");
                while (!(Rset.NoMatch) && RBuff[NowRow] > 0)
                {
                    // Example: NowRow holds 25 and the matching records have 10, 30 and 20 in its
                    // column. 10 is taken, 30 is over 25 and skipped, then 20 beats 10, so the
                    // grid ends with the 20 record's other columns. On a tie the earlier record
                    // stays.
                    if (Convert.ToDouble(Convert.ToString(Rset.Fields[RBuff[NowRow]].Value).Trim()) <= Convert.ToDouble(Vedt_NowFGrid[1, NowRow].Value.ToString().Trim()))
                    {
                        if (Convert.ToDouble(Convert.ToString(Rset.Fields[RBuff[NowRow]].Value).Trim()) > ToDis)
                        {
                            ToDis = Convert.ToDouble(Convert.ToString(Rset.Fields[RBuff[NowRow]].Value).Trim());
                            for (int i = 0; i < Vedt_NowFGrid.RowCount; i++)
                            {
                                if ((RBuff[i] > 0) && (i != NowRow))
                                {
                                    // NowRow's own cell keeps the typed value; only the other
                                    // linked rows are overwritten.
                                    Vedt_NowFGrid[1, i].Value = Rset.Fields[RBuff[i]].Value;
                                }
                            }
                        }
                    }
                    Rset.FindNext("Val1 = '" + Vedt_FlexGrid[1, Program.LastTbl].Value.ToString().Trim().Replace("'", "''") + "'");
                }
            }
            catch
            {
                // Any conversion or lookup error ends the update silently and may leave the grid
                // partly filled. Both objects are still closed by finally.
                return;
            }
            finally
            {
                DBFunc.CloseRecordset(ref Rset);
                DBFunc.CloseDB(ref db);
            }
        }

        #region Now Table DB

        private bool NowTblDb_Create()
        {
            string nDbPath = FunctionClass.PathCombine(Program.TmpPath, "ASPALNOW.mdb");

            // The old file is deleted first, so every call starts from an empty NowTable.
            if (File.Exists(nDbPath)) File.Delete(nDbPath);
            DAO.Database nDb = DBFunc.CreateDB(nDbPath);
            if (nDb == null)
            {
                MessageBox.Show("NowDb Create Error", "ASPAL2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            bool bRet = false;
            try
            {
                // ValNum ties a record to a grid row and ValDis names the PmnTable column that
                // Vedt_NowfUpd reads for that row.
                nDb.Execute("CREATE TABLE NowTable (ValNum integer, ValNo integer, ValName TEXT, ValDis integer,ValLen integer, ValSmall integer);", System.Type.Missing);
                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            finally
            {
                // Closing in finally releases the file whether or not the table was made. The
                // caller gets true only when the CREATE TABLE succeeded.
                DBFunc.CloseDB(ref nDb);
            }
            return bRet;
        }

        /// <summary>"V777=777"を分析する</summary>
        private bool VarDataAnalysis(string strData, ref string VarNo, ref string ValName, ref string ValIniData)
        {
            try
            {
                // Only lines that start with V or v and whose first = comes before the first PRO(
                // are accepted. If an exception occurs after VarNo is set, the method returns
                // false with VarNo already changed.
                if (!strData.StartsWith("V") && !strData.StartsWith("v")) return false;
                int IDeq = strData.IndexOf("=", 1);
                if (IDeq == -1) return false;
                int IDpro = strData.IndexOf("PRO(", 1);
                if (IDpro == -1 || IDeq > IDpro) return false;
                // VarNo is the trimmed text between the leading letter and the first =.
                string[] WBuff = strData.Substring(1).Split('=');
                VarNo = WBuff[0].Trim();

                // Worked example: for V12=PRO("Len",100) the text after PRO( is "Len",100). The
                // quotes give ValName Len, the comma after the closing quote is at 5 and the ) at
                // 9, so ValIniData is 100.
                string strPropress = strData.Substring(IDpro + 4);
                int IDkuma = strPropress.IndexOf(",");
                int IDdou1 = strPropress.IndexOf("\"");
                if (IDdou1 == -1)
                {
                    ValName = "";
                }
                else
                {
                    int IDdou2 = strPropress.IndexOf("\"", IDdou1 + 1);
                    if (IDdou2 == -1)
                    {
                        // With no closing quote, the name runs up to the first comma if that comma
                        // follows the opening quote; otherwise the name is empty.
                        if ((IDkuma != -1) && (IDdou1 < IDkuma))
                        {
                            ValName = strPropress.Substring(IDdou1 + 1, IDkuma - IDdou1 - 1);
                        }
                        else
                        {
                            ValName = "";
                        }
                    }
                    else
                    {
                        ValName = strPropress.Substring(IDdou1 + 1, IDdou2 - IDdou1 - 1);
                        // The comma is searched for again after the closing quote, so a comma
                        // inside the name is not taken as the separator.
                        IDkuma = strPropress.IndexOf(",", IDdou2);
                    }
                }
                // With no comma the value is empty; with no closing parenthesis it is the rest of
                // the text.
                int IDou = strPropress.IndexOf(")", IDkuma + 1);
                if (IDkuma == -1)
                {
                    ValIniData = "";
                }
                else if (IDou == -1)
                {
                    ValIniData = strPropress.Substring(IDkuma + 1);
                }
                else
                {
                    ValIniData = strPropress.Substring(IDkuma + 1, IDou - IDkuma - 1);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
