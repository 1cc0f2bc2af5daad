/*
 * Drives the FenleRa forms end to end the way Program starts them. Settings are kept through
 * Interaction.SaveSetting under the App key, so each test sets the keys it needs before calling
 * Start. DataFolder writes an old nested symbol list and its slides. Converted runs the tool menu
 * once to build the database from that list, and later Starts reopen the folder in normal mode.
 * Handlers are called by name through Ui.Call, and modal windows are answered by Ui.Pick,
 * Ui.Answer or timers that act while the blocking call runs.
 */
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

    /// <summary>
    /// SaveSetting and GetSetting use the per-user Visual Basic settings area of the registry; a
    /// missing key reads back as an empty string.
    /// </summary>
    static void Set(string key, string value) { Interaction.SaveSetting(App, "Settings", key, value); }
    static string Setting(string key) { return Interaction.GetSetting(App, "Settings", key, ""); }

    /// <summary>A data folder with an old symbol list, its slides and .PDF files.</summary>
    public static string DataFolder()
    {
        string dir = Ui.TempDir();
        // Each line opens with ( and holds name, slide and PDF separated by commas. A line holding
        // only ) closes the latest folder, so Entry 2 and Entry 2b sit in フォルダB inside Folder A.
        // Code page 932 keeps the Japanese name readable.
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
        // Slides are written with an SMB prefix, matching the SMBFB.SLD and SMBE2.SLD names the
        // viewers load later. R.SLD gets no file.
        foreach (string f in new[] { "FA", "FB", "FC", "E1", "E2", "E2B", "E3" })
            File.WriteAllBytes(Path.Combine(dir, "SMB" + f + ".SLD"), Ui.Slide(Ui.Vector(0, 0, 639, 479)));
        return dir;
    }

    /// <summary>FenleRa started on the folder as Program.Main starts it, ASP_MAIN shown.</summary>
    public static ASP_MAIN Start(string dir, params string[] more)
    {
        // The data folder comes first on the command line, followed by extra arguments such as
        // ASPAL.
        Program.PreInitWork(new[] { dir }.Concat(more).ToArray());
        ASP_MAIN main = new ASP_MAIN();
        main.Show();
        return main;
    }

    /// <summary>Aspal.mdb made from OLD.LST by the ツール menu (ExecMode 3).</summary>
    public static string Converted()
    {
        string dir = DataFolder();
        // AspMode 3 makes the tool menu build the database. It is set back to 1 so later Starts
        // open normally.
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
            // The root shows this fixed title rather than the list's ROOT name, and Folder C ends
            // up with no subfolders.
            Assert.Equal("パラメトリックシンボル", root.Text);
            Assert.Equal(new[] { "Folder A", "Folder C" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode a = root.Nodes[0];
            a.Expand();
            Assert.Equal("フォルダB", a.Nodes[0].Text);
            Assert.Empty(root.Nodes[1].Nodes);
        }
    }

    /// <summary>ASP_VEDT as Program opens it after ASP_MAIN: the first variable's value.</summary>
    static object FirstValue()
    {
        // Opening ASP_VEDT fills its grid; the first row's value tells which entry's values were
        // loaded.
        using (ASP_VEDT v = new ASP_VEDT())
        {
            v.Show();
            return Ui.Get<DataGridView>(v, "Vedt_NowFGrid")[1, 0].Value;
        }
    }

    [Fact]
    public void ReopensTheLastFolderAndEntryAndOpensIt()
    {
        string dir = Converted();
        foreach (string f in new[] { "SMBE2.PDF", "SMBE2B.PDF" })
            File.Copy(FenleRaVedtTests.Symbol(), Path.Combine(dir, f));
        // AspMode 2 with TreeLast 3 and LastPDF makes Start reselect the node Nod3, which is
        // フォルダB, and its entry Entry 2b. SmbTbl1 holds that entry's saved first value.
        Set("AspMode", "2");
        Set("TreeLast", "3");
        Set("LastPDF", Path.Combine(dir, "SMBE2B.PDF"));
        Set("SmbTbl1", "111");                                  // saved by OK on SMBE2B
        using (ASP_MAIN main = Start(dir))
        {
            Assert.Equal("Nod3", Tree(main).SelectedNode.Name);
            Assert.Equal(new[] { "Entry 2", "Entry 2b" }, Entries(main).Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal("Entry 2b", Entries(main).SelectedItem);
            // SelPDFName is joined with a forward slash, unlike the Path.Combine used for the
            // setting.
            Assert.Equal(dir + "/SMBE2B.PDF", Program.SelPDFName);
            // The tree viewer shows the folder's slide, while the PDF viewer shows the selected
            // entry's slide.
            Assert.EndsWith("SMBFB.SLD", Ui.Get<AlvaVel.Viewer>(main, "AspTreeSlide").FileName);

            Entries(main).SelectedIndex = 0;
            Assert.EndsWith("SMBE2.SLD", Ui.Get<AlvaVel.Viewer>(main, "AspPDFSlide").FileName);
            // Open leaves the chosen entry in SelPDFName, sets OkCan and hides the form rather
            // than closing it.
            Ui.Get<ToolStripMenuItem>(main, "AspMnuFileOpen").PerformClick();
            Assert.True(ASP_MAIN.OkCan);
            Assert.Equal(dir + "/SMBE2.PDF", Program.SelPDFName);
            Assert.False(main.Visible);
        }
        Assert.Equal("3", Setting("TreeLast"));
        // Another entry opened gets its own values; SMBE2B, reopened, gets the saved ones.
        Assert.Equal(Path.Combine(dir, "SMBE2B.PDF"), Setting("LastPDF"));
        // Entry 2 was opened last, so FirstValue shows its own value 100. The next Start, with
        // nothing changed, opens the entry named by LastPDF, SMBE2B, and shows the saved 111.
        Assert.Equal("100", FirstValue());
        using (ASP_MAIN main = Start(dir))
            Ui.Get<ToolStripMenuItem>(main, "AspMnuFileOpen").PerformClick();
        Assert.Equal("111", FirstValue());
    }

    static TreeNode Node(ASP_MAIN main, string text)
    {
        // Searches every loaded node depth first. First throws if no node has the text, so a
        // missing folder fails the test here.
        return Tree(main).Nodes.Cast<TreeNode>().SelectMany(Flatten).First(n => n.Text == text);
    }

    static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNode n)
    {
        return new[] { n }.Concat(n.Nodes.Cast<TreeNode>().SelectMany(Flatten));
    }

    /// <summary>Selects a folder node as a click on it does.</summary>
    static void Select(ASP_MAIN main, TreeNode n)
    {
        Ui.Call(main, "AspTreeView_NodeClick", null, new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 1, 0, 0));
    }

    static void Menu(ASP_MAIN main, string item) { Ui.Call(main, item + "_Click", null, EventArgs.Empty); }

    /// <summary>Types a label into the node's edit box and ends the edit, as Enter does.</summary>
    static void Type(ASP_MAIN main, TreeNode node, string label)
    {
        // The visible TextBox is the tree's label editor, and EndEdit(false) commits the typed
        // text instead of cancelling it.
        Tree(main).Controls.OfType<TextBox>().First(b => b.Visible).Text = label;
        node.EndEdit(false);
    }

    [Fact]
    public void CancelTellsTheCallerNothingWasChosen()
    {
        string dir = Converted();
        using (ASP_MAIN main = Start(dir))
        {
            ASP_MAIN.OkCan = true;
            ToolStrip bar = Ui.Get<ToolStrip>(main, "AspToolbar");
            // Toolbar item 2 is passed as the clicked item, which acts as Cancel.
            Ui.Call(main, "AspToolbar_ButtonClick", bar, new ToolStripItemClickedEventArgs(bar.Items[2]));
            Assert.False(ASP_MAIN.OkCan);
            Assert.False(main.Visible);
        }
        // Cancel writes NO SELECT to aspal.ret2 in the temp folder.
        Assert.Equal(new[] { "NO SELECT" }, File.ReadAllLines(Path.Combine(Program.TmpPath, "aspal.ret2")));
    }

    [Fact]
    public void FolderEditsAreStoredInTheDatabase()
    {
        string dir = Converted();
        using (ASP_MAIN main = Start(dir))
        {
            Node(main, "Folder A").Expand();
            Select(main, Node(main, "パラメトリックシンボル"));
            Menu(main, "AspMnuPopAdd");
            // A new folder goes last under the selected node and opens for editing, so Type can
            // name it.
            TreeNode added = Tree(main).SelectedNode.Nodes.Cast<TreeNode>().Last();
            Type(main, added, "New F");
            Menu(main, "AspMnuPopAdd");                         // Enter on the offered name keeps it
            Tree(main).SelectedNode.LastNode.EndEdit(false);
            Menu(main, "AspMnuPopAdd");                         // Escape removes it
            TextBox box = Tree(main).Controls.OfType<TextBox>().First(b => b.Visible);
            // 0x100 is the Windows key-down message. Feeding Escape through PreProcessMessage and
            // WndProc ends the edit as a real key press would.
            Message esc = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            box.PreProcessMessage(ref esc);
            Ui.Call(box, "WndProc", esc);
            // The root now holds Folder A, Folder C, New F and the kept default name; the escaped
            // folder is gone.
            Assert.Equal(4, Tree(main).SelectedNode.Nodes.Count);
            Select(main, Node(main, "Folder C"));
            Menu(main, "AspMnuPopEdt");
            Type(main, Node(main, "Folder C"), "Folder Z");

            // Folder C, now renamed Folder Z and still selected, is cut and then pasted under
            // Folder A.
            Menu(main, "AspMnuPopCut");
            Select(main, Node(main, "Folder A"));
            Menu(main, "AspMnuPopPaste");
            Node(main, "Folder A").Expand();
            // Folder A is selected here, so pasting it into its own child フォルダB is refused and
            // nothing moves. The copy that follows takes フォルダB instead.
            Menu(main, "AspMnuPopCut");
            Select(main, Node(main, "フォルダB"));
            Menu(main, "AspMnuPopPaste");                       // not into itself or below
            Menu(main, "AspMnuPopCopy");
            Select(main, Node(main, "New F"));
            // Copying a folder also copies its entries, which is checked below through the copy's
            // list.
            Menu(main, "AspMnuPopPaste");
        }
        // A fresh Start reads everything back from the database, so these checks prove the edits
        // were stored, not just shown.
        using (ASP_MAIN main = Start(dir))
        {
            TreeNode root = Tree(main).Nodes[0];
            Assert.Equal(new[] { "Folder A", "New F", "新しいフォルダ" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Node(main, "Folder A").Expand();
            Node(main, "New F").Expand();
            Assert.Equal(new[] { "フォルダB", "Folder Z" }, Node(main, "Folder A").Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode copy = Node(main, "New F").Nodes[0];
            Assert.Equal("フォルダB", copy.Text);
            Select(main, copy);
            Assert.Equal(new[] { "Entry 2", "Entry 2b" }, Entries(main).Items.Cast<object>().Select(o => o.ToString()));

            Select(main, Node(main, "Folder A"));
            // Ui.Answer clicks Yes on the confirmation and returns its text. The folder goes with
            // its subfolders and the root becomes selected.
            Assert.Equal("Folder A を削除してよろしいですか", Ui.Answer(DialogResult.Yes, () => Menu(main, "AspMnuPopDel")));
            Assert.Equal(new[] { "New F", "新しいフォルダ" }, Tree(main).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Same(Tree(main).Nodes[0], Tree(main).SelectedNode);
        }
    }

    [Fact]
    public void EntryEditsAddDeleteAndOpenTheTable()
    {
        string dir = Converted();
        File.Copy(FenleRaVedtTests.Symbol(), Path.Combine(dir, "NEW.PDF"));
        using (ASP_MAIN main = Start(dir))
        {
            Select(main, Node(main, "Folder C"));
            // The entry is named after the picked file without its extension and is added last.
            Ui.Pick("NEW.PDF", () => Menu(main, "AspMnuEditAdd"));
            Assert.Equal(new[] { "Entry 3", "NEW" }, Entries(main).Items.Cast<object>().Select(o => o.ToString()));
            Entries(main).SelectedItem = "NEW";
            Assert.Equal(Path.Combine(dir, "NEW.PDF"), Program.SelPDFName);

            bool tableEdit = false;
            // The edit menu shows ASP_VEDT modally, so the menu call below blocks. Meanwhile the
            // timer records whether the window has the table-edit title with ExecMode 3, then
            // closes it so the call can return.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                ASP_VEDT v = Application.OpenForms.OfType<ASP_VEDT>().FirstOrDefault();
                if (v == null) return;
                tableEdit = v.Text == "Aspal テーブル編集" && Program.ExecMode == 3;
                v.Close();
            };
            timer.Start();
            Menu(main, "AspMnuEditEdt");
            timer.Dispose();
            Assert.True(tableEdit);
            // ExecMode is back to 1 once the table editor closes.
            Assert.Equal(1, Program.ExecMode);

            Entries(main).SelectedItem = "Entry 3";
            Ui.Answer(DialogResult.Yes, () => Menu(main, "AspMnuEditDel"));
            Assert.Equal(new[] { "NEW" }, Entries(main).Items.Cast<object>().Select(o => o.ToString()));
        }
    }

    [Fact]
    public void LayoutIsSavedOnCloseAndRestored()
    {
        string dir = Converted();
        int top;
        using (ASP_MAIN main = Start(dir))
        {
            ToolStrip bar = Ui.Get<ToolStrip>(main, "AspToolbar");
            Ui.Get<ToolStripMenuItem>(main, "AspMnuDispTB").PerformClick();
            Assert.False(bar.Visible);
            Ui.Get<ToolStripMenuItem>(main, "AspMnuDispTB").PerformClick();
            Assert.True(bar.Visible);

            PictureBox split = Ui.Get<PictureBox>(main, "SplitImg");
            top = split.Top;
            Ui.Call(main, "SplitImg_MouseDown", split, new MouseEventArgs(MouseButtons.Left, 1, 5, 2, 0));
            Ui.Call(main, "SplitImg_MouseMove", split, new MouseEventArgs(MouseButtons.Left, 1, 5, 22, 0));
            Ui.Call(main, "SplitImg_MouseUp", split, new MouseEventArgs(MouseButtons.Left, 1, 5, 22, 0));
            Assert.Equal(top + 22, split.Top);
            top = split.Top;

            // SizeControls keeps the splitter 200 twips below the tree frame's top.
            split.Top = 0;
            Ui.Call(main, "SizeControls");
            Assert.True(split.Top >= Ui.Get<GroupBox>(main, "AspTreeFrame").Top);
            split.Top = top;
            // The dragged position is restored before Close, so it is the value saved and then
            // read back by the next Start.
            Ui.Call(main, "SizeControls");
            main.Close();
        }
        using (ASP_MAIN main = Start(dir))
            Assert.Equal(top, Ui.Get<PictureBox>(main, "SplitImg").Top);
    }

    [Fact]
    public void TableEditModeShowsTheSecondDatabase()
    {
        string dir = Converted();
        Set("UsrDB", "");
        // A Start with ASPAL and an empty UsrDB creates the user database, which AspMode 3 then
        // shows as a second root.
        using (Start(dir, "ASPAL")) { }
        Set("AspMode", "3");
        using (ASP_MAIN main = Start(dir))
        {
            Assert.Equal(new[] { "パラメトリックシンボル", "ASPALデータ" }, Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Nd21", Tree(main).Nodes[1].Name);
        }
        Set("AspMode", "1");
    }

    /// <summary>Program.Main: ASP_MAIN, Open to ASP_VEDT, its tree button back to ASP_MAIN, Cancel ends.</summary>
    [Fact]
    public void MainOpensTheVariableWindowAndComesBack()
    {
        string dir = Converted();
        File.Copy(FenleRaVedtTests.Symbol(), Path.Combine(dir, "SMBE3.PDF"));
        Set("TreeLast", "4");
        Set("LastPDF", Path.Combine(dir, "SMBE3.PDF"));
        System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
        // Program.Main runs its own message loop and blocks, so the timer plays the user and acts
        // on each newly visible form.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible);
            // A form is skipped while it is still the last one acted on. Name plus hash lets the
            // same ASP_MAIN count again after ASP_VEDT has come between.
            if (f == null || seen.Count > 0 && seen.Last() == f.Name + f.GetHashCode()) return;
            seen.Add(f.Name + f.GetHashCode());
            if (f is ASP_VEDT)
                Ui.Call(f, "Vedt_TreeBtn_Click", null, EventArgs.Empty);
            else if (seen.Count == 1)
                Ui.Get<ToolStripMenuItem>(f, "AspMnuFileOpen").PerformClick();
            else
                Ui.Get<ToolStripMenuItem>(f, "AspMnuFileCan").PerformClick();
        };
        timer.Start();
        Ui.Call(typeof(Program), "Main", new object[] { new[] { dir } });
        timer.Dispose();
        // Both form names are 8 characters, so Substring drops the hash. The sequence is: ASP_MAIN
        // opened, ASP_VEDT went back to the tree, ASP_MAIN cancelled.
        Assert.Equal(new[] { "ASP_MAIN", "ASP_VEDT", "ASP_MAIN" }, seen.Select(n => n.Substring(0, 8)));
        Assert.Equal(new[] { "NO SELECT" }, File.ReadAllLines(Path.Combine(Program.TmpPath, "aspal.ret2")));
    }
}
