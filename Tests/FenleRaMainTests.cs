using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FenleRa;
using Microsoft.VisualBasic;
using Xunit;

public class FenleRaMainTests
{
    const string App = @"BricsSekkeiya21\Aspal2";

    static void Set(string key, string value) { Interaction.SaveSetting(App, "Settings", key, value); }
    static string Setting(string key) { return Interaction.GetSetting(App, "Settings", key, ""); }

    /// <summary>A data folder with an old symbol list, its slides and .PDF files.</summary>
    public static string DataFolder()
    {
        string dir = Ui.TempDir();
        File.WriteAllLines(Path.Combine(dir, "OLD.LST"), new[] {
            "(\"ROOT,  R.SLD,\"",
            "(\"Folder A,  FA.SLD,\"",
            "(\"Entry 1,  E1.SLD,  E1.PDF\"",
            "(\"フォルダB,  FB.SLD,\"",
            "(\"Entry 2,  E2.SLD,  E2.PDF\"",
            "(\"Entry 2b,  E2B.SLD,  E2B.PDF\"",
            ")",
            ")",
            "(\"Folder C,  FC.SLD,\")",
            "(\"Entry 3,  E3.SLD,  E3.PDF\"" }, Encoding.GetEncoding(932));
        foreach (string f in new[] { "FA", "FB", "FC", "E1", "E2", "E2B", "E3" })
            File.WriteAllBytes(Path.Combine(dir, "SMB" + f + ".SLD"), Ui.Slide(Ui.Vector(0, 0, 639, 479)));
        return dir;
    }

    /// <summary>FenleRa started on the folder as Program.Main starts it, ASP_MAIN shown.</summary>
    public static ASP_MAIN Start(string dir, params string[] more)
    {
        Program.PreInitWork(new[] { dir }.Concat(more).ToArray());
        ASP_MAIN main = new ASP_MAIN();
        main.Show();
        return main;
    }

    /// <summary>Aspal.mdb made from OLD.LST by the ツール menu (ExecMode 3).</summary>
    public static string Converted()
    {
        string dir = DataFolder();
        Set("AspMode", "3");
        Set("TreeLast", "0");
        using (ASP_MAIN main = Start(dir))
            Ui.Pick("OLD.LST", () => Ui.Call(main, "AspMnuPopTool_Click", null, EventArgs.Empty));
        Set("AspMode", "1");
        return dir;
    }

    static TreeView Tree(ASP_MAIN main) { return Ui.Get<TreeView>(main, "AspTreeView"); }
    static ListBox Entries(ASP_MAIN main) { return Ui.Get<ListBox>(main, "AspPdfList"); }

    [Fact]
    public void AspalModeCreatesTheUserDatabase()
    {
        string dir = Ui.TempDir();
        Set("UsrDB", "");
        Set("AspMode", "1");
        using (ASP_MAIN main = Start(dir, "ASPAL"))
        {
            Assert.True(Program.AspalFlg);
            Assert.Equal(Path.Combine(dir, "AspalUsr.mdb"), Setting("UsrDB").Replace('\\', '/'));
            Assert.True(File.Exists(Path.Combine(dir, "AspalUsr.mdb")));
            Assert.Equal("ASPALデータ", Tree(main).Nodes[0].Text);
        }
    }

    [Fact]
    public void ConvertsAnOldListIntoTheTree()
    {
        string dir = Converted();
        using (ASP_MAIN main = Start(dir))
        {
            TreeNode root = Tree(main).Nodes[0];
            Assert.Equal("パラメトリックシンボル", root.Text);
            Assert.Equal(new[] { "Folder A", "Folder C" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode a = root.Nodes[0];
            a.Expand();
            Assert.Equal("フォルダB", a.Nodes[0].Text);
            Assert.Equal(0, root.Nodes[1].Nodes.Count);
        }
    }

    [Fact]
    public void ReopensTheLastFolderAndEntryAndOpensIt()
    {
        string dir = Converted();
        Set("TreeLast", "3");
        Set("LastPDF", Path.Combine(dir, "SMBE2B.PDF"));
        using (ASP_MAIN main = Start(dir))
        {
            Assert.Equal("Nod3", Tree(main).SelectedNode.Name);
            Assert.Equal(new[] { "Entry 2", "Entry 2b" }, Entries(main).Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal("Entry 2b", Entries(main).SelectedItem);
            Assert.Equal(dir + "/SMBE2B.PDF", Program.SelPDFName);
            Assert.EndsWith("SMBFB.SLD", Ui.Get<AlvaVel.Viewer>(main, "AspTreeSlide").FileName);

            Entries(main).SelectedIndex = 0;
            Assert.EndsWith("SMBE2.SLD", Ui.Get<AlvaVel.Viewer>(main, "AspPDFSlide").FileName);
            Ui.Get<ToolStripMenuItem>(main, "AspMnuFileOpen").PerformClick();
            Assert.True(ASP_MAIN.OkCan);
            Assert.Equal(dir + "/SMBE2.PDF", Program.SelPDFName);
            Assert.False(main.Visible);
        }
        Assert.Equal("3", Setting("TreeLast"));
        Assert.Equal(dir + "/SMBE2.PDF", Setting("LastPDF"));
    }
}
