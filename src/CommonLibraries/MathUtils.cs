namespace CommonLibraries
{
    public static class MathUtils
    {
        /// <summary>
        /// The y at x on the line through (x0, y0) and (x1, y1), extrapolated outside them.
        /// </summary>
        public static double Lerp(double x, double x0, double y0, double x1, double y1)
        {
            return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
        }
    }
}
