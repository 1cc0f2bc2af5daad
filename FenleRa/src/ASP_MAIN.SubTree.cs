using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaVel;
using Cv = System.Convert;
using Ap = System.IO.Path;
using Dr = System.IO.Directory;
using St = System.String;
using It = System.Int32;
using Bl = System.Boolean;
using Rt = System.IntPtr;
using Se = System.Text.Encoding;
using De = System.Text.RegularExpressions.Regex;
using TVDccl;

namespace FenleRa
{
    public partial class ASP_MAIN : Form
    {
        /// <summary>
        /// Replaces the placeholder under the node keyed "Nod"+OyaID with its subfolders from the
        /// main database. Each subfolder gets at most one "\N1" placeholder, so it shows an expand
        /// mark before its own children are read.
        /// </summary>
        private void GetSubTree(ref short OyaID)
        {
            // 既存の同一OyaID下であれば、１世代目子のインデックスを取得
            IEnumerable<TreeNode> ins = AspTreeView.Nodes.Find("Nod" + Cv.ToString(OyaID), true);
            if (ins.Count() < 1)
                return;
            // 正規化
            TreeNode itn = ins.First();

            // （１世代目または前回開いたツリー(で\N1)の場合）子ノードを総入れ替え
            if (itn.Nodes.Count > 0)
            {
                TreeNode iit = itn.Nodes[0];
                // A first child without the "\N1" prefix means this node was already filled, so
                // nothing is reloaded and existing children are kept.
                if (iit.Name.StartsWith("\\" + "N1")) // 先頭⇒　カテ１　⇒　（子ダミー）
                {
                    iit.Remove();
                }
                else
                {
                    return;
                }
            }

            // これは選んだ親ノードのサブであれば、同プロジェクト下の１世代目をテーブルで検出
            var dbs = DBFunc.GetDB(Program.AspDBNam);
            // Node names are "Nod"+ID, so Find above and these ParentID queries agree only while
            // IDs stay unique across the whole table.
            string sql = "SELECT * FROM FolderTable WHERE ParentID=" + Cv.ToString(OyaID);
            var rds = DBFunc.GetRecordset(ref dbs, sql);
            if (rds is null)
            {
                DBFunc.CloseDB(ref dbs);
                return;
            }
            DAO.Recordset rdt = null;
            try
            {
                // No subfolders: the placeholder is already gone and nothing is added, so the node
                // shows no children from then on.
                if (rds.RecordCount == 0)
                {
                    DBFunc.CloseRecordset(ref rds);
                    DBFunc.CloseDB(ref dbs);
                    return;
                }
                rds.MoveFirst();
                while (!rds.EOF) // カテゴリー
                {
                    TreeNode ntc = itn.Nodes.Add("Nod" + rds.Fields["ID"].Value.ToString(), rds.Fields["FolderName"].Value.ToString(), 0, 1);
                    ntc.Collapse();

                    // 各列の必要分だけ検出し結合
                    string s1 = "SELECT * FROM FolderTable WHERE ParentID=" + System.Convert.ToString(rds.Fields["ID"].Value);
                    // Only the first child row is used, just to decide whether a placeholder is
                    // needed; its ID goes after the "\N1" prefix.
                    rdt = DBFunc.GetRecordset(ref dbs, s1);
                    if (!(rdt is null)) // カテゴリー
                    {
                        if (rdt.RecordCount > 0)
                        {
                            rdt.MoveFirst();

                            ntc.Nodes.Add("\\" + "N1" + rdt.Fields["ID"].Value.ToString(), rdt.Fields["FolderName"].Value.ToString());
                        }
                    }

                    // Closed on every pass so each loop iteration opens a fresh child recordset on
                    // the same database.
                    DBFunc.CloseRecordset(ref rdt);
                    rds.MoveNext();
                }
                DBFunc.CloseRecordset(ref rds);
                DBFunc.CloseDB(ref dbs);
            }
            catch { DBFunc.CloseRecordset(ref rdt); DBFunc.CloseRecordset(ref rds); DBFunc.CloseDB(ref dbs); }
        }

        #region 【第２接続】

        /// <summary>
        /// Same filling for the second database under "Nd2" keys with "\N2" placeholders.
        /// </summary>
        private void GetSubTre2nd(short OyaID)
        {
            // 既存の同一OyaID下であれば、２世代目子のインデックスを取得
            IEnumerable<TreeNode> ins = AspTreeView.Nodes.Find("Nd2" + Cv.ToString(OyaID), true);
            TreeNode itn = null;
            if (!(ins is null) && ins.Count() > 0)
            {
                // 正規化
                itn = ins.First();

                // 以下、前回開いたツリーで処理済み（\N2）の場合
                if (itn.GetNodeCount(includeSubTrees: false) > 0)
                {
                    // The three-character prefix is checked with Left, not StartsWith as in the
                    // main version.
                    if (itn.FirstNode.Name.Left(3) == "\\" + "N2")
                    {
                        itn.FirstNode.Remove();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            if (itn is null)
                return;

            // これは選んだ親ノードのサブであれば、同プロジェクト下の１世代目をテーブルで検出
            var dbs = DBFunc.GetDB(Program._2ndDBNam);
            // The second database may be unavailable, so a null connection simply leaves the tree
            // unchanged.
            if (dbs is null)
            {
                return;
            }
            string sql = "SELECT * FROM FolderTable WHERE ParentID=" + Cv.ToString(OyaID);
            var rds = DBFunc.GetRecordset(ref dbs, sql);
            if (rds is null)
            {
                DBFunc.CloseDB(ref dbs);
                return;
            }
            DAO.Recordset rdt = null;
            try
            {
                if (rds.RecordCount == 0)
                {
                    DBFunc.CloseRecordset(ref rds);
                    DBFunc.CloseDB(ref dbs);
                    return;
                }
                rds.MoveFirst();
                while (!rds.EOF) // カテゴリー
                {
                    TreeNode itns = itn.Nodes.Add("Nd2" + rds.Fields["ID"].Value.ToString(), rds.Fields["FolderName"].Value.ToString(), 0, 1);
                    itns.Collapse();

                    // 各列の必要分だけ検出し結合
                    string s1 = "SELECT * FROM FolderTable WHERE ParentID=" + System.Convert.ToString(rds.Fields["ID"].Value);
                    rdt = DBFunc.GetRecordset(ref dbs, s1);
                    if (!(rdt is null)) // カテゴリー
                    {
                        if (rdt.RecordCount > 0)
                        {
                            rdt.MoveFirst();

                            itns.Nodes.Add("\\" + "N2" + rdt.Fields["ID"].Value.ToString(), rdt.Fields["FolderName"].Value.ToString());
                        }
                    }

                    DBFunc.CloseRecordset(ref rdt);
                    rds.MoveNext();
                }
                DBFunc.CloseRecordset(ref rds);
                DBFunc.CloseDB(ref dbs);
            }
            catch { DBFunc.CloseRecordset(ref rdt); DBFunc.CloseRecordset(ref rds); DBFunc.CloseDB(ref dbs); }
        }
        #endregion
    }
}
