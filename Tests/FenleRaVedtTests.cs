/*
 * Drives the ASP_VEDT form end to end. Each test writes a symbol's .PDF, .PMN and slide into a
 * fresh temp folder, sets the registry settings under App and opens the form as Program would. It
 * then acts through the grids, menus and buttons, reaching them by reflection. The results are
 * checked in the aspal.ret and aspal.ret2 answer files under Program.TmpPath and in the saved
 * settings, often by opening the form a second time on the same files. Settings and Program's
 * static state carry over between opens, so Open sets the mode, runs PreInitWork and sets
 * SelPDFName before it constructs the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FenleRa;
using Microsoft.VisualBasic;
using Xunit;

public class FenleRaVedtTests
{
    /// <summary>
    /// Registry application name whose Settings section Set and Setting read and write; values
    /// written here outlive each test and each open of the form.
    /// </summary>
    const string App = @"BricsSekkeiya21\Aspal2";
    /// <summary>
    /// Code page 932 (Shift-JIS) is used both to write the test files and to read the answers back,
    /// since headings and labels are Japanese.
    /// </summary>
    static readonly Encoding Sjis = Encoding.GetEncoding(932);

    static void Set(string key, string value) { Interaction.SaveSetting(App, "Settings", key, value); }
    /// <summary>
    /// Reads back with an empty default, so a key never written compares equal to "".
    /// </summary>
    static string Setting(string key) { return Interaction.GetSetting(App, "Settings", key, ""); }

    /// <summary>A symbol: its .PDF with three variables, its .PMN table (one row split over two lines, one short).</summary>
    public static string Symbol(bool withPmn = true)
    {
        // A new folder per call keeps one test's files away from another's; Open passes this
        // folder to PreInitWork.
        string dir = Ui.TempDir();
        string pdf = Path.Combine(dir, "SMBE1.PDF");
        File.WriteAllLines(pdf, new[] {
            "$HEAD", "x",
            "$VAR",
            "V1=PRO(\"幅\",100)",
            "V2=PRO(\"高さ\",200)",
            "V5=PRO(\"厚み\",3.2)",
            "$GEO", "LINE" }, Sjis);
        // Without a .PMN the form has to build a new table from the variables. The rows here are
        // in columns six characters wide: the two A3 lines are alternatives within one table row
        // (the 130/140 value list later), and A4 has no V2 value.
        if (withPmn)
            Pmn(pdf, "3", "5", "A1    110   210", "A2    120   220", "A3    130   230", "A3    140   240", "A4    150");
        // The slide beside the .PDF holds one vector across the whole 640 by 480 area.
        File.WriteAllBytes(Path.ChangeExtension(pdf, "SLD"), Ui.Slide(Ui.Vector(0, 0, 639, 479)));
        return pdf;
    }

    /// <summary>The symbol's .PMN: its declared count, the definitions of 呼び, V1 and V2, then the rest.</summary>
    static void Pmn(string pdf, string count, params string[] rest)
    {
        // Each definition takes five lines: its number, its variable (ｺﾒﾝﾄ for the 呼び column), two
        // fixed fields and its heading; count says how many definitions are declared.
        File.WriteAllLines(Path.ChangeExtension(pdf, "PMN"), new[] {
            "PMN", count,
            "1", "ｺﾒﾝﾄ", "6", "0", "呼び",
            "2", "V1", "6", "0", "幅",
            "3", "V2", "6", "0", "高さ" }.Concat(rest), Sjis);
    }

    /// <summary>ASP_VEDT opened on the symbol as Program opens it, in the given mode.</summary>
    public static ASP_VEDT Open(string pdf, int mode)
    {
        // AspMode selects the form's behaviour: these tests use 1 and 2 to choose values, 3 to
        // edit the table and 4 for the return from the two-point measurement.
        Set("AspMode", mode.ToString());
        Program.PreInitWork(new[] { Path.GetDirectoryName(pdf) });
        Program.SelPDFName = pdf;
        ASP_VEDT vedt = new ASP_VEDT();
        // Shown, not just constructed, so the form's Load event has run and filled the grids
        // before the test reads them.
        vedt.Show();
        return vedt;
    }

    /// <summary>
    /// Vedt_NowFGrid lists the variables, label in column 0 and value in column 1; Vedt_FlexGrid is
    /// the table, column 0 holding row numbers and one column per definition.
    /// </summary>
    static DataGridView Vars(ASP_VEDT v) { return Ui.Get<DataGridView>(v, "Vedt_NowFGrid"); }
    static DataGridView Table(ASP_VEDT v) { return Ui.Get<DataGridView>(v, "Vedt_FlexGrid"); }
    /// <summary>
    /// Values go through Convert.ToString, so a null cell reads as "".
    /// </summary>
    static string[] Column(DataGridView g, int col) { return g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToArray(); }
    /// <summary>
    /// Answer files are read in Shift-JIS, the same code page the test files are written in.
    /// </summary>
    static string[] Ret(string name) { return File.ReadAllLines(Path.Combine(Program.TmpPath, name), Sjis); }

    [Fact]
    public void VariablesAndTableRowFillValuesAndOkWritesTheAnswer()
    {
        string pdf = Symbol();
        using (ASP_VEDT v = Open(pdf, 1))
        {
            // Each variable appears as number and heading, V1(幅), in $VAR order, with its PRO
            // default as value.
            Assert.Equal(new[] { "V1(幅)", "V2(高さ)", "V5(厚み)" }, Column(Vars(v), 0));
            Assert.Equal(new[] { "100", "200", "3.2" }, Column(Vars(v), 1));
            // Column 1 holds 呼び: the doubled A3 line still gives one row, so five value lines make
            // four rows.
            Assert.Equal(new[] { "A1", "A2", "A3", "A4" }, Column(Table(v), 1));
            // Column 3 is V2 (高さ); the short A4 line leaves its cell empty.
            Assert.Equal(new[] { "210", "220", "230", "" }, Column(Table(v), 3));
        }
        // A line shorter than the first column, a definition declared but missing: the whole table.
        Pmn(pdf, "4", "", "3", "A1    110   210", "A2", "A3    130   230");
        using (ASP_VEDT v = Open(pdf, 1))
            Assert.Equal(new[] { "A1", "A2", "A3" }, Column(Table(v), 1));
    }

    /// <summary>A left click on a grid cell, as the grid's Click handler gets it.</summary>
    static void ClickCell(DataGridView g, int col, int row, MouseButtons button = MouseButtons.Left)
    {
        // Aims at the centre of the cell, so a handler that hit-tests the click position lands on
        // the same cell; row -1 gives the column header and column 0 the row header.
        System.Drawing.Rectangle r = g.GetCellDisplayRectangle(col, row, false);
        // OnClick is protected, so it is reached by reflection; the MouseEventArgs carries the
        // button, which lets a right click reach the header menu.
        Ui.Call(g, "OnClick", new MouseEventArgs(button, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
    }

    /// <summary>A right click on a row (col 0) or column (row -1) header, then an item of its menu.</summary>
    static void HeaderMenu(ASP_VEDT v, int col, int row, string item)
    {
        ClickCell(Table(v), col, row, MouseButtons.Right);
        // The right click leaves Vedt_FlexMenu open (WithoutPmnANewTableIsMadeFromTheVariables
        // checks this), so it is closed before the item's handler runs.
        Ui.Get<ContextMenuStrip>(v, "Vedt_FlexMenu").Close();
        // The handler is item + "_Click", called with a null sender, so only what the right click
        // set up tells it which row or column is meant.
        Ui.Call(v, item + "_Click", null, EventArgs.Empty);
    }

    static string[][] Cells(DataGridView g)
    {
        // Skips column 0, the row numbers, so comparisons cover the table's contents and not its
        // numbering.
        return g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
    }

    [Fact]
    public void RowClickFillsValuesAndOkWritesTheAnswerAndSettings()
    {
        string pdf = Symbol();
        using (ASP_VEDT v = Open(pdf, 2))
        {
            // Row 1 is A2: its 120 and 220 fill V1 and V2, while V5, which has no table column,
            // keeps its 3.2.
            ClickCell(Table(v), 1, 1);
            Assert.Equal(new[] { "120", "220", "3.2" }, Column(Vars(v), 1));
            // A value typed into the grid, as a user types it; a click on the heading row
            // chooses no row.
            DataGridView g = Vars(v);
            g.CurrentCell = g[1, 2];
            // BeginEdit(true) opens the editor; typing into EditingControl and then moving
            // CurrentCell commits 4.5 the way a user leaving the cell would.
            Assert.True(g.BeginEdit(true));
            g.EditingControl.Text = "4.5";
            g.CurrentCell = g[1, 0];
            ClickCell(Table(v), 1, -1);
            Ui.Get<Button>(v, "Vedt_OKBtn").PerformClick();
            Assert.False(v.Visible);
        }
        // The answer is the variable count, then each label followed by its value, with V5 holding
        // the typed 4.5.
        Assert.Equal(new[] { "3", "V1(幅)", "120", "V2(高さ)", "220", "V5(厚み)", "4.5" }, Ret("aspal.ret"));
        // aspal.ret2 names the chosen symbol file, then PARASMB.
        Assert.Equal(new[] { pdf, "PARASMB" }, Ret("aspal.ret2"));
        Assert.True(Program.SelectVar);
        // TBLLast is the chosen row's number as column 0 shows it (index 1 gives 2), and SmbTbl2
        // keeps V2's 220.
        Assert.Equal("2", Setting("TBLLast"));
        Assert.Equal("220", Setting("SmbTbl2"));

        // The next start on the same entry shows the remembered values and row.
        Set("SmbTbl1", "111");
        using (ASP_VEDT v = Open(pdf, 2))
        {
            Assert.Equal(new[] { "111", "220", "4.5" }, Column(Vars(v), 1));
            // A2's row is selected again from TBLLast.
            Assert.True(Table(v)[1, 1].Selected);
        }
    }

    [Fact]
    public void ValueListOpensByClickAndEnterAndChoosing()
    {
        string pdf = Symbol();
        using (ASP_VEDT v = Open(pdf, 2))
        {
            // Row 2 is A3, whose two lines give V1 two candidate values.
            ClickCell(Table(v), 1, 2);
            ComboBox list = Ui.Get<ComboBox>(v, "CurCmb");
            ClickCell(Vars(v), 1, 0);
            Assert.True(list.Visible);
            Assert.Equal(new[] { "130", "140" }, list.Items.Cast<object>().Select(Convert.ToString));
            // The DropDown handler is run by hand; choosing index 1 then hides the list and writes
            // the value.
            Ui.Call(v, "CurCmb_DropDown", list, EventArgs.Empty);
            list.SelectedIndex = 1;
            Assert.False(list.Visible);
            // Choosing 140 also brings 240, the V2 value of the same A3 line, so a choice takes a
            // whole line and not a single cell.
            Assert.Equal("140", Vars(v)[1, 0].Value);
            Assert.Equal("240", Vars(v)[1, 1].Value);

            Vars(v).ClearSelection();
            Vars(v).Rows[1].Selected = true;
            // Enter on a selected variable row opens the same list as a click on its value.
            Ui.Call(v, "Vedt_NowFGrid_KeyDown", Vars(v), new KeyEventArgs(Keys.Return));
            Assert.True(list.Visible);
        }
        // Text values are listed as well.
        Pmn(pdf, "3", "2", "A1    SS    210", "A1    SUS   220");
        using (ASP_VEDT v = Open(pdf, 2))
        {
            ClickCell(Vars(v), 1, 0);
            // The list starts with the variable's current value 100, then both text values from
            // the table.
            Assert.Equal(new[] { "100", "SS", "SUS" }, Ui.Get<ComboBox>(v, "CurCmb").Items.Cast<object>().Select(Convert.ToString));
        }
    }

    [Fact]
    public void EmptyValueIsRefusedAndCancelWritesNoSelect()
    {
        string pdf = Symbol();
        // Removing any earlier answer first lets the later File.Exists show that a refused OK
        // writes nothing.
        File.Delete(Path.Combine(Program.TmpPath, "aspal.ret"));
        using (ASP_VEDT v = Open(pdf, 2))
        {
            // An empty V1 makes OK refuse with a message asking for a value, which Ui.Answer
            // closes with OK.
            Vars(v)[1, 0].Value = "";
            Assert.Equal("値を入力してください。", Ui.Answer(DialogResult.OK, Ui.Get<Button>(v, "Vedt_OKBtn").PerformClick));
            Assert.False(File.Exists(Path.Combine(Program.TmpPath, "aspal.ret")));
            Ui.Get<Button>(v, "VEdt_CanBtn").PerformClick();
        }
        // Cancel leaves NO SELECT as the only line of aspal.ret2 and clears ASP_MAIN.OkCan and
        // Program.SelectVar.
        Assert.Equal(new[] { "NO SELECT" }, Ret("aspal.ret2"));
        Assert.False(ASP_MAIN.OkCan);
        Assert.False(Program.SelectVar);
    }

    [Fact]
    public void TwoPointButtonAndTheDistanceItBringsBack()
    {
        string pdf = Symbol();
        using (ASP_VEDT v = Open(pdf, 2))
        {
            ClickCell(Table(v), 1, 2);
            Vars(v).ClearSelection();
            // With V5 (grid row 2) selected, the first toolbar button starts the two-point
            // measurement for it.
            Vars(v)[1, 2].Selected = true;
            Ui.Get<ToolStrip>(v, "Vedt_Toolbar").Items[0].PerformClick();
        }
        // The button stores mode 4 and DistNo 3 (row 2 plus one) for the next start, and writes an
        // answer of seven lines: the count and three label/value pairs.
        Assert.Equal("4", Setting("AspMode"));
        Assert.Equal("3", Setting("DistNo"));
        Assert.Equal(7, Ret("aspal.ret").Length);
        // AspDist carries the measured distance into the mode-4 start.
        Set("AspDist", "12.5");
        using (ASP_VEDT v = Open(pdf, 4))
        {
            // The length has no table column: the other values stay.
            Assert.Equal(new[] { "130", "230", "12.5" }, Column(Vars(v), 1));
            // Opening in mode 4 sets Program.ExecMode to 2, and AspMode is back to 2 once the form
            // is gone.
            Assert.Equal(2, Program.ExecMode);
        }
        Assert.Equal("2", Setting("AspMode"));
    }

    [Fact]
    public void TableEditingWritesThePmnThatReopensTheSame()
    {
        string pdf = Symbol();
        string[][] edited;
        string[] headers;
        using (ASP_VEDT v = Open(pdf, 3))
        {
            Assert.Equal("Aspal テーブル編集", v.Text);
            DataGridView t = Table(v);
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(v, "Vedt_FlexMenu");
            // Every item sits directly in Vedt_FlexMenu, not in a submenu.
            Assert.All(menu.Items.Cast<ToolStripItem>(), i => Assert.Same(menu, i.GetCurrentParent()));
            // Rename on column 2 (V1's 幅) shows CurEdit; Enter takes its text as the new heading.
            HeaderMenu(v, 2, -1, "VedtHdrPopRen");
            TextBox edit = Ui.Get<TextBox>(v, "CurEdit");
            Assert.True(edit.Visible);
            edit.Text = "W";
            Ui.Call(v, "CurEdit_KeyDown", edit, new KeyEventArgs(Keys.Enter));
            Assert.Equal("W", t.Columns[2].HeaderText);

            // Row operations come from the row-header menu: Bef on row 1 puts A2 first, Cpy copies
            // row 0, and each delete asks a question that Ui.Answer answers Yes.
            HeaderMenu(v, 0, 1, "VedtHdrPopBef");
            Assert.Equal("A2", t[1, 0].Value);
            HeaderMenu(v, 0, 0, "VedtHdrPopCpy");
            Ui.Answer(DialogResult.Yes, () => HeaderMenu(v, 0, 4, "VedtHdrPopDel"));
            Assert.Equal(new[] { "A2", "A2", "A1", "A3", "A4" }, Column(t, 1));
            // Deleting the last row selects the new last one.
            Ui.Answer(DialogResult.Yes, () => HeaderMenu(v, 0, 4, "VedtHdrPopDel"));
            Assert.True(t.Rows[3].Selected);

            // Ins at column 3 offers only variables that have no column yet, as heading and
            // variable, here V5; Enter on the combo inserts it at that position.
            HeaderMenu(v, 3, -1, "VedtHdrPopIns");
            ComboBox vars = Ui.Get<ComboBox>(v, "Vedt_Combo");
            Assert.Equal(new[] { "厚み (V5)" }, vars.Items.Cast<object>().Select(Convert.ToString));
            Ui.Call(v, "Vedt_Combo_KeyDown", vars, new KeyEventArgs(Keys.Return));
            Assert.Equal("厚み", t.Columns[3].HeaderText);
            // Deleting column 2 removes W, and V1 returns to the Add list under its new heading.
            Ui.Answer(DialogResult.Yes, () => HeaderMenu(v, 2, -1, "VedtHdrPopDel"));
            Assert.Equal(new[] { "", "呼び", "厚み", "高さ" }, t.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Gives the new 厚み column a value in the first row, so the saved .PMN carries it.
            t[2, 0].Value = "1.6";
            // Add appends at the end, whichever column was clicked.
            HeaderMenu(v, 3, -1, "VedtHdrPopAdd");
            Assert.Equal(new[] { "W (V1)" }, vars.Items.Cast<object>().Select(Convert.ToString));
            Ui.Call(v, "Vedt_Combo_KeyDown", vars, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "", "呼び", "厚み", "高さ", "W" }, t.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Contents and headings are captured before OK writes the .PMN, then compared with
            // what a fresh open reads back.
            edited = Cells(t);
            headers = t.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
            Ui.Get<Button>(v, "Vedt_OKBtn").PerformClick();
        }
        using (ASP_VEDT v = Open(pdf, 3))
        {
            Assert.Equal(edited, Cells(Table(v)));
            Assert.Equal(headers, Table(v).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        }
    }

    [Fact]
    public void WithoutPmnANewTableIsMadeFromTheVariables()
    {
        string pdf = Symbol(false);
        using (ASP_VEDT v = Open(pdf, 3))
        {
            DataGridView t = Table(v);
            // With no .PMN the table gets 呼び, then one column per variable heading in $VAR order,
            // and a single row numbered 1.
            Assert.Equal(new[] { "呼び", "幅", "高さ", "厚み" }, t.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText));
            Assert.Equal(new[] { "1" }, Column(t, 0));
            ClickCell(t, 2, -1, MouseButtons.Right);
            Assert.True(Ui.Get<ContextMenuStrip>(v, "Vedt_FlexMenu").Visible);
            Ui.Get<ContextMenuStrip>(v, "Vedt_FlexMenu").Close();
            t[1, 0].Value = "S1";
            // Column 3 is 高さ (V2); the cells left unset come back empty.
            t[3, 0].Value = "25";
            Ui.Get<Button>(v, "Vedt_OKBtn").PerformClick();
        }
        using (ASP_VEDT v = Open(pdf, 3))
            Assert.Equal(new[] { new[] { "S1", "", "25", "" } }, Cells(Table(v)));
    }

    [Fact]
    public void VarDataAnalysisReadsItsForms()
    {
        using (ASP_VEDT v = new ASP_VEDT())
        {
            Func<string, string> read = line =>
            {
                // VarDataAnalysis is private and returns its three results through by-reference
                // slots, which Invoke copies back into args[1] to args[3]: number, heading and
                // value.
                object[] args = { line, "", "", "" };
                bool ok = (bool)typeof(ASP_VEDT).GetMethod("VarDataAnalysis", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(v, args);
                return ok ? args[1] + "|" + args[2] + "|" + args[3] : "no";
            };
            Assert.Equal("1|幅|100", read("V1=PRO(\"幅\",100)"));
            // A lower-case v and spaces around = are accepted, and a comma inside the quotes stays
            // part of the heading.
            Assert.Equal("12|a,b|7", read("v12 = PRO(\"a,b\",7)"));
            // An unclosed quote ends the heading at the comma.
            Assert.Equal("3|abc|7", read("V3=PRO(\"abc,7)"));
            // Missing parts come back as empty strings instead of failing.
            Assert.Equal("4||5", read("V4=PRO(,5)"));
            Assert.Equal("5||", read("V5=PRO(\"\")"));
            // A name not of the V form, or no = between it and PRO, returns false.
            Assert.Equal("no", read("X1=PRO(\"a\",1)"));
            Assert.Equal("no", read("V1 PRO(\"a\",1)=2"));
        }
    }
}
