/*
 * Exercises the SmbSav.SmbSav save dialog for symbols and parts through reflection. Home builds a
 * temp install folder and writes the ASKSMBSEL settings. Start runs Program.PreInitWork and
 * constructs the form from the static fields it fills, and each test then drives the file list,
 * folder tree, name box and buttons. Results are read back from the same settings (SAVRET,
 * RETPATH, SymBolDir) and from the static SelDir. Dwg builds a small drawing file so the thumbnail
 * reader can also be checked on its own.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Xunit;

public class SmbSavTests
{
    /// <summary>
    /// Settings persist between tests, so Home rewrites every key the dialog reads before each
    /// start.
    /// </summary>
    const string App = @"BricsSekkeiya21\ASKSMBSEL";

    static string Setting(string key) { return Interaction.GetSetting(App, "Settings", key, ""); }

    /// <summary>An install folder with BLOCK\SYMBOL and BLOCK\PARTS, and settings pointing at it.</summary>
    static string Home(string partsFlg)
    {
        string home = Ui.TempDir();
        // An empty SmbSav.exe marks the folder as the install home; without one anywhere above
        // BlockHome, the running program's folder is used instead.
        File.WriteAllText(Path.Combine(home, "SmbSav.exe"), "");
        Directory.CreateDirectory(Path.Combine(home, "BLOCK", "SYMBOL"));
        Directory.CreateDirectory(Path.Combine(home, "BLOCK", "PARTS"));
        Interaction.SaveSetting(App, "Settings", "BlockHome", home);
        Interaction.SaveSetting(App, "Settings", "PartsFlg", partsFlg);
        // Emptied so the folder choice starts from BlockHome and not from an earlier test's
        // folder.
        Interaction.SaveSetting(App, "Settings", "SymBolDir", "");
        Interaction.SaveSetting(App, "Settings", "PartsDir", "");
        Interaction.SaveSetting(App, "Settings", "SaveImg", "");
        return home;
    }

    /// <summary>The dialog as Program.Main makes it, shown.</summary>
    static SmbSav.SmbSav Start()
    {
        Type program = typeof(SmbSav.SmbSav).Assembly.GetType("SmbSav.Program");
        // PreInitWork must report success; it fills SmbScale, SelDir and SavImgFil, which the
        // constructor then takes.
        Assert.True((bool)Ui.Call(program, "PreInitWork"));
        SmbSav.SmbSav form = new SmbSav.SmbSav(Ui.Get<short>(program, "SmbScale"), Ui.Get<string>(program, "SelDir"), Ui.Get<string>(program, "SavImgFil"));
        form.Show();
        return form;
    }

    [Fact]
    public void StartsInSymbolOrPartsModeWithItsFolder()
    {
        string home = Home("0");
        using (SmbSav.SmbSav form = Start())
        {
            Assert.Equal("記号登録", form.Text);
            // The host separator here is '/', so the expected path joins BLOCK and SYMBOL with it
            // and ends in the backslash the dialog appends.
            Assert.EndsWith("BLOCK/SYMBOL\\", SmbSav.SmbSav.SelDir);
            // The slide scales with the dialog, clear of the list below it.
            Assert.True(Ui.Get<AlvaVel.Viewer>(form, "SavSlide").Bottom < Ui.Get<ListBox>(form, "SmbSavFileLst").Top);
        }
        // PartsFlg 1 switches both the title and the folder to the parts side.
        Home("1");
        using (SmbSav.SmbSav form = Start())
        {
            Assert.Equal("部品登録", form.Text);
            Assert.EndsWith("BLOCK/PARTS\\", SmbSav.SmbSav.SelDir);
        }
    }

    [Fact]
    public void ListsTheFolderAndPreviewsADrawing()
    {
        string home = Home("0");
        string dir = Path.Combine(home, "BLOCK", "SYMBOL");
        File.WriteAllBytes(Path.Combine(dir, "A1.sld"), Ui.Slide(Ui.Vector(0, 0, 639, 479)));
        File.WriteAllBytes(Path.Combine(dir, "A1.dwg"), new byte[0]);
        using (SmbSav.SmbSav form = Start())
        {
            ListBox list = Ui.Get<ListBox>(form, "SmbSavFileLst");
            // Only drawings are listed; A1.sld serves as the preview for A1.dwg.
            Assert.Equal(new[] { "A1.dwg" }, list.Items.Cast<object>().Select(o => o.ToString()));
            list.SelectedIndex = 0;
            // Selecting a drawing puts its name without the extension in the name box and shows
            // the slide viewer.
            Assert.Equal("A1", Ui.Get<TextBox>(form, "SmbSavName").Text);
            Assert.True(Ui.Get<AlvaVel.Viewer>(form, "SmbSavLstSld").Visible);

            // No slide: the .wwf picture, else the drawing's own thumbnail.
            PictureBox pic = Ui.Get<PictureBox>(form, "SmbSavLstPic");
            new Bitmap(8, 8).Save(Path.Combine(dir, "A2.wwf"));
            File.WriteAllBytes(Path.Combine(dir, "A2.dwg"), new byte[0]);
            MemoryStream png = new MemoryStream();
            new Bitmap(6, 4).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            File.Copy(Dwg(6, png.ToArray()), Path.Combine(dir, "A3.dwg"));
            // SetFileList re-reads SelDir, so the files made after start appear.
            Ui.Call(form, "SetFileList", SmbSav.SmbSav.SelDir);
            list.SelectedItem = "A2.dwg";
            // A2 has only a .wwf picture, shown at its own 8 by 8 size.
            Assert.Equal(new Size(8, 8), pic.Image.Size);
            list.SelectedItem = "A3.dwg";
            // A3's 6 by 4 thumbnail is resized to the picture box's size.
            Assert.Equal(pic.Size, pic.Image.Size);
            Assert.Equal("A3", Ui.Get<TextBox>(form, "SmbSavName").Text);
        }
    }

    [Fact]
    public void SavesANewNameAndAsksBeforeOverwriting()
    {
        string home = Home("0");
        string dir = Path.Combine(home, "BLOCK", "SYMBOL");
        File.WriteAllBytes(Path.Combine(dir, "old.dwg"), new byte[0]);
        File.WriteAllBytes(Path.Combine(dir, "old.sld"), Ui.Slide());
        using (SmbSav.SmbSav form = Start())
        {
            TextBox name = Ui.Get<TextBox>(form, "SmbSavName");
            Button save = Ui.Get<Button>(form, "SmbSavBtn");
            Interaction.SaveSetting(App, "Settings", "SAVRET", "");
            // An empty name is refused with a message, and SAVRET stays empty.
            Assert.Equal("ファイル名を入力してください。", Ui.Answer(DialogResult.OK, save.PerformClick));
            Assert.Equal("", Setting("SAVRET"));

            Ui.Get<ListBox>(form, "SmbSavFileLst").SelectedItem = "old.dwg";
            // The existing name is reported with an upper-case .DWG; No leaves SAVRET empty, and
            // Yes saves.
            Assert.StartsWith("old.DWG はすでに存在します", Ui.Answer(DialogResult.No, save.PerformClick));
            Assert.Equal("", Setting("SAVRET"));
            Assert.NotNull(Ui.Answer(DialogResult.Yes, save.PerformClick));
            Assert.Equal("1", Setting("SAVRET"));
            // RETPATH is SelDir plus the name and .DWG, and SAVRET 1 marks a save.
            Assert.Equal(SmbSav.SmbSav.SelDir + "old.DWG", Setting("RETPATH"));
        }
        using (SmbSav.SmbSav form = Start())
        {
            Ui.Get<TextBox>(form, "SmbSavName").Text = "NEW";
            // Enter in the name box saves like the button; NEW.DWG does not exist, so no question
            // is asked, and the folder is remembered in SymBolDir.
            Ui.Call(form, "SmbSavName_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.EndsWith("BLOCK/SYMBOL\\NEW.DWG", Setting("RETPATH"));
            Assert.Equal(SmbSav.SmbSav.SelDir, Setting("SymBolDir"));
        }
    }

    [Fact]
    public void CancelClearsTheAnswer()
    {
        Home("1");
        Interaction.SaveSetting(App, "Settings", "RETPATH", "x");
        using (SmbSav.SmbSav form = Start())
        {
            // Cancel empties RETPATH, set to x beforehand, and stores SAVRET 0.
            Ui.Get<Button>(form, "SmbSavCanBtn").PerformClick();
            Assert.Equal("", Setting("RETPATH"));
            Assert.Equal("0", Setting("SAVRET"));
        }
    }

    [Fact]
    public void FolderDefaultsFollowTheSettings()
    {
        string home = Home("0");
        string parts = Ui.TempDir();
        Interaction.SaveSetting(App, "Settings", "PartsFlg", "1");
        Interaction.SaveSetting(App, "Settings", "PartsDir", parts);
        // An existing PartsDir is used as it is.
        using (Start()) Assert.Equal(parts + "\\", SmbSav.SmbSav.SelDir);
        Interaction.SaveSetting(App, "Settings", "PartsDir", Path.Combine(parts, "gone"));
        // A missing PartsDir falls back to BLOCK/PARTS under BlockHome.
        using (Start()) Assert.EndsWith("BLOCK/PARTS\\", SmbSav.SmbSav.SelDir);
        Directory.Delete(Path.Combine(home, "BLOCK", "PARTS"));
        // Without that folder, BlockHome itself is used.
        using (Start()) Assert.Equal(home + "\\", SmbSav.SmbSav.SelDir);
        // No SmbSav.exe in BlockHome or above: the running program's folder.
        Interaction.SaveSetting(App, "Settings", "BlockHome", Ui.TempDir());
        using (Start()) Assert.Equal(Application.StartupPath + "\\", SmbSav.SmbSav.SelDir);
    }

    /// <summary>A .dwg whose preview list holds a header section, the image, then a WMF section.</summary>
    static string Dwg(byte type, byte[] image)
    {
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        // Version text first; padding then brings the position to 0x20, where the preview list
        // begins.
        w.Write(System.Text.Encoding.ASCII.GetBytes("AC1015\0\0\0\0\0\0\0"));
        // 13 bytes of text, this 4-byte int and 15 zero bytes end at 0x20.
        w.Write(0x20 - 20);
        w.Write(new byte[0x20 - 0x11]);
        // The data starts after the count byte and three 9-byte entries: 0x20 + 1 + 27 = 60.
        int data = 0x20 + 1 + 3 * 9;
        w.Write((byte)3);
        // Each entry is a type byte, a start and a size: the header entry has size 0, the image
        // entry of the given type spans the image, and the last entry starts just after it.
        w.Write((byte)1); w.Write(data); w.Write(0);
        w.Write(type); w.Write(data); w.Write(image.Length);
        w.Write((byte)3); w.Write(data + image.Length); w.Write(0);
        w.Write(image);
        string f = Path.Combine(Ui.TempDir(), "P.dwg");
        File.WriteAllBytes(f, m.ToArray());
        return f;
    }

    [Fact]
    public void ReadsTheDwgThumbnail()
    {
        Type program = typeof(SmbSav.SmbSav).Assembly.GetType("SmbSav.Program");
        Bitmap picture = new Bitmap(6, 4);
        picture.SetPixel(1, 1, Color.Red);
        MemoryStream bmp = new MemoryStream();
        picture.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
        // Dropping the 14-byte bitmap file header leaves a bare DIB, the form given to type 2.
        byte[] dib = bmp.ToArray().Skip(14).ToArray();
        MemoryStream png = new MemoryStream();
        picture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
        // Type 2 carries a DIB and type 6 a PNG, and both must decode to the same 6 by 4 picture
        // with its red pixel.
        foreach (string f in new[] { Dwg(2, dib), Dwg(6, png.ToArray()) })
        {
            Image img = (Image)Ui.Call(program, "GetBitmapFromDwgFile", f);
            Assert.Equal(new Size(6, 4), img.Size);
            Assert.Equal(Color.Red.ToArgb(), new Bitmap(img).GetPixel(1, 1).ToArgb());
        }
        byte[] one = File.ReadAllBytes(Dwg(2, dib));
        // A count of 1 leaves only the header entry, so there is no image and the result is null.
        one[0x20] = 1;
        string single = Path.Combine(Ui.TempDir(), "S.dwg");
        File.WriteAllBytes(single, one);
        Assert.Null(Ui.Call(program, "GetBitmapFromDwgFile", single));
        File.WriteAllText(Path.ChangeExtension(single, "txt"), "");
        // A non-.dwg file and a missing file both throw; Ui.Call unwraps the reflection exception
        // so their own types show.
        Assert.Throws<ArgumentException>(() => Ui.Call(program, "GetBitmapFromDwgFile", Path.ChangeExtension(single, "txt")));
        Assert.Throws<FileNotFoundException>(() => Ui.Call(program, "GetBitmapFromDwgFile", single + ".gone.dwg"));
    }

    /// <summary>
    /// The tree opens on the path from the drive ("/" here) to the start folder; a double-click
    /// loads a folder's sub-folders, a click lists its drawings, .dwg in any case.
    /// </summary>
    [Fact]
    public void TreeOpensOnTheFolderAndListsItsSubFolders()
    {
        Home("0");
        string start = Path.Combine(Ui.TempDir(), "start");
        Directory.CreateDirectory(Path.Combine(start, "sub"));
        File.WriteAllBytes(Path.Combine(start, "sub", "a.dwg"), new byte[0]);
        File.WriteAllBytes(Path.Combine(start, "sub", "B.DWG"), new byte[0]);
        Interaction.SaveSetting(App, "Settings", "SymBolDir", start);
        using (SmbSav.SmbSav form = Start())
        {
            TreeView tree = Ui.Get<TreeView>(form, "SmbSavTreeView");
            TreeNode node = tree.SelectedNode;
            // The tree joins its levels with a backslash, so a start such as /tmp/tX/start is
            // expected as "/\tmp\tX\start" under the "/" drive node.
            Assert.Equal("/\\" + start.Trim('/').Replace('/', '\\'), node.FullPath);
            TreeNodeMouseClickEventArgs click = new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0);
            Ui.Call(form, "SmbSavTreeView_NodeMouseClick", tree, click);
            // The double-click fills the node's children; Single checks there is exactly one, sub.
            Ui.Call(form, "SmbSavTreeView_NodeMouseDoubleClick", tree, click);
            TreeNode sub = node.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("sub", sub.Text);
            Ui.Call(form, "SmbSavTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(sub, MouseButtons.Left, 1, 0, 0));
            // Both a.dwg and B.DWG appear, the extension matched in either case.
            Assert.Equal(new[] { "a.dwg", "B.DWG" }, Ui.Get<ListBox>(form, "SmbSavFileLst").Items.Cast<object>().Select(o => o.ToString()));
        }
        // A start folder under a hidden one has no node; a click still changes the folder.
        Directory.CreateDirectory(Path.Combine(start, ".hid"));
        Interaction.SaveSetting(App, "Settings", "SymBolDir", Path.Combine(start, ".hid"));
        using (SmbSav.SmbSav form = Start())
        {
            TreeView tree = Ui.Get<TreeView>(form, "SmbSavTreeView");
            // Nodes are keyed by full path with a trailing backslash, and Find searches the whole
            // tree for that key.
            TreeNode sub = tree.Nodes.Find(Path.Combine(start, "sub") + "\\", true).Single();
            Ui.Call(form, "SmbSavTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(sub, MouseButtons.Left, 1, 0, 0));
            Assert.Equal(2, Ui.Get<ListBox>(form, "SmbSavFileLst").Items.Count);
        }
    }
}
