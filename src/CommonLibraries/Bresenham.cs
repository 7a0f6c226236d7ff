using System;
using System.Collections.Generic;
using System.Drawing;

namespace CommonLibraries
{
    public static class Bresenham
    {
        /// <summary>
        /// Every integer point of the line from (x0, y0) to (x1, y1), both ends included, in order.
        /// </summary>
        public static List<Point> PlotLine(int x0, int y0, int x1, int y1)
        {
            var points = new List<Point>();
            int dx = Math.Abs(x1 - x0), sx = x0 < x1 ? 1 : -1;
            int dy = -Math.Abs(y1 - y0), sy = y0 < y1 ? 1 : -1;
            int err = dx + dy;
            while (true)
            {
                points.Add(new Point(x0, y0));
                if (x0 == x1 && y0 == y1) break;
                int e2 = 2 * err;
                if (e2 >= dy) { err += dy; x0 += sx; }
                if (e2 <= dx) { err += dx; y0 += sy; }
            }
            return points;
        }
    }
}
