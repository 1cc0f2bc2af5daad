/*
 * Tolerance helpers and a segment-crossing routine for integer screen points. EQZERO tests a value
 * against a tolerance of ten to the minus iFuzz. The four sign tests snap values inside that
 * tolerance to zero before comparing. GetCrossPointOnBoth uses them to reject parallel segments
 * and crossings that fall outside either segment.
 */
using System;
using System.Linq;
using System.Drawing;

namespace AlvaVel
{
    static class CFuncSub
    {

        /// <summary>
        /// Default tolerance index: magnitudes below 0.000001 count as zero.
        /// </summary>
        public const int Fuzzy = 6;

        /// <summary>
        /// 값이 0의 근처값인지 반환
        /// </summary>
        /// <param name="dVal"></param>
        /// <param name="iFuzz"></param>
        /// <returns></returns>
        public static bool EQZERO(double dVal, int iFuzz = Fuzzy)
        {
            // Entry i is ten to the minus i, and iFuzz is clamped to 0..8 below, so EQZERO(0.0005,
            // 3) is true since 0.0005 < 0.001.
            double[] dFuzzy = { 1, 0.1, 0.01, 0.001, 0.0001, 0.00001, 0.000001, 0.0000001, 0.00000001 };
            int iMaxCnt = dFuzzy.Count();

            if (iFuzz < 0) iFuzz = 0;
            if (iFuzz >= iMaxCnt) iFuzz = iMaxCnt - 1;

            return (Math.Abs(dVal) < dFuzzy[iFuzz]);
        }

        /// <summary>
        /// 값이 0보다 크거나 같은지 반환
        /// </summary>
        /// <param name="dVal"></param>
        /// <param name="iFuzz"></param>
        /// <returns></returns>
        public static bool GRTZERO(double dVal, int iFuzz = Fuzzy)
        {
            // Snapping first lets tiny negatives pass: GRTZERO(-0.00005, 4) is true.
            if (EQZERO(dVal, iFuzz)) dVal = 0;
            return (dVal >= 0);
        }

        /// <summary>
        /// 값이 0보다 큰지 반환
        /// </summary>
        /// <param name="dVal"></param>
        /// <param name="iFuzz"></param>
        /// <returns></returns>
        public static bool OVERZERO(double dVal, int iFuzz = Fuzzy)
        {
            if (EQZERO(dVal, iFuzz)) dVal = 0;
            return (dVal > 0);
        }

        /// <summary>
        /// 값이 0보다 작은지 반환
        /// </summary>
        /// <param name="dVal"></param>
        /// <param name="iFuzz"></param>
        /// <returns></returns>
        public static bool UNDERZERO(double dVal, int iFuzz = Fuzzy)
        {
            if (EQZERO(dVal, iFuzz)) dVal = 0;
            return (dVal < 0);
        }

        /// <summary>
        /// 값이 0보다 작거나 같은지 반환
        /// </summary>
        /// <param name="dVal"></param>
        /// <param name="iFuzz"></param>
        /// <returns></returns>
        public static bool LSTZERO(double dVal, int iFuzz = Fuzzy)
        {
            if (EQZERO(dVal, iFuzz)) dVal = 0;
            return (dVal <= 0);
        }

        public static Point GetCrossPointOnBoth(Point ptLine1Stt
                                                , Point ptLine1End
                                                , Point ptLine2Stt
                                                , Point ptLine2End)
        {
            Point ptCalcLine1Stt = ptLine1Stt.WinToCalc();
            Point ptCalcLine1End = ptLine1End.WinToCalc();
            Point ptCalcLine2Stt = ptLine2Stt.WinToCalc();
            Point ptCalcLine2End = ptLine2End.WinToCalc();

            // Cross product of the two direction vectors; near zero means parallel or collinear
            // segments with no single crossing. Point.Empty, the point (0,0), is the no-crossing
            // result of every early return here.
            double fd = ((ptCalcLine1End.X - ptCalcLine1Stt.X) * (ptCalcLine2End.Y - ptCalcLine2Stt.Y)) - ((ptCalcLine1End.Y - ptCalcLine1Stt.Y) * (ptCalcLine2End.X - ptCalcLine2Stt.X));
            if (EQZERO(fd, 4))
                return Point.Empty;

            double n = ((ptCalcLine2Stt.X - ptCalcLine1Stt.X) * (ptCalcLine2End.Y - ptCalcLine2Stt.Y)) - ((ptCalcLine2Stt.Y - ptCalcLine1Stt.Y) * (ptCalcLine2End.X - ptCalcLine2Stt.X));
            double v = ((ptCalcLine2Stt.X - ptCalcLine1Stt.X) * (ptCalcLine1End.Y - ptCalcLine1Stt.Y)) - ((ptCalcLine2Stt.Y - ptCalcLine1Stt.Y) * (ptCalcLine1End.X - ptCalcLine1Stt.X));

            // fn and fv are the crossing's fractions along segment 1 and segment 2; both must lie
            // in 0..1, give or take 0.0001, for the point to be on both segments.
            double fn = n / fd;
            double fv = v / fd;

            if (UNDERZERO(fn, 4) || OVERZERO(fn - 1, 4))
                return Point.Empty;

            if (UNDERZERO(fv, 4) || OVERZERO(fv - 1, 4))
                return Point.Empty;

            // The point is rebuilt along segment 1, and Y is flipped back to screen orientation;
            // e.g. (0,0)-(10,0) and (5,-5)-(5,5) give fd -100, fn and fv 0.5, and the result
            // (5,0).
            int x = Convert.ToInt32(ptCalcLine1Stt.X + fn * (ptCalcLine1End.X - ptCalcLine1Stt.X));
            int y = Convert.ToInt32((ptCalcLine1Stt.Y + fn * (ptCalcLine1End.Y - ptCalcLine1Stt.Y)) * -1);

            return new Point(x, y);
        }

    }
}
