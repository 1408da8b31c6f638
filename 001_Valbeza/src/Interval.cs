namespace Valbeza
{
    /// <summary>
    /// Represents an interval similar to the normal interval concept in mathematics.
    /// However, an interval in this sense can also be defined by its end points in reverse order (from high to low), while still having its negative width by mathematical conventions.
    ///<para> Please note that this means that the interval can be in an illegal state, as other implementations of intervals in Valbeza:Math never has a negative width. 
    /// This is a design principle that keeps concept of intervals in Mathcad both flexible and complicated.</para> 
    /// </summary>
    public struct Interval
    {
        /// <summary>
        /// Gets or sets the lower end point of this interval.
        /// </summary>
        /// <value>The lower end point.</value>
        public double Lower;

        /// <summary>
        /// Gets or sets the upper end point of this interval.
        /// </summary>
        /// <value>The upper end point.</value>
        public double Upper;

        /// <summary>
        /// Overrides <see cref="ToString"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="Interval"/>.</returns>
        public override  string ToString()
        {
            return string.Format("{0},{1}", Lower, Upper);
        }

        /// <summary>
        /// returns the normalized position of the given value in relation to the Lower and Upper boundaries of the interval.
        /// This gives 0 if the position is equal to the lower value, and 1 if the position is equal to the upper value.
        /// </summary>
        /// <param name="d">The argument.</param>
        /// <returns>System.Double.</returns>
        public double Normalize(double d)
        {
            // Lower always maps to 0 and Upper to 1, even when reversed. For Lower 10 and Upper 0,
            // Normalize(2.5) = (2.5-10)/-10 = 0.75. A zero width gives infinity, or NaN when d
            // equals Lower.
            return (d - Lower) / Width;
        }

        /// <summary>
        /// returns the value at the given normalized position, in relation to this interval
        /// </summary>
        /// <param name="d">The normalized position given; i.e. a number between 0 and 1.</param>
        /// <returns>The resulting value in this interval's range.</returns>
        public double GetValueByNormalizedPosition(double d)
        {
            // Inverse of Normalize; d outside 0..1 extrapolates. For Lower 2, Upper 6 and d 0.25,
            // the result is 0.75*2 + 0.25*6 = 3. A d of 1 yields Upper exactly.
            return (1-d)*Lower+d*Upper;
        }

        /// <summary>
        /// Gets the width of the interval for this interval.
        /// </summary>
        /// <value>The width.</value>
        public double Width
        {
            get
            {
                // Negative when the end points are reversed.
                return Upper - Lower;
            }
        }

        /// <summary>
        /// Gets the norm of the interval; hence, the absolute value of its width.
        /// </summary>
        /// <value>The norm as a <see cref="double"/>.</value>
        public double Norm
        {
            get
            {
                // Use this where the size matters regardless of direction.
                return System.Math.Abs(Width);
            }
        }

        /// <summary>
        /// Gets the center of this interval.
        /// </summary>
        /// <value>The value at the center.</value>
        public double Center
        {
            get
            {
                // Same result for either order of the end points.
                return 0.5 * (Upper + Lower);
            }
        }

        /// <summary>
        /// Returns true if the specified <paramref name="value"/> is inside this interval, hence; Lower &lt;= value &lt;= Upper.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>true or false.</returns>
        public bool Contains(double value)
        {
            // Always false for a reversed interval, e.g. Lower 5 and Upper 1 do not contain 3.
            // Also false for NaN.
            return Lower <= value && value <= Upper;
        }
    }
}
