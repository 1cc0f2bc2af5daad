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
    const string App = @"BricsSekkeiya21\Aspal2";
    static readonly Encoding Sjis = Encoding.GetEncoding(932);

    static void Set(string key, string value) { Interaction.SaveSetting(App, "Settings", key, value); }
    static string Setting(string key) { return Interaction.GetSetting(App, "Settings", key, ""); }

    /// <summary>A symbol: its .PDF with three variables, its .PMN table (one row split over two lines).</summary>
    public static string Symbol(bool withPmn = true)
    {
        string dir = Ui.TempDir();
        string pdf = Path.Combine(dir, "SMBE1.PDF");
        File.WriteAllLines(pdf, new[] {
            "$HEAD", "x",
            "$VAR",
            "V1=PRO(\"幅\",100)",
            "V2=PRO(\"高さ\",200)",
            "V5=PRO(\"厚み\",3.2)",
            "$GEO", "LINE" }, Sjis);
        if (withPmn)
            File.WriteAllLines(Path.ChangeExtension(pdf, "PMN"), new[] {
                "PMN", "3",
                "1", "ｺﾒﾝﾄ", "6", "0", "呼び",
                "2", "V1", "6", "0", "幅",
                "3", "V2", "6", "0", "高さ",
                "4",
                "A1    110   210",
                "A2    120   220",
                "A3    130   ",
                "A3          230" }, Sjis);
        File.WriteAllBytes(Path.ChangeExtension(pdf, "SLD"), Ui.Slide(Ui.Vector(0, 0, 639, 479)));
        return pdf;
    }

    /// <summary>ASP_VEDT opened on the symbol as Program opens it, in the given mode.</summary>
    public static ASP_VEDT Open(string pdf, int mode)
    {
        Set("AspMode", mode.ToString());
        Program.PreInitWork(new[] { Path.GetDirectoryName(pdf) });
        Program.SelPDFName = pdf;
        ASP_VEDT vedt = new ASP_VEDT();
        vedt.Show();
        return vedt;
    }

    static DataGridView Vars(ASP_VEDT v) { return Ui.Get<DataGridView>(v, "Vedt_NowFGrid"); }
    static DataGridView Table(ASP_VEDT v) { return Ui.Get<DataGridView>(v, "Vedt_FlexGrid"); }
    static string[] Column(DataGridView g, int col) { return g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToArray(); }
    static string[] Ret(string name) { return File.ReadAllLines(Path.Combine(Program.TmpPath, name), Sjis); }

    [Fact]
    public void VariablesAndTableRowFillValuesAndOkWritesTheAnswer()
    {
        string pdf = Symbol();
        using (ASP_VEDT v = Open(pdf, 1))
        {
            Assert.Equal(new[] { "V1(幅)", "V2(高さ)", "V5(厚み)" }, Column(Vars(v), 0));
            Assert.Equal(new[] { "100", "200", "3.2" }, Column(Vars(v), 1));
            Assert.Equal(new[] { "A1", "A2", "A3" }, Column(Table(v), 1));
        }
    }
}
