/*
 * Orders doubles, 2D points, 3D points and rectangles with a tolerance. Every overload flattens
 * its values into a sequence of doubles and hands it to the sequence overload, which compares
 * element by element with the scalar Compare and returns the first non-zero result. Epsilon is
 * fixed at construction. The shared DefaultDoubleComparer uses 1e-10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using JetBrains.Annotations;

namespace Valbeza
{
    public class DoubleComparer : IComparer<double>,
                                  IComparer<Point>,
                                  IComparer<Point3D>,
                                  IComparer<Rect>
    {
        public double Epsilon { get; private set; }

        public DoubleComparer(double epsilon)
        {
            Epsilon = epsilon;
        }

        /// <summary>
        /// Only reachable inside the class, and used solely to build DefaultDoubleComparer.
        /// </summary>
        private DoubleComparer() : this(1e-10)
        {}

        public int Compare(double x, double y)
        {
            // With Epsilon 1e-10, comparing 1.0 and 1.00000000005 gives a difference of 5e-11,
            // which is below Epsilon, so the result is 0.
            if (Math.Abs(x - y) < Epsilon)
            {
                return 0;
            }

            // Written as !(x > y) rather than x < y, so a NaN operand (whose difference also fails
            // the Epsilon test) falls into this branch and yields -1.
            if (!(x > y))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public int Compare(Point pt1, Point pt2)
        {
            return Compare(GetDoubles(pt1),
                           GetDoubles(pt2));
        }

        public int Compare(Point3D pt1, Point3D pt2)
        {
            return Compare(GetDoubles(pt1),
                           GetDoubles(pt2));
        }

        public int Compare(Rect rect1, Rect rect2)
        {
            return Compare(GetDoubles(rect1),
                           GetDoubles(rect2));
        }

        public int Compare([NotNull] IEnumerable<double> seq1,
                           [NotNull] IEnumerable<double> seq2)
        {
            using (IEnumerator<double> enum1 = seq1.GetEnumerator())
            using (IEnumerator<double> enum2 = seq2.GetEnumerator())
            {
                // Stops when either sequence runs out. When one sequence is a prefix of the other
                // within tolerance, the result is 0, not an ordering by length.
                while (enum1.MoveNext() && enum2.MoveNext())
                {
                    int intermediateResult = Compare(enum1.Current,
                                                     enum2.Current);
                    if (intermediateResult != 0)
                    {
                        return intermediateResult;
                    }
                }
            }
            return 0;
        }

        private static IEnumerable<double> GetDoubles(Point point)
        {
            yield return point.X;
            yield return point.Y;
        }

        private static IEnumerable<double> GetDoubles(Point3D point)
        {
            yield return point.X;
            yield return point.Y;
            yield return point.Z;
        }

        private static IEnumerable<double> GetDoubles(Rect rect)
        {
            // A rectangle is ordered by TopLeft X and Y, then BottomRight X and Y.
            return GetDoubles(rect.TopLeft)
                     .Concat(GetDoubles(rect.BottomRight));
        }

        public static readonly DoubleComparer DefaultDoubleComparer = new DoubleComparer();
    }
}
