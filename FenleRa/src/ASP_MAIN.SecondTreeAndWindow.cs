/*
 * Builds folder nodes in the shared AspTreeView from DAO databases, and restores and saves the
 * form and splitter geometry through a settings store. GetTreeView2ndDtl reads the root row
 * (ParentID=0) of the second database, adds it as an expanded node, closes its recordset and
 * database, then passes the root ID to GetSubTre2nd. GetSubTree3 adds each child of a given parent
 * from the main database as a collapsed top-level node. ReadGUISizeData and WriteGUISizeData are a
 * pair that use the same key names, storing values in twips and working in pixels on the form.
 * Both loaders use the shared NodX field as a scratch node reference.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Windows.Forms;
using DAO;
using AlvaVel;
using VBLib;
using TVDccl;

namespace FenleRa
{
    public partial class ASP_MAIN : Form
    {
        /// <summary>
        /// 分類一覧表読み込み
        /// </summary>
        private void GetTreeView2ndDtl()
        {
            // If the database cannot be opened, the method returns and the tree is left unchanged.
            Database dbs = DBFunc.GetDB(Program._2ndDBNam);

            if (dbs is null)
                return;

            string sSQL;
            sSQL = "SELECT * FROM FolderTable WHERE ParentID=0";

            var rec = DBFunc.GetRecordset(ref dbs, sSQL);
            // A missing recordset or zero rows closes the database and returns before any node is
            // added.
            if (rec is null || rec.RecordCount == 0)
            {
                DBFunc.CloseDB(ref dbs);
                return;
            }

            try
            {
                // Only the first root row is used, even if several rows have ParentID=0; for
                // example, ID 5 gives the node key "Nd25".
                rec.MoveFirst();
                NodX = AspTreeView.Nodes.Add("Nd2" + Convert.ToString(rec.Fields["ID"].Value), rec.Fields["FolderName"].Value);
                NodX.Expand();
                NodX.ImageIndex = 1;

                // The ID is narrowed to short. A value above 32767 throws here and is handled by
                // the catch below, which closes the recordset and the database.
                short oyaID = Convert.ToInt16(rec.Fields["ID"].Value);
                // If the recordset cannot be closed, the database is still closed, but the child
                // folders are not loaded.
                if (!DBFunc.CloseRecordset(ref rec))
                {
                    DBFunc.CloseDB(ref dbs);
                    return;
                }

                // Child folders are loaded only after this connection is closed, and only if that
                // close reports success.
                if (DBFunc.CloseDB(ref dbs))
                {
                    GetSubTre2nd(oyaID);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed. A root node added before the failure stays in the
                // tree.
                DBFunc.CloseRecordset(ref rec);
                DBFunc.CloseDB(ref dbs);
            }
        }

        /// <summary>
        /// 分類（特記ツリー）読み込み
        /// </summary>
        private void GetSubTree3(short OyaID)
        {
            // Reads from the main database, unlike GetTreeView2ndDtl, which uses the second one.
            DAO.Database dbs = DBFunc.GetDB(Program.AspDBNam);

            // The parent ID is appended as text; for example, OyaID 12 gives "...WHERE
            // ParentID=12".
            string sSQL = "SELECT * FROM FolderTable WHERE ParentID=" + Convert.ToString(OyaID);

            Recordset rec = DBFunc.GetRecordset(ref dbs, sSQL);

            if (rec is null)
            {
                DBFunc.CloseDB(ref dbs);
                return;
            }

            try
            {
                // No children means nothing to add, so both objects are closed and the method
                // returns.
                if (rec.RecordCount == 0)
                {
                    DBFunc.CloseRecordset(ref rec);
                    DBFunc.CloseDB(ref dbs);
                    return;
                }

                rec.MoveFirst();

                while (!rec.EOF)
                {
                    // Nodes are added at the top level of AspTreeView rather than under a parent
                    // node, with the key "Nod" followed by the row ID.
                    NodX = AspTreeView.Nodes.Add("Nod" + Convert.ToString(rec.Fields["ID"].Value), rec.Fields["Foldername"].Value);

                    NodX.Collapse();
                    // Image index 0 marks these nodes, while the second-tree root uses index 1.
                    NodX.ImageIndex = 0;

                    // Moves to the next row. Without this step the EOF test never becomes true and
                    // the loop does not end.
                    rec.MoveNext();
                }

                DBFunc.CloseRecordset(ref rec);
                DBFunc.CloseDB(ref dbs);
            }
            catch (Exception ex)
            {
                // Nodes added before an exception stay in the tree; only the database objects are
                // released.
                DBFunc.CloseRecordset(ref rec);
                DBFunc.CloseDB(ref dbs);
            }
        }

        /// <summary>
        /// ウィンドウ位置情報復帰
        /// </summary>
        private void ReadGUISizeData()
        {
            // 復帰処理 
            // ******** ウィンドウのサイズ、位置
            Left = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainLeft", Convert.ToString(1000)))));
            // Each value is read as text in twips, with a default, converted to float, then to
            // pixels, then to int. The defaults are 1000 twips for Left and Top and 6500 twips for
            // Width and Height.
            Top = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainTop", Convert.ToString(1000)))));
            Width = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainWidth", Convert.ToString(6500)))));
            Height = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainHeight", Convert.ToString(6500)))));
            SplitImg.Left = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitLeft", Convert.ToString(2)))));
            // The default splitter top is half of the form height, already restored above, minus
            // 30 twips. Height must therefore be set before this line.
            SplitImg.Top = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitTop", Convert.ToString(VBSubst.PixelsToTwipsY(Height) / 2d - 30d)))));
            // The default frame splitter width is the form width in twips minus 4.
            SplitImg.Width = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitWidth", Convert.ToString(VBSubst.PixelsToTwipsX(Width) - 4d)))));
            SplitImg.Height = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitHeight", Convert.ToString(60)))));
            // SplitPic takes the same geometry as SplitImg so the two overlap exactly.
            SplitPic.Left = SplitImg.Left;
            SplitPic.Top = SplitImg.Top;
            SplitPic.Width = SplitImg.Width;
            SplitPic.Height = SplitImg.Height;
            // The default vertical tree splitter sits at half the form width minus 30 twips.
            TreeImg.Left = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitLeft", Convert.ToString(VBSubst.PixelsToTwipsX(Width) / 2d - 30d)))));
            TreeImg.Top = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitTop", Convert.ToString(70)))));
            TreeImg.Width = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitWidth", Convert.ToString(60)))));
            // The default height stops 4 twips above the frame splitter. It depends on
            // SplitImg.Top, which is set earlier in this method.
            TreeImg.Height = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitHeight", Convert.ToString(VBSubst.PixelsToTwipsY(SplitImg.Top) - 4d)))));
            TreePic.Left = TreeImg.Left;
            TreePic.Top = TreeImg.Top;
            TreePic.Width = TreeImg.Width;
            TreePic.Height = TreeImg.Height;
            PDFImg.Left = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitLeft", Convert.ToString(VBSubst.PixelsToTwipsX(Width) / 2d - 30d)))));
            // The default PDF splitter top starts 4 twips below the frame splitter top.
            PDFImg.Top = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitTop", Convert.ToString(VBSubst.PixelsToTwipsY(SplitImg.Top) + 4d)))));
            PDFImg.Width = Convert.ToInt32(VBSubst.TwipsToPixelsX(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitWidth", Convert.ToString(60)))));
            // The default height fills from the frame splitter down to the form bottom, less 6
            // twips.
            PDFImg.Height = Convert.ToInt32(VBSubst.TwipsToPixelsY(Convert.ToSingle(VBSubst.GetSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitHeight", Convert.ToString(VBSubst.PixelsToTwipsY(Height) - VBSubst.PixelsToTwipsY(SplitImg.Top) - 6d)))));
            PdfPic.Left = PDFImg.Left;
            PdfPic.Top = PDFImg.Top;
            PdfPic.Width = PDFImg.Width;
            PdfPic.Height = PDFImg.Height;
            // The Pic controls keep their copied geometry but start hidden.
            SplitPic.Visible = false;
            TreePic.Visible = false;
            PdfPic.Visible = false;
            // <20070612>ウィンドウを閉じるとき、分割線の位置変更されていないとセーブされない不具合修正 ↓
            SplitChg = true;
            // <20070612>ウィンドウを閉じるとき、分割線の位置変更されていないとセーブされない不具合修正 ↑
        }

        /// <summary>
        /// ウィンドウ位置情報保存
        /// </summary>
        private void WriteGUISizeData()
        {
            // 終了処理 
            // ******* 各種のウィンドウサイズ＆位置を保存
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainLeft", Convert.ToString(VBSubst.PixelsToTwipsX(Left)));
            // Values are written back in twips under the keys that ReadGUISizeData reads. Only the
            // Img controls are saved; the Pic controls are not.
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainTop", Convert.ToString(VBSubst.PixelsToTwipsY(Top)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainWidth", Convert.ToString(VBSubst.PixelsToTwipsX(Width)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "AspMainHeight", Convert.ToString(VBSubst.PixelsToTwipsY(Height)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitLeft", Convert.ToString(VBSubst.PixelsToTwipsX(SplitImg.Left)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitTop", Convert.ToString(VBSubst.PixelsToTwipsY(SplitImg.Top)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitWidth", Convert.ToString(VBSubst.PixelsToTwipsX(SplitImg.Width)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "FrameSplitHeight", Convert.ToString(VBSubst.PixelsToTwipsY(SplitImg.Height)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitLeft", Convert.ToString(VBSubst.PixelsToTwipsX(TreeImg.Left)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitTop", Convert.ToString(VBSubst.PixelsToTwipsY(TreeImg.Top)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitWidth", Convert.ToString(VBSubst.PixelsToTwipsX(TreeImg.Width)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeSplitHeight", Convert.ToString(VBSubst.PixelsToTwipsY(TreeImg.Height)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitLeft", Convert.ToString(VBSubst.PixelsToTwipsX(PDFImg.Left)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitTop", Convert.ToString(VBSubst.PixelsToTwipsY(PDFImg.Top)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitWidth", Convert.ToString(VBSubst.PixelsToTwipsX(PDFImg.Width)));
            VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "PdfSplitHeight", Convert.ToString(VBSubst.PixelsToTwipsY(PDFImg.Height)));
            // AspalFlg selects which set of keys holds the last PDF name and the tree position.
            if (Program.AspalFlg)
            {
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrLastPDF", Program.SelPDFName);
                // In ExecMode 3 the tree position goes to EdtTreeLast; in any other mode it goes
                // to UsrTreeLast.
                if (Program.ExecMode == 3)
                {
                    VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "EdtTreeLast", Convert.ToString(Program.TreePos));
                }
                else
                {
                    VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "UsrTreeLast", Convert.ToString(Program.TreePos));
                }
            }
            else
            {
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "LastPDF", Program.SelPDFName);
                VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "TreeLast", Convert.ToString(Program.TreePos));
            }

            // Tree2nd1st is written only in ExecMode 3, as "1" or "0". In other modes the stored
            // value is left as it was.
            if (Program.ExecMode == 3)
            {
                if (Program.Tree2nd)
                {
                    VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "Tree2nd1st", Convert.ToString(1));
                }
                else
                {
                    VBSubst.SaveSetting("BricsSekkeiya21\\Aspal2", "Settings", "Tree2nd1st", Convert.ToString(0));
                }
            }
        }
    }
}
