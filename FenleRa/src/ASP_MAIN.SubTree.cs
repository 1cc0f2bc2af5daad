/*
 * Fills the tree view lazily, one level at a time, from the FolderTable of two databases. Each
 * method finds the node for a parent folder ID and adds that folder's direct children as nodes.
 * For each child that has sub-folders, it also adds one placeholder grandchild, so the child can
 * later be expanded and loaded the same way. GetSubTree uses "Nod" keys with "\N1" placeholders
 * against Program.AspDBNam, and GetSubTre2nd uses "Nd2" keys with "\N2" placeholders against
 * Program._2ndDBNam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaVel;
using TVDccl;

namespace FenleRa
{
    public partial class ASP_MAIN : Form
    {
        /// <summary>
        /// Loads the children of the node keyed "Nod"+OyaID; for example, OyaID 5 looks for "Nod5"
        /// at any depth. If FolderTable rows 7 and 9 have ParentID 5, they become "Nod7" and
        /// "Nod9".
        /// </summary>
        private void GetSubTree(ref short OyaID)
        {
            // 既存の同一OyaID下であれば、１世代目子のインデックスを取得
            IEnumerable<TreeNode> fndAry = AspTreeView.Nodes.Find("Nod" + Convert.ToString(OyaID), true);
            // With no node for this ID, nothing is read from the database.
            if (fndAry.Count() < 1)
                return;
            // 正規化
            TreeNode nodParent = fndAry.First();

            // （１世代目または前回開いたツリー(で\N1)の場合）子ノードを総入れ替え
            if (nodParent.Nodes.Count > 0)
            {
                // Only the first child is checked: a "\N1" placeholder means the node has not been
                // loaded yet.
                TreeNode nodFirst = nodParent.Nodes[0];
                if (nodFirst.Name.StartsWith("\\N1")) // 先頭⇒　カテ１　⇒　（子ダミー）
                {
                    nodFirst.Remove();
                }
                else
                {
                    // Any other first child means the real children are already in place, so
                    // loading is skipped to avoid adding duplicate nodes.
                    return;
                }
            }

            // これは選んだ親ノードのサブであれば、同プロジェクト下の１世代目をテーブルで検出
            var dBase = DBFunc.GetDB(Program.AspDBNam);
            // OyaID is a short, so its text is digits with at most a minus sign.
            string sql = "SELECT * FROM FolderTable WHERE ParentID=" + Convert.ToString(OyaID);
            var FolderRst = DBFunc.GetRecordset(ref dBase, sql);
            if (FolderRst is null)
            {
                DBFunc.CloseDB(ref dBase);
                return;
            }
            DAO.Recordset ChildRst = null;
            try
            {
                // Every early exit closes what has been opened so far: the recordset and then the
                // database.
                if (FolderRst.RecordCount == 0)
                {
                    DBFunc.CloseRecordset(ref FolderRst);
                    DBFunc.CloseDB(ref dBase);
                    return;
                }
                FolderRst.MoveFirst();
                while (!FolderRst.EOF) // カテゴリー
                {
                    // Image index 0 is used normally and 1 when selected; the key keeps the "Nod"
                    // prefix so a later call can find this node by its folder ID.
                    TreeNode nodChild = nodParent.Nodes.Add("Nod" + FolderRst.Fields["ID"].Value.ToString(), FolderRst.Fields["FolderName"].Value.ToString(), 0, 1);
                    nodChild.Collapse();

                    // 各列の必要分だけ検出し結合
                    string sqlChild = "SELECT * FROM FolderTable WHERE ParentID=" + Convert.ToString(FolderRst.Fields["ID"].Value);
                    // A second query on the same open database only checks whether this child has
                    // sub-folders of its own.
                    ChildRst = DBFunc.GetRecordset(ref dBase, sqlChild);
                    if (!(ChildRst is null)) // カテゴリー
                    {
                        if (ChildRst.RecordCount > 0)
                        {
                            ChildRst.MoveFirst();

                            // Only the first grandchild row becomes a placeholder; for example,
                            // with rows 12 and 13 under folder 7, "Nod7" gets one node, "\N112".
                            nodChild.Nodes.Add("\\N1" + ChildRst.Fields["ID"].Value.ToString(), ChildRst.Fields["FolderName"].Value.ToString());
                        }
                    }

                    // Runs on every pass, with or without rows, before the next folder row is
                    // read.
                    DBFunc.CloseRecordset(ref ChildRst);
                    FolderRst.MoveNext();
                }
                DBFunc.CloseRecordset(ref FolderRst);
                DBFunc.CloseDB(ref dBase);
            }
            catch { DBFunc.CloseRecordset(ref ChildRst); DBFunc.CloseRecordset(ref FolderRst); DBFunc.CloseDB(ref dBase); }
        }

        #region 【第２接続】

        /// <summary>
        /// Same filling for the second database under "Nd2" keys with "\N2" placeholders.
        /// </summary>
        private void GetSubTre2nd(short OyaID)
        {
            // 既存の同一OyaID下であれば、２世代目子のインデックスを取得
            IEnumerable<TreeNode> fndAry = AspTreeView.Nodes.Find("Nd2" + Convert.ToString(OyaID), true);
            // A null or empty search result leaves nodParent null, which makes the method return
            // before the second database is opened.
            TreeNode nodParent = null;
            if (!(fndAry is null) && fndAry.Count() > 0)
            {
                // 正規化
                nodParent = fndAry.First();

                // 以下、前回開いたツリーで処理済み（\N2）の場合
                if (nodParent.GetNodeCount(includeSubTrees: false) > 0)
                {
                    if (nodParent.FirstNode.Name.Left(3) == "\\N2")
                    {
                        nodParent.FirstNode.Remove();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            // Unlike GetSubTree, a null database here ends the method right after this check.
            if (nodParent is null)
                return;

            // これは選んだ親ノードのサブであれば、同プロジェクト下の１世代目をテーブルで検出
            var dBase = DBFunc.GetDB(Program._2ndDBNam);
            // The database stays closed if it could not be obtained.
            if (dBase is null)
            {
                return;
            }
            string sql = "SELECT * FROM FolderTable WHERE ParentID=" + Convert.ToString(OyaID);
            var FolderRst = DBFunc.GetRecordset(ref dBase, sql);
            if (FolderRst is null)
            {
                DBFunc.CloseDB(ref dBase);
                return;
            }
            DAO.Recordset ChildRst = null;
            try
            {
                if (FolderRst.RecordCount == 0)
                {
                    DBFunc.CloseRecordset(ref FolderRst);
                    DBFunc.CloseDB(ref dBase);
                    return;
                }
                FolderRst.MoveFirst();
                while (!FolderRst.EOF) // カテゴリー
                {
                    // Key prefix "Nd2" keeps these nodes apart from the "Nod" nodes that
                    // GetSubTree adds to the same tree view.
                    TreeNode nodChild = nodParent.Nodes.Add("Nd2" + FolderRst.Fields["ID"].Value.ToString(), FolderRst.Fields["FolderName"].Value.ToString(), 0, 1);
                    nodChild.Collapse();

                    // 各列の必要分だけ検出し結合
                    string sqlChild = "SELECT * FROM FolderTable WHERE ParentID=" + Convert.ToString(FolderRst.Fields["ID"].Value);
                    ChildRst = DBFunc.GetRecordset(ref dBase, sqlChild);
                    if (!(ChildRst is null)) // カテゴリー
                    {
                        if (ChildRst.RecordCount > 0)
                        {
                            ChildRst.MoveFirst();

                            // The "\N2" placeholder is added without image indices, whereas real
                            // child nodes use 0 and 1.
                            nodChild.Nodes.Add("\\N2" + ChildRst.Fields["ID"].Value.ToString(), ChildRst.Fields["FolderName"].Value.ToString());
                        }
                    }

                    DBFunc.CloseRecordset(ref ChildRst);
                    FolderRst.MoveNext();
                }
                DBFunc.CloseRecordset(ref FolderRst);
                DBFunc.CloseDB(ref dBase);
            }
            catch { DBFunc.CloseRecordset(ref ChildRst); DBFunc.CloseRecordset(ref FolderRst); DBFunc.CloseDB(ref dBase); }
        }
        #endregion
    }
}
