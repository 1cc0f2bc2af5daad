/*
 * Geometry and text helpers for screen coordinates, where Y grows downward. WinToCalc flips Y so
 * that ToDegAngle yields a counterclockwise angle, with 0 pointing right and 90 pointing up.
 * GetPointOnRectLine and IntersectsWith take that angle for the segment from ptLineInSide to
 * ptLineOutSide. They use it to decide which rectangle edges, built from the corner helpers, to
 * pass to CFuncSub.GetCrossPointOnBoth. OnPointRect tests whether a point lies on a rectangle's
 * border, and the string helpers give VB-style slicing, case-free comparison and lenient parsing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AlvaVel
{
    public static class ExtendFunc
    {
        /// <summary>
        /// 지정된 점에서 대상점까지의 각도를 반환
        /// </summary>
        /// <param name="pVal"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double ToDegAngle(this Point pVal, Point pData)
        {
            double fRetVal = 0;
            double fDX = pData.X - pVal.X;
            double fDY = pData.Y - pVal.Y;

            // Atan2 gives -180..180 degrees; negatives beyond -0.01 get 360 added, and results
            // within 0.0001 of 0 or 360 become 0, so (0,0) to (0,-1) gives 270.
            fRetVal = Math.Atan2(fDY, fDX) / Math.PI * 180;

            if (CFuncSub.UNDERZERO(fRetVal, 2))
                fRetVal += 360;

            if (CFuncSub.EQZERO(fRetVal, 4) || CFuncSub.EQZERO(fRetVal - 360, 4))
                fRetVal = 0;

            return fRetVal;
        }

        /// <summary>
        /// 지정된 점에서 대상점까지의 거리를 반환
        /// </summary>
        /// <param name="pVal"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double ToDist(this Point pVal, Point pData)
        {
            double fDX = pData.X - pVal.X;
            double fDY = pData.Y - pVal.Y;
            // Straight-line distance; (0,0) to (3,4) gives 5.
            return Math.Sqrt(Math.Pow(fDX, 2) + Math.Pow(fDY, 2));
        }

        public static Point WinToCalc(this Point pVal)
        {
            // Negating Y turns screen coordinates, where down is positive, into maths coordinates,
            // where up is positive; applying it twice gives back the original point.
            return new Point(pVal.X, pVal.Y * -1);
        }

        public static Point TopLeft(this Rectangle pVal)
        {
            return new Point(pVal.Left, pVal.Top);
        }

        /// <summary>
        /// Rectangle.Right and Bottom are X + Width and Y + Height, so a (0,0,10,10) rectangle has
        /// its bottom-right corner at (10,10).
        /// </summary>
        public static Point TopRight(this Rectangle pVal)
        {
            return new Point(pVal.Right, pVal.Top);
        }

        public static Point BottomLeft(this Rectangle pVal)
        {
            return new Point(pVal.Left, pVal.Bottom);
        }

        public static Point BottomRight(this Rectangle pVal)
        {
            return new Point(pVal.Right, pVal.Bottom);
        }

        /// <summary>
        /// Finds where the segment from ptLineInSide toward ptLineOutSide leaves the rectangle, or
        /// Point.Empty when no tested edge is crossed. For inside (5,5), outside (20,0) and
        /// rectangle (0,0,10,10), the angle is about 18.4, so the right edge is tried first and
        /// gives (10,3).
        /// </summary>
        public static Point GetPointOnRectLine(this Rectangle pVal, Point ptLineInSide, Point ptLineOutSide)
        {
            Point ptTopLeft = pVal.TopLeft();
            Point ptTopRight = pVal.TopRight();
            Point ptBottomLeft = pVal.BottomLeft();
            Point ptBottomRight = pVal.BottomRight();

            Point ptCalcLineInSide = ptLineInSide.WinToCalc();
            Point ptCalcLineOutSide = ptLineOutSide.WinToCalc();

            // The angle is measured after the Y flip, so 90 means the segment heads up the screen
            // toward Top.
            double dVal = ptCalcLineInSide.ToDegAngle(ptCalcLineOutSide);

            // An exact axis direction, within 0.01 degree, can only leave through the edge it
            // points at, so only that edge is tested.
            if (CFuncSub.EQZERO(dVal, 2) || CFuncSub.EQZERO(dVal - 360, 2))
            {
                //오른쪽 라인으로 나가는 경우
                return CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomRight, ptTopRight);
            }
            else if (CFuncSub.EQZERO(dVal - 90, 2))
            {
                //위쪽 라인으로 나가는 경우
                return CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptTopLeft, ptTopRight);
            }
            else if (CFuncSub.EQZERO(dVal - 180, 2))
            {
                //왼쪽 라인으로 나가는 경우
                return CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptTopLeft);
            }
            else if (CFuncSub.EQZERO(dVal - 270, 2))
            {
                //아래쪽 라인으로 나가는 경우
                return CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptBottomRight);
            }
            else
            {
                Point ptRet = Point.Empty;

                // Otherwise the quadrant names the two edges the segment can leave through; the
                // edge at the quadrant's lower angle is tried first, and the first crossing found
                // is returned.
                if ((CFuncSub.GRTZERO(dVal, 2) && CFuncSub.LSTZERO(dVal - 90, 2)))
                {
                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomRight, ptTopRight)) != Point.Empty)
                        return ptRet;

                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptTopLeft, ptTopRight)) != Point.Empty)
                        return ptRet;
                }
                else if (CFuncSub.OVERZERO(dVal - 90, 2) && CFuncSub.LSTZERO(dVal - 180, 2))
                {
                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptTopLeft, ptTopRight)) != Point.Empty)
                        return ptRet;

                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptTopLeft)) != Point.Empty)
                        return ptRet;
                }
                else if (CFuncSub.OVERZERO(dVal - 180, 2) && CFuncSub.LSTZERO(dVal - 270, 2))
                {
                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptTopLeft)) != Point.Empty)
                        return ptRet;

                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptBottomRight)) != Point.Empty)
                        return ptRet;
                }
                else
                {
                    // Angles above 270 and below 360 try the bottom edge first, then the right.
                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptBottomRight)) != Point.Empty)
                        return ptRet;

                    if ((ptRet = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomRight, ptTopRight)) != Point.Empty)
                        return ptRet;
                }

                //위의 조건에 부합되지 않음.
                return Point.Empty;
            }
        }

        /// <summary>
        /// Fills points with the places where the segment crosses the rectangle's border and
        /// returns true only when exactly two are found; the list keeps whatever was found when
        /// false is returned.
        /// </summary>
        public static bool IntersectsWith(this Rectangle pVal, Point ptLineInSide, Point ptLineOutSide, out List<Point> points)
        {
            Point ptTopLeft = pVal.TopLeft();
            Point ptTopRight = pVal.TopRight();
            Point ptBottomLeft = pVal.BottomLeft();
            Point ptBottomRight = pVal.BottomRight();

            points = new List<Point>();

            Point ptCalcLineInSide = ptLineInSide.WinToCalc();
            Point ptCalcLineOutSide = ptLineOutSide.WinToCalc();
            double dVal = ptCalcLineInSide.ToDegAngle(ptCalcLineOutSide);

            bool bIsHor = false;
            bool bIsVal = false;

            // Horizontal segments need crossings on both the right and the left edge. bIsHor is
            // assigned only when the 0 and 360 tests fail, so it is true just for leftward travel,
            // which stores the right-edge point first. Either way the points follow the direction
            // from ptLineInSide to ptLineOutSide.
            if (CFuncSub.EQZERO(dVal, 2)
                || CFuncSub.EQZERO(dVal - 360, 2)
                || (bIsHor = CFuncSub.EQZERO(dVal - 180, 2)))
            {
                Point ptLRCross;
                if ((ptLRCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomRight, ptTopRight)) != Point.Empty)
                {
                    Point ptBTCross;
                    if ((ptBTCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptTopLeft)) != Point.Empty)
                    {
                        if (bIsHor)
                        {
                            points.Add(ptLRCross);
                            points.Add(ptBTCross);
                        }
                        else
                        {
                            points.Add(ptBTCross);
                            points.Add(ptLRCross);
                        }
                        return true;
                    }
                }

                return false;
            }
            else if (CFuncSub.EQZERO(dVal - 90, 2) || (bIsVal = CFuncSub.EQZERO(dVal - 270, 2)))
            {
                Point ptTBCross;
                if ((ptTBCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptTopLeft, ptTopRight)) != Point.Empty)
                {
                    Point ptLRCross;
                    if ((ptLRCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptBottomRight)) != Point.Empty)
                    {
                        if (bIsVal)
                        {
                            points.Add(ptTBCross);
                            points.Add(ptLRCross);
                        }
                        else
                        {
                            points.Add(ptLRCross);
                            points.Add(ptTBCross);
                        }
                        return true;
                    }
                }

                return false;
            }
            else
            {
                // Slanted segments try the edges left, top, right, bottom, and the result follows
                // that edge order rather than travel order.
                Point ptLRCross = Point.Empty;
                Point ptTBCross = Point.Empty;
                Point ptRLCross = Point.Empty;
                Point ptBRCross = Point.Empty;

                if ((ptLRCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptTopLeft)) != Point.Empty)
                    points.Add(ptLRCross);

                if ((ptTBCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptTopLeft, ptTopRight)) != Point.Empty)
                {
                    if (points.Count == 0)
                        points.Add(ptTBCross);
                    else
                    {
                        // A segment through a corner crosses two edges at the same point, and a
                        // distance under 0.01 between integer points means they are equal, so the
                        // repeat is dropped; a top-left corner found on the left edge is not added
                        // again from the top edge.
                        if (!CFuncSub.EQZERO(ptLRCross.ToDist(ptTBCross), 2))
                            points.Add(ptTBCross);
                    }
                }

                if ((ptRLCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomRight, ptTopRight)) != Point.Empty)
                {
                    if (points.Count == 0)
                        points.Add(ptRLCross);
                    else
                    {
                        if (ptTBCross == Point.Empty || !CFuncSub.EQZERO(ptTBCross.ToDist(ptRLCross), 2))
                            points.Add(ptRLCross);
                    }
                }

                if ((ptBRCross = CFuncSub.GetCrossPointOnBoth(ptLineInSide, ptLineOutSide, ptBottomLeft, ptBottomRight)) != Point.Empty)
                {
                    // With no crossing on the other three edges there is at most one crossing in
                    // all, so two points cannot be reached.
                    if (points.Count == 0)
                        return false;
                    else
                    {
                        // The bottom crossing is dropped when it repeats the bottom-left corner
                        // found on the left edge or the bottom-right corner found on the right
                        // edge.
                        if (ptLRCross == Point.Empty || !CFuncSub.EQZERO(ptLRCross.ToDist(ptBRCross), 2))
                        {
                            if (ptRLCross == Point.Empty || !CFuncSub.EQZERO(ptRLCross.ToDist(ptBRCross), 2))
                            {
                                points.Add(ptBRCross);
                            }
                        }
                    }
                }

                // A segment with one end inside the rectangle has a single crossing and fails
                // here.
                if (points.Count == 2)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 해당 좌표(절대)가 사각형에 포함되는지 확인
        /// </summary>
        /// <param name="pVal"></param>
        /// <param name="ptCheck"></param>
        /// <returns></returns>
        public static bool OnPointRect(this Rectangle pVal, Point ptCheck)
        {
            int iTop = pVal.Top;
            int iLeft = pVal.Left;
            int iRight = pVal.Right;
            int iBottom = pVal.Bottom;

            int iX = ptCheck.X;
            int iY = ptCheck.Y;

            // Tolerance index 1 means a difference under 0.1, which for integers is exact
            // equality, and GRTZERO and LSTZERO act as plain >= and <=. Points strictly inside
            // give false: for (0,0,10,10), (5,0) and (10,5) are true, and (5,5) is false.
            if (CFuncSub.EQZERO(iTop - iY, 1) || CFuncSub.EQZERO(iBottom - iY, 1))
            {
                if (CFuncSub.GRTZERO(iX - iLeft, 1) && CFuncSub.LSTZERO(iX - iRight, 1))
                    return true;
            }

            if (CFuncSub.EQZERO(iX - iLeft, 1) || CFuncSub.EQZERO(iX - iRight, 1))
            {
                if (CFuncSub.GRTZERO(iY - iTop, 1) && CFuncSub.LSTZERO(iY - iBottom, 1))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// VB-style Mid with a 0-based start: a start past the end gives "", a length running past
        /// the end, or none, gives the rest.
        /// </summary>
        public static string Mid(this string strVal, int iStart, int iLength = int.MaxValue)
        {
            if (strVal == null || iStart >= strVal.Length || iLength <= 0) return "";
            // A negative start is clamped after the length check and does not shorten the length:
            // "abcdef".Mid(-2, 3) gives "abc".
            if (iStart < 0) iStart = 0;
            return strVal.Substring(iStart, Math.Min(iLength, strVal.Length - iStart));
        }

        /// <summary>VB-style Left: the whole text when it is shorter than asked.</summary>
        public static string Left(this string strVal, int iLength)
        {
            return Mid(strVal, 0, iLength);
        }

        /// <summary>The text without its last character.</summary>
        public static string RemoveLast(this string strVal)
        {
            // An empty string asks for length -1 and gets ""; a null string throws on the Length
            // access.
            return Left(strVal, strVal.Length - 1);
        }

        public static int ToInt(this double dVal)
        {
            // Convert.ToInt32 rounds halves to even, so 2.5 gives 2 and 3.5 gives 4, and it throws
            // OverflowException outside the int range.
            return Convert.ToInt32(dVal);
        }

        public static bool CompareNoCase(this string strVal, string strData)
        {
            // Ignores case using the current culture's rules; two null strings compare equal.
            return string.Compare(strVal, strData, true) == 0;
        }

        /// <summary>The number that the text holds, or 0 when it holds none.</summary>
        public static int ConvertToInt32(this string strVal)
        {
            int iRet;
            // A null or blank string, and text that is not a whole number such as "12.5", give 0;
            // surrounding spaces are trimmed first.
            return int.TryParse(strVal?.Trim(), out iRet) ? iRet : 0;
        }
    }
}
