/*
 * Displays a vector slide file inside a Windows Forms control. LoadFile reads the whole file into
 * a byte list, checks its 13-byte ASCII signature, and decodes the 31-byte header (screen extents,
 * fill depth and a byte-order test word) into properties. OnPaint then walks the records that
 * follow. It dispatches each record on its second byte to a decoder, and every decoder advances
 * the shared read position. The decoders share the pen and the last point, so offset and common
 * vectors are relative to the point left by an earlier record. Lines and polygons go through
 * PointConvertToWin, which uses the scale and view rectangle computed at the start of each paint.
 * Mouse presses, releases and double-clicks are re-raised as per-button events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Globalization;

namespace AlvaVel
{
    /// <summary>
    /// Slide View
    /// </summary>
    /// <remarks>
    /// 適用範囲        http://www.autodesk.co.jp/adsk/servlet/ps/item?siteID=1169585&id=14266617 より
    /// AutoCAD 2000    MS-DOS 32 ビット (EGA)
    ///                 MS-DOS 32 ビット (VGA)
    ///                 MS-DOS 32 ビット (VESA)
    ///                 MS-Windows 16 ビット (EGA)
    ///                 MS-Windows 16 ビット (VGA)
    ///                 MS-Windows 32 ビット (OpenGL)
    /// </remarks>
    public partial class Viewer : UserControl
    {
        #region メンバー変数
        /// <summary>
        /// Path of the last load attempt, assigned before any validation, so it holds the name even
        /// when loading fails.
        /// </summary>
        private string SldFile { get; set; } = "";
        /// <summary>
        /// Entire file contents, indexed directly by byte offset. It is null after Free, and
        /// OnPaint draws only the border while it is null.
        /// </summary>
        private System.Collections.Generic.List<Byte> m_hMem;
        /// <summary>
        /// Target rectangle in control pixels, recomputed on every paint. Slide coordinates are
        /// mapped into it and lines are clipped against it.
        /// </summary>
        private Rectangle m_DrawViewArea = Rectangle.Empty;
        #endregion

        #region メンバー
        // ファイルサイズ
        private Int64 FileSize { get; set; }

        // サービスリリースが呼ばれたときだけ０以外
        private Int32 TypeIndicator { get; set; }

        // スライドファイルフォーマットのバージョン番号
        private Int32 LevelIndicator { get; set; }

        // 画面上の最大の横座標値
        private Int32 HighXDot { get; set; }

        // 画面上の最大の縦座標値
        private Int32 HighYDot { get; set; }

        // 画面の縦横比に結果的に影響を与える値。
        // 値が 4096 の場合はスライドの縦横比は１。
        // それ以外の値はスライドの縦横比にセットした値を4096 で割った値
        private Int32 AspectRatio { get; set; }

        // 画面のビット数に結果的に影響を与える値。
        // 値が4の場合は２色スライド、値が16の場合は16色スライド
        // 値が256の場合は256色スライド
        private Int32 HardwareFill { get; set; }

        // 16進文字列の並び順
        // L_H : 1234
        // H_L : 3412
        private Boolean IsTwoByteLowStt { get; set; }

        // 表示の拡大・縮小
        private Double DrawRecX { get; set; }
        /// <summary>
        /// After a paint this always equals DrawRecX, so both axes use one scale and the slide
        /// keeps its proportions.
        /// </summary>
        private Double DrawRecY { get; set; }
        #endregion

        #region イベント
        /// <summary> サムネイル表示左クリックの通知イベント </summary>
        public event EventHandler LButtonDown;
        /// <summary> サムネイル表示中クリックの通知イベント </summary>
        public event EventHandler MButtonDown;
        /// <summary> サムネイル表示右クリックの通知イベント </summary>
        public event EventHandler RButtonDown;
        /// <summary> サムネイル表示左クリック離された通知イベント </summary>
        public event EventHandler LButtonUp;
        /// <summary> サムネイル表示中クリック離された通知イベント</summary>
        public event EventHandler MButtonUp;
        /// <summary> サムネイル表示右クリック離された通知イベント</summary>
        public event EventHandler RButtonUp;
        /// <summary> サムネイル表示ダブルクリックの通知イベント</summary>
        public event EventHandler LButtonDblClk;
        /// <summary> サムネイル表示ダブルクリックの通知イベント</summary>
        public event EventHandler MButtonDblClk;
        /// <summary> サムネイル表示ダブルクリックの通知イベント</summary>
        public event EventHandler RButtonDblClk;
        #endregion

        #region スライド表示
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Viewer()
        {
            // 初期化
            InitializeComponent();

            // メモリの解放
            Free();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~Viewer()
        {
            // メモリの解放
            Free();
        }

        /// <summary>
        /// Setting the property loads and repaints at once. The bool and message from LoadFile are
        /// dropped, so code that needs the failure reason must call LoadFile itself.
        /// </summary>
        [Browsable(true)]
        [Description("Slideファイル名(フルパス)")]
        [Category("データ")]
        public string FileName
        {
            get { return SldFile; }
            set
            {
                string mess = "";

                // 読み込み
                LoadFile(value, ref mess);

                // 再描画
                Refresh();
            }
        }

        /// <summary>
        /// コンストロールフォームチェンジ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The scale and view rectangle depend on the client size, so a resize must trigger a
            // full repaint.
            base.OnResize(e);

            // 再描画
            Refresh();
        }

        /// <summary>
        /// スライドファイル読み込み
        /// </summary>
        /// <param name="strSldFile"></param>
        /// <returns></returns>
        public bool LoadFile(string strSldFile, ref string strErrMessage)
        {
            // This must come before the FileInfo call below, which reads the path back through the
            // FileName property.
            SldFile = strSldFile;

            // Drops the previous buffer first, so an early return for an empty or missing path
            // leaves nothing to draw.
            Free();

            if (strSldFile.Length == 0 || !File.Exists(strSldFile)) { return false; }

            // ファイルサイズ
            FileInfo infFile = new FileInfo(FileName);
            FileSize = infFile.Length;
            // A valid file needs the 31 header bytes plus at least one record, so files of 32
            // bytes or fewer are rejected.
            if (FileSize == -1 || FileSize <= 32)
            {
                strErrMessage = "ファイルサイズが小さい";
                return false;
            }

            #region スライドファイル読み込み
            try
            {
                // The whole file is held in memory because the decoders index records by absolute
                // offset.
                m_hMem = File.ReadAllBytes(FileName).ToList();
            }
            catch
            {
                strErrMessage = string.Format("[ {0} ]\nファイルのオープンに失敗しました。", strSldFile);
                return false;
            }
            #endregion

            #region 任意の文字列テスト
            try
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                // Bytes 0 to 12 must equal the signature. The comparison ignores case.
                string strHEXKey = ascii.GetString(m_hMem.GetRange(0, 13).ToArray() );
                if (string.Compare(strHEXKey, "AutoCAD Slide", true) != 0)
                {
                    // 任意の文字列は"AutoCAD Slide"ではない
                    strErrMessage = string.Format("[ {0} ]\nスライドファイルではありません。", strSldFile);
                    return false;
                }
            }
            catch
            {
                strErrMessage = string.Format("[ {0} ]\nファイル内容の取得に失敗しました。", strSldFile);
                return false;
            }
            #endregion
            #region スライドの内部フォーマット
            // Header fields are read by absolute offset. Multi-byte values are stored low byte
            // first, so each format string prints the higher offset first; for example, bytes 19
            // and 20 holding 0x80 and 0x02 give "0280", which is 640.
            TypeIndicator = Convert.ToInt32(String.Format("{0:X02}", m_hMem[17]));
            LevelIndicator = Convert.ToInt32(m_hMem[18]);

            // These extents are the divisors for the scale in OnPaint.
            HighXDot = int.Parse(String.Format("{0:X02}{1:X02}", m_hMem[20], m_hMem[19]), NumberStyles.HexNumber);
            HighYDot = int.Parse(String.Format("{0:X02}{1:X02}", m_hMem[22], m_hMem[21]), NumberStyles.HexNumber);
            AspectRatio = int.Parse(String.Format("{0:X02}{1:X02}{2:X02}{3:X02}", m_hMem[26], m_hMem[25], m_hMem[24], m_hMem[23]), NumberStyles.HexNumber);
            HardwareFill = int.Parse(String.Format("{0:X02}{1:X02}", m_hMem[28], m_hMem[27]), NumberStyles.HexNumber);
            // The test word at offsets 29 and 30 reads "1234" only when byte 29 is 0x34 and byte
            // 30 is 0x12, meaning the file stores two-byte values low byte first. That setting
            // then drives every two-byte decode in SolidFill and VectorLine.
            if (string.Compare(String.Format("{0:X02}{1:X02}", m_hMem[30], m_hMem[29]), "1234") == 0)
            {
                IsTwoByteLowStt = true;
            }
            else
            {
                IsTwoByteLowStt = false;
            }
            #endregion

            // Resets the scale and view rectangle so no mapping from the previous file survives
            // until the next paint recomputes them.
            DrawRecX = DrawRecY = 0;
            m_DrawViewArea = Rectangle.Empty;

            return true;
        }

        /// <summary>
        /// クリエアー
        /// </summary>
        public void Free()
        {
            // Both clears and nulls the list, so the null test in OnPaint treats the control as
            // empty.
            if (m_hMem != null)
            {
                m_hMem.Clear();
                m_hMem = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            BackColor = Color.Black;

            Graphics grap = e.Graphics;

            Rectangle rConclient = ClientRectangle;
            ControlPaint.DrawBorder3D(grap, rConclient, Border3DStyle.SunkenInner );

            Int32 iWidth = rConclient.Width;
            Int32 iHight = rConclient.Height;

            // Stops once the border is drawn when there is no data, or when the client area is too
            // small to hold anything inside the border.
            if (m_hMem == null || iWidth <= 2 || iHight <= 2) { return; }

            float im = 1.0f;
            Double xp = (Double)iWidth / HighXDot;
            Double yp = (Double)iHight / HighYDot;
            // Picks the smaller of the two axis ratios so the whole slide fits. For example, a
            // 400x200 client with 100x100 extents gives ratios 4 and 2, so the scale is 2.
            if (xp > yp)
            {
                DrawRecY = (Double)iHight / HighYDot;
                DrawRecX = DrawRecY;
            }
            else
            {
                DrawRecX = (Double)iWidth / HighXDot;
                DrawRecY = DrawRecX;
            }
            m_DrawViewArea = rConclient;

            // Centres the slide horizontally. In the example, (400 - 2*100)/2 = 100, so the left
            // edge moves to x=100.
            Int32 Offset = (Int32)((iWidth - DrawRecX * HighXDot) / 2);
            m_DrawViewArea.X = m_DrawViewArea.Left + Offset;
            Int32 Offset2 = (Int32)((iHight - DrawRecY * HighYDot) / 2);
            // The vertical centring margin is taken off the height, which raises the bottom edge
            // that PointConvertToWin uses as the slide's y origin.
            m_DrawViewArea.Height -= Offset2;

            // Records start at offset 31, right after the header's last field at offsets 29 and
            // 30.
            Int32 iStep = 31;

            // スライドの描画色 
            Pen CurPen = new Pen(Color.White, im);

            CurPen.Width = 1.0f;

            // 閉じた形状作成
            Point ptMoveTo = new Point(0, 0);

            try
            {
                // The loop ends when the shared offset passes the file length; each decoder
                // advances it by the size of its own record.
                while (iStep < FileSize && CurPen != null)
                {
                    // The record type lives in the second byte of each record, so the switch reads
                    // iStep + 1 instead of iStep.
                    switch (m_hMem[iStep + 1])
                    {
                        case 251:   // オフセットベクトル
                            OffsetVector(ref iStep, ref grap, ref CurPen, ref ptMoveTo);
                            break;
                        case 252:   // 終了
                            // ファイル終
                            iStep = Convert.ToInt32(FileSize + 9999); // Exit While;
                            break;
                        case 253:   // ソリッドフィル
                            SolidFill(ref iStep, ref grap, ref CurPen);
                            break;
                        case 254:   // コモンベクトル
                            CommoneVector(ref iStep, ref grap, ref CurPen, ref ptMoveTo);
                            break;
                        case 255:   // 色設定
                            NewColor(ref iStep, ref CurPen);
                            break;
                        default:     // ベクトル描画
                            VectorLine(ref iStep, ref grap, ref CurPen, ref ptMoveTo);
                            break;
                    }
                }
            }
            catch
            {
                // Any exception while decoding, such as reading past the end of the buffer, ends
                // this paint quietly; lines already drawn stay on screen.
                return;
            }
            finally
            {
                // Runs on every exit path, so the pen created for this paint is always disposed.
                if (CurPen != null)
                {
                    CurPen.Dispose();
                    CurPen = null;
                }
            }
        }

        /// <summary>
        /// XY値の刷新　0-127以下
        /// </summary>
        /// <param name="p1Byte"></param>
        /// <returns></returns>
        private int HEXToDECMax7F(Byte p1Byte)
        {
            Int32 iRes = 0;

            // Reads the byte as an 8-bit two's complement value. For example, 0xFE (254) becomes
            // 254 - 256 = -2, and 0x05 stays 5.
            if (p1Byte <= 127)
            {
                iRes = Convert.ToInt32(p1Byte);
            }
            else
            {
                iRes = Convert.ToInt32(p1Byte) - 256;
            }

            return iRes;
        }

        /// <summary>
        /// XY値の刷新
        /// </summary>
        /// <param name="bIsLowStt"></param>
        /// <param name="DataOrde1"></param>
        /// <param name="DataOrde2"></param>
        /// <returns></returns>
        private int HEXToDECMax7FFF(Boolean bIsLowStt, Byte DataOrde1, Byte DataOrde2)
        {
            Byte pLowByte = 0;
            Byte pHGihtByte = 0;
            // Orders the two bytes by the header's byte-order flag. When the flag is true,
            // DataOrde1 is the low byte.
            if (bIsLowStt)
            {
                pLowByte = DataOrde1;
                pHGihtByte = DataOrde2;
            }
            else
            {
                pLowByte = DataOrde2;
                pHGihtByte = DataOrde1;
            }

            return HEXToDECMax7FFF(pLowByte, pHGihtByte);
        }

        private int HEXToDECMax7FFF(Byte pLowByte, Byte pHighByte)
        {
            Int32 iRes = 0;     // 整数値

            // Reads a 16-bit two's complement value. For example, high 0xFF and low 0xFE give
            // 65534 - 65536 = -2; high 0x01 and low 0x2C give 300.
            if (pHighByte <= 127)
            {
                iRes = (Convert.ToInt32(pHighByte) << 8) + Convert.ToInt32(pLowByte);
            }
            else
            {
                iRes = (Convert.ToInt32(pHighByte) << 8) + Convert.ToInt32(pLowByte) - (65536);
            }

            return iRes;
        }

        /// <summary>
        /// Unlike the signed variant, this returns 0 to 65535, so callers can test for values above
        /// 32767.
        /// </summary>
        private int HEXToDEC(Boolean bIsLowStt, Byte DataOrde1, Byte DataOrde2)
        {
            Int32 iRes = 0;     // 整数値

            if (bIsLowStt)
            {
                iRes = (Convert.ToInt32(DataOrde2) << 8) + Convert.ToInt32(DataOrde1);
            }
            else
            {
                iRes = (Convert.ToInt32(DataOrde1) << 8) + Convert.ToInt32(DataOrde2);
            }

            return iRes;
        }

        /// <summary>
        /// オフセットベクトル(5バイト）
        /// </summary>
        /// <param name="iStep"></param>
        /// <remarks>
        /// 始点X座標のオフセットを8ビットの２の補数で表記した値
        /// 0xFB
        /// 始点Y座標のオフセットを8ビットの２の補数で表記した値
        /// 終点X座標のオフセットを8ビットの２の補数で表記した値
        /// 終点Y座標のオフセットを8ビットの２の補数で表記した値
        /// </remarks>
        private void OffsetVector(ref Int32 iStep, ref Graphics grap, ref Pen curPen, ref Point ptLast)
        {
            // The offset advances by 5 even when too few bytes remain to draw, so the main loop
            // still reaches its end.
            if (iStep + 5 < FileSize)
            {
                Int32 X1 = 0;
                Int32 X2 = 0;
                Int32 Y1 = 0;
                Int32 Y2 = 0;

                // Byte 1 of the record is the 251 type byte, so the deltas sit at offsets 0, 2, 3
                // and 4. Both endpoints are relative to the last point; for example, last
                // (100,100) with deltas 5, -2, 10, 0 draws from (105,98) to (110,100).
                X1 = ptLast.X + HEXToDECMax7F(m_hMem[iStep + 0]);
                Y1 = ptLast.Y + HEXToDECMax7F(m_hMem[iStep + 2]);
                X2 = ptLast.X + HEXToDECMax7F(m_hMem[iStep + 3]);
                Y2 = ptLast.Y + HEXToDECMax7F(m_hMem[iStep + 4]);

                Point pt1 = new Point(X1, Y1);
                Point pt2 = new Point(X2, Y2);

                // The start point, not the end point, becomes the base for the next relative
                // record.
                ptLast = pt1;

                DrawLine(ref grap, ref curPen, pt1, pt2);
            }
            iStep += 5;
        }


        /// <summary>
        /// ソリッドフィル
        /// 頂点データからいいつくされる図形を型塗る
        /// </summary>
        /// <param name="iStep"></param>
        /// <param name="grap"></param>
        /// <param name="curPen"></param>
        /// <returns></returns>
        /// <remarks>
        /// ソリッドフィルベクトル(可変バイト）
        /// 253, 2Byte 0, 2Byte 1=rgb（nb＜0x7fff）,
        ///         rgb（0≦rgb）は図形内部の上塗りに採用する色を表し、それ以外のコードは、表示媒体の背景色、描画色が採用される。
        /// POLYLINE(x1, y1,・・・xn, yn)
        ///     x1, y1・・・・・yn はそれぞれ図形の頂点の座標を表し、
        ///     x1からxnまで半時計まわり方向に座標を並べて表す。
        ///     画面左下隅を原点とする座標系で表す。
        /// </remarks>
        private void SolidFill(ref int iStep, ref Graphics grap, ref Pen curPen)
        {
            if (iStep + 6 < FileSize)
            {
                // The two words after the 253 type byte come first. Only when the first is above 1
                // and the second is above 32767 are the vertex records that follow read; otherwise
                // just these 6 bytes are consumed.
                Int32 iColorLen = HEXToDEC(IsTwoByteLowStt, m_hMem[iStep + 2], m_hMem[iStep + 3]);
                Int32 iPointLen = HEXToDEC(IsTwoByteLowStt, m_hMem[iStep + 4], m_hMem[iStep + 5]);

                iStep += 6;

                if (iColorLen > 1 && iPointLen > 32767)
                {

                    List<Point> ptList = new List<Point>();

                    // Reads up to iColorLen vertex records, each 6 bytes long with 253 as its
                    // second byte. A record of another type stops the loop without consuming it,
                    // so the main loop dispatches it next.
                    for (Int32 i = 0; i < iColorLen; i++)
                    {
                        if (iStep >= FileSize - 2 || m_hMem[iStep + 1] != 253)
                        {
                            break;
                        }

                        Int32 X1 = 0;
                        Int32 Y1 = 0;

                        X1 = HEXToDEC(IsTwoByteLowStt, m_hMem[iStep + 2], m_hMem[iStep + 3]);
                        Y1 = HEXToDEC(IsTwoByteLowStt, m_hMem[iStep + 4], m_hMem[iStep + 5]);

                        iStep += 6;

                        // A y word above 32767 ends the vertex list. That record's 6 bytes are
                        // already consumed.
                        if (Y1 > 32767)
                        {
                            break;
                        }

                        Point pt1 = new Point(X1, Y1);
                        ptList.Add(pt1);
                    }

                    // Filled with the current pen colour, using whatever vertices were collected.
                    DrawPolygon(ref grap, ref curPen, ref ptList);

                    ptList.Clear();
                }

            }
            else
            {
                iStep += 6;
            }
        }

        /// <summary>
        /// コモンベクトル(3バイト）
        /// </summary>
        /// <param name="iStep"></param>
        /// <param name="grap"></param>
        /// <param name="curPen"></param>
        /// <param name="ptLast"></param>
        /// <remarks>
        /// 終点X座標のオフセットを8ビットの２の補数で表記した値
        /// 254 
        /// 終点Y座標のオフセットを8ビットの２の補数で表記した値
        /// </remarks>
        private void CommoneVector(ref Int32 iStep, ref Graphics grap, ref Pen curPen, ref Point ptLast)
        {
            if (iStep + 3 < FileSize)
            {
                Int32 X1 = 0;
                Int32 Y1 = 0;

                // Byte 1 is the 254 type byte, so the x delta is at offset 0 and the y delta at
                // offset 2. For example, last point (10,10) with bytes 0x03 and 0xFF draws to
                // (13,9).
                X1 = ptLast.X + HEXToDECMax7F(m_hMem[iStep + 0]);
                Y1 = ptLast.Y + HEXToDECMax7F(m_hMem[iStep + 2]);

                Point pt1 = new Point(X1, Y1);

                DrawLine(ref grap, ref curPen, ptLast, pt1);

                // The end point becomes the new base, so consecutive common vectors form a
                // connected polyline.
                ptLast = pt1;
            }
            iStep += 3;
        }


        /// <summary>
        /// 色設定（２バイト）
        /// </summary>
        /// <param name="iStep"></param>
        /// <remarks>
        /// AutoCAD標準カラーインデックス参照
        /// </remarks>
        private void NewColor(ref Int32 iStep, ref Pen pen)
        {
            // The colour index is the first byte; byte 1 is the 255 type byte.
            Byte iColor = m_hMem[iStep + 0];
            Color c = Color.Empty;
            // The pen keeps its previous colour when the lookup reports failure.
            if (ColorFormIndex.GetColor(iColor, ref c))
            {
                pen.Color = c;
            }
            iStep += 2;
        }

        /// <summary>
        /// ベクトル描画
        /// </summary>
        /// <remarks>
        /// ベクトル(8バイト）
        /// 始点X座標、始点Y座標、終点X座標、終点Y座標を
        /// 16ビットの２進整数として２の補数で表記した値
        /// </remarks>
        private void VectorLine(ref int iStep, ref Graphics grap, ref Pen curPen, ref Point ptLast)
        {
            // Any record whose second byte is below 251 lands here. That byte is also the second
            // byte of the start x, so an absolute vector must keep it below 251 to be decoded as
            // one.
            if (iStep + 8 < FileSize)
            {
                Int32 X1 = 0, X2 = 0;
                Int32 Y1 = 0, Y2 = 0;

                X1 = HEXToDECMax7FFF(IsTwoByteLowStt, m_hMem[iStep + 0], m_hMem[iStep + 1]);
                Y1 = HEXToDECMax7FFF(IsTwoByteLowStt, m_hMem[iStep + 2], m_hMem[iStep + 3]);
                X2 = HEXToDECMax7FFF(IsTwoByteLowStt, m_hMem[iStep + 4], m_hMem[iStep + 5]);
                Y2 = HEXToDECMax7FFF(IsTwoByteLowStt, m_hMem[iStep + 6], m_hMem[iStep + 7]);

                Point pt1 = new Point(X1, Y1);
                Point pt2 = new Point(X2, Y2);

                DrawLine(ref grap, ref curPen, pt1, pt2);

                // Later offset and common vectors are measured from the start point of this line.
                ptLast = pt1;
            }
            iStep += 8;
        }
        
        private bool CorrectionPoint(Point p1, Point p2, out Point ptDraw1, out Point ptDraw2)
        {
            ptDraw1 = Point.Empty;
            ptDraw2 = Point.Empty;
            // A point counts as inside if it is contained by the rectangle or reported as lying on
            // its edge, since Contains excludes the right and bottom edges.
            bool t1 = m_DrawViewArea.Contains(p1) || ExtendFunc.OnPointRect(m_DrawViewArea, p1);
            bool t2 = m_DrawViewArea.Contains(p2) || ExtendFunc.OnPointRect(m_DrawViewArea, p2);
            if (t1 && t2)
            {
                ptDraw1 = p1;
                ptDraw2 = p2;
            }
            else if (!t1 && !t2)
            {
                List<Point> lsData = null;

                if (ExtendFunc.IntersectsWith(m_DrawViewArea, p1, p2, out lsData) && lsData != null && lsData.Count == 2)
                {
                    ptDraw1 = lsData[0];
                    ptDraw2 = lsData[1];
                }
            }
            else if(t1)
            {
                ptDraw1 = p1;
                ptDraw2 = ExtendFunc.GetPointOnRectLine(m_DrawViewArea, p1, p2);
            }
            else
            {
                ptDraw1 = ExtendFunc.GetPointOnRectLine(m_DrawViewArea, p2, p1);
                ptDraw2 = p2;
            }

            // A computed point equal to Point.Empty, which is (0,0), counts as no result, and the
            // line is skipped.
            if (ptDraw1.IsEmpty || ptDraw2.IsEmpty)
            {
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// スライド座標系―＞Winフォーム座標系に変換
        /// </summary>
        /// <param name="ptSlide"></param>
        /// <returns></returns>
        private Point PointConvertToWin(Point ptSlide)
        {
            // Slide y grows upward from the bottom-left while form y grows downward, so y is
            // subtracted from the bottom edge. With left 100, bottom 200 and scale 2, the slide
            // point (50,50) maps to (200,100).
            return new Point(m_DrawViewArea.Left + (Int32)(ptSlide.X * DrawRecX), m_DrawViewArea.Bottom - (Int32)(ptSlide.Y * DrawRecY));
        }

        /// <summary>
        /// ラインを描く
        /// </summary>
        /// <param name="CurPen"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        private void DrawLine(ref Graphics grap, ref Pen CurPen, Point p1, Point p2)
        {
            Point Begin = PointConvertToWin(p1);
            Point End = PointConvertToWin(p2);

            Point ptDraw1, ptDraw2;

            // Lines are clipped to the view rectangle before drawing; lines that fall entirely
            // outside it are skipped.
            if (CorrectionPoint(Begin, End, out ptDraw1, out ptDraw2))
            {
                grap.DrawLine(CurPen, ptDraw1, ptDraw2);
            }
        }

        /// <summary>
        /// ポリゴン描画
        /// </summary>
        /// <param name="grap"></param>
        /// <param name="CurPen"></param>
        /// <param name="ptList"></param>
        private void DrawPolygon(ref Graphics grap, ref Pen CurPen, ref List<Point> ptList)
        {
            // Polygons are converted point by point but, unlike lines, are not clipped.
            List<Point> ptSet = ptList.ConvertAll(PointConvertToWin);
            // The brush takes the pen's current colour and is disposed once the fill is done.
            Brush brush = new SolidBrush( CurPen.Color );
            grap.FillPolygon(brush, ptSet.ToArray());

            brush.Dispose();
        }
        #endregion

        #region Form通知
        private void Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            // The handler is copied to a local before the null check. Buttons other than left,
            // right and middle raise nothing.
            EventHandler eventHandler = null;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                eventHandler = LButtonDown;
            }
            else if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                eventHandler = RButtonDown;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                eventHandler = MButtonDown;
            }
            if(eventHandler != null)
            {
                // The MouseEventArgs is passed on as EventArgs, so subscribers can cast it back to
                // read the position.
                eventHandler(sender, e);
            }
        }

        private void Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            // Same button mapping as MouseDown, applied to the release events.
            EventHandler eventHandler = null;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                eventHandler = LButtonUp;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                eventHandler = RButtonUp;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                eventHandler = MButtonUp;
            }
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        private void Viewer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same button mapping again, applied to the double-click events.
            EventHandler eventHandler = null;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                eventHandler = LButtonDblClk;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                eventHandler = RButtonDblClk;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                eventHandler = MButtonDblClk;
            }
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }
        #endregion
    }
}
