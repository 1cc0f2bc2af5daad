/*
 * Exercises the AlvaVel slide viewer and its helpers. Slides built by Ui.Slide are written to a
 * temp file, shown in a Viewer and rendered to a bitmap whose pixels are checked. Other tests call
 * the rectangle clipping, palette, tolerance and string extension methods directly, and drive the
 * viewer's protected mouse handlers through Ui.Call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlvaVel;
using Xunit;

public class AlvaVelTests
{
    /// <summary>
    /// Every call writes the same file name, so each draw overwrites the previous slide. The Viewer
    /// is disposed after rendering while the bitmap is returned.
    /// </summary>
    static Bitmap Draw(byte[] slide, int w = 640, int h = 480)
    {
        string f = Path.Combine(Ui.TempDir(), "a.sld");
        File.WriteAllBytes(f, slide);
        using (Viewer v = new Viewer { Size = new Size(w, h) })
        {
            v.FileName = f;
            Bitmap bmp = new Bitmap(w, h);
            v.DrawToBitmap(bmp, new Rectangle(0, 0, w, h));
            return bmp;
        }
    }

    /// <summary>
    /// ARGB values are compared because Color equality also compares names, so Color.Red would not
    /// equal a pixel read back by GetPixel.
    /// </summary>
    static bool Is(Bitmap b, int x, int y, Color c) { return b.GetPixel(x, y).ToArgb() == c.ToArgb(); }

    [Fact]
    public void ShowsVectorsFillsAndColours()
    {
        Bitmap b = Draw(Ui.Slide(
            new byte[] { 1, 255 }, Ui.Vector(100, 100, 300, 100),          // red line at window y 380
            new byte[] { 20, 251, 0, 50, 50 },                               // offset vector from (100,100): (120,100)-(150,150)
            new byte[] { 3, 255 }, Ui.Vector(400, 300, 400, 300),
            new byte[] { 0, 254, 40 },                                       // common vector (400,300)-(400,340), green
            new byte[] { 5, 255 },                                           // blue solid fill
            new byte[] { 0, 253, 4, 0, 0, 0x80 },
            new byte[] { 0, 253, 0x2c, 1, 0xc8, 0 }, new byte[] { 0, 253, 0xf4, 1, 0xc8, 0 },
            new byte[] { 0, 253, 0xf4, 1, 0x2c, 1 }, new byte[] { 0, 253, 0, 0, 0, 0x80 },
            new byte[] { 2, 255 }, Ui.Vector(500, 50, 900, 50)));            // yellow, leaves the control
        // Slide y counts up from the bottom of the 480-pixel window, so slide y 100 is window y
        // 380; x 200 lies inside the line from 100 to 300.
        Assert.True(Is(b, 200, 380, Color.Red));
        // The offset vector spans window y 380 to 330 and x 120 to 150, so (135, 355) is its
        // midpoint.
        Assert.True(Is(b, 135, 355, Color.Red));
        // The green vector from slide y 300 to 340 covers window y 180 to 140.
        Assert.True(Is(b, 400, 160, Color.Lime));
        Assert.True(Is(b, 450, 250, Color.Blue));                            // inside the triangle
        // Slide y 50 maps to window y 430. The line runs past x 640, yet its visible part is still
        // drawn.
        Assert.True(Is(b, 600, 430, Color.Yellow));
        // Two points that no record touches share the background colour.
        Assert.Equal(b.GetPixel(20, 20), b.GetPixel(320, 240));
    }

    [Fact]
    public void NotASlideOrTooShortShowsEmptyPanel()
    {
        byte[] text = new byte[100];
        System.Text.Encoding.ASCII.GetBytes("Not a slide file at all").CopyTo(text, 0);
        byte[] shortSlide = new byte[32];
        // The valid slide is cut to 32 bytes to show that a truncated file draws nothing, while
        // the full slide draws its diagonal through the centre.
        Array.Copy(Ui.Slide(Ui.Vector(0, 0, 639, 479)), shortSlide, 32);
        foreach (byte[] data in new[] { text, shortSlide })
        {
            Bitmap b = Draw(data);
            Assert.Equal(b.GetPixel(20, 20), b.GetPixel(320, 240));
        }
        Assert.True(Is(Draw(Ui.Slide(Ui.Vector(0, 0, 639, 479))), 320, 240, Color.White));
    }

    [Fact]
    public void MouseButtonsReachTheHost()
    {
        using (Viewer v = new Viewer())
        {
            List<string> got = new List<string>();
            v.LButtonDown += (s, e) => got.Add("LDown " + ((MouseEventArgs)e).X);
            v.RButtonUp += (s, e) => got.Add("RUp");
            v.MButtonDblClk += (s, e) => got.Add("MDbl");
            Ui.Call(v, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 7, 8, 0));
            Ui.Call(v, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Ui.Call(v, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Middle, 2, 0, 0, 0));
            // XButton1 fires none of the three subscribed events, so the list keeps three entries.
            Ui.Call(v, "OnMouseDown", new MouseEventArgs(MouseButtons.XButton1, 1, 0, 0, 0));
            Assert.Equal(new[] { "LDown 7", "RUp", "MDbl" }, got);
        }
    }

    [Fact]
    public void LinesAreClippedToTheRectangle()
    {
        Rectangle r = new Rectangle(0, 0, 640, 480);
        List<Point> pts;
        // Points come back in the order of the segment's ends. The far edges count at 640 and 480,
        // one past the last pixel.
        Assert.True(r.IntersectsWith(new Point(900, 240), new Point(-200, 240), out pts));
        Assert.Equal(new[] { new Point(640, 240), new Point(0, 240) }, pts);
        Assert.True(r.IntersectsWith(new Point(300, -100), new Point(300, 900), out pts));
        Assert.Equal(new[] { new Point(300, 0), new Point(300, 480) }, pts);
        Assert.True(r.IntersectsWith(new Point(-100, -100), new Point(900, 700), out pts));
        // The diagonal crosses two sides; only the count is checked.
        Assert.Equal(2, pts.Count);
        // A segment lying wholly outside the rectangle gives false.
        Assert.False(r.IntersectsWith(new Point(700, -10), new Point(900, 100), out pts));
        Assert.Equal(new Point(640, 240), r.GetPointOnRectLine(new Point(100, 240), new Point(900, 240)));
        // The line through (100,220) and (-100,20) has slope 1, so at x 0 it is at y 120.
        Assert.Equal(new Point(0, 120), r.GetPointOnRectLine(new Point(100, 220), new Point(-100, 20)));
        Assert.True(r.OnPointRect(new Point(640, 10)));
        Assert.False(r.OnPointRect(new Point(320, 240)));
    }

    [Fact]
    public void PaletteAndFuzzyZero()
    {
        Color c = Color.Empty;
        Assert.True(ColorFormIndex.GetColor(5, ref c));
        Assert.Equal(Color.FromArgb(0, 0, 255), c);
        // An index past the palette returns false and leaves c at the blue set before.
        Assert.False(ColorFormIndex.GetColor(256, ref c));
        Assert.Equal(Color.FromArgb(0, 0, 255), c);
        // With 2 digits, 0.0099 counts as zero and 0.01 does not.
        Assert.True(CFuncSub.EQZERO(0.0099, 2));
        Assert.False(CFuncSub.EQZERO(0.01, 2));
        // A value just under zero still gives true.
        Assert.True(CFuncSub.GRTZERO(-0.0000001));
        // Parallel lines have no crossing and give Point.Empty.
        Assert.Equal(Point.Empty, CFuncSub.GetCrossPointOnBoth(new Point(0, 0), new Point(10, 0), new Point(0, 5), new Point(10, 5)));
    }

    [Fact]
    public void StringHelpersTolerateShortText()
    {
        // Mid takes a zero-based start; a start or length past the end is cut short instead of
        // throwing.
        Assert.Equal("BC", "ABCD".Mid(1, 2));
        Assert.Equal("CD", "ABCD".Mid(2));
        Assert.Equal("", "ABCD".Mid(9, 2));
        Assert.Equal("ABCD", "ABCD".Left(10));
        Assert.Equal("C:\\A", "C:\\A\\".RemoveLast());
        // ConvertToInt32 trims spaces and gives 0 for text that is not a number.
        Assert.Equal(12, ExtendFunc.ConvertToInt32(" 12 "));
        Assert.Equal(0, ExtendFunc.ConvertToInt32("x"));
        Assert.True(ExtendFunc.CompareNoCase("$var", "$VAR"));
        // PathCombine turns backslashes into slashes and adds no second separator when the first
        // part already ends with one.
        Assert.Equal("C:/HOME/BLOCK/SYMBOL", VBLib.FunctionClass.PathCombine("C:\\HOME", "BLOCK\\SYMBOL"));
        Assert.Equal("/tmp/x", VBLib.FunctionClass.PathCombine("/tmp/", "x"));
    }
}
