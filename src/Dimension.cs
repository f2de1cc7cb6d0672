/*
 * Estimates a box-counting dimension for a sampled curve, treating each list index as x and each
 * stored value as y. Call setSizes first: it stores the box sizes, derives their ratios and
 * allocates zeroed counters. calculateResult then covers the data's value range with square boxes
 * for each size and counts the boxes that some segment between neighbouring points touches. It
 * then averages the log-log slopes taken over every pair of sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApplication1 {
    public class Dimension {
        private List<double> data;
        private double[] sizes;
        private int[] counters;
        private double[] ratios;
        private List<double> slopes = new List<double>();
        private double finalResult;

        public int[] getCounters() {
            return counters;
        }

        public List<double> getSlopes() {
            return slopes;
        }

        public double getFinalResult() {
            return finalResult;
        }

        public Dimension(List<double> data) {
            this.data = data;
        }

        public void calculateResult() {
            double min = getMinValue();
            double max = getMaxValue();

            for (int s = 0, sc = sizes.Length; s < sc; s++) {
                double rectSize = sizes[s];

                // Columns start at indices spaced by the truncated size, so a size of 2.5 gives x
                // = 0, 2, 4 and so on.
                for (int x = 0, xCount = data.Count; x < xCount; x += (int)rectSize) {

                    // Rows start at the minimum value and step by the size while they stay at or
                    // below the maximum.
                    for (double y = min; y <= max; y += rectSize) {

                        if (checkRectangle(x, y, rectSize)) {
                            counters[s]++;
                        }
                    }
                }
            }

            // Each pair (i, j) with j below i adds one slope, so n sizes give n(n-1)/2 slopes;
            // three sizes give three.
            for (int i = counters.Length - 1; i >= 1; i--) {
                for (int j = i - 1; j >= 0; j--) {
                    // The slope is log count over log(1/size); halving the size while the count
                    // doubles gives a slope of 1.
                    slopes.Add((Math.Log(counters[i]) - Math.Log(counters[j]))
                        / (Math.Log(ratios[i]) - Math.Log(ratios[j])));
                }
            }

            foreach (double slope in slopes) {
                finalResult += slope;
            }
            // With fewer than two sizes, slopes is empty and this divides 0 by 0, giving NaN.
            finalResult = finalResult / slopes.Count;
        }

        /// <summary>
        /// Segments start at index x-1, so the segment entering the column from the left is also
        /// tested; the loop stops at the last point.
        /// </summary>
        private bool checkRectangle(int x, double y, double rectSize) {
            for (int i = x - 1; i < x + rectSize; i++) {
                if (i < 0) {
                    continue;
                }
                if (i + 1 >= data.Count) {
                    break;
                }
                int x1 = i;
                int x2 = i + 1;
                double y1 = data[x1];
                double y2 = data[x2];

                if (intersects(x1, y1, x2, y2, x, y, rectSize)) {
                    return true;
                }
            }
            return false;
        }

        private double getMinValue() {
            double min = data[0];
            foreach (double t in data) {
                if (t < min) {
                    min = t;
                }
            }
            return min;
        }

        private double getMaxValue() {
            double max = data[0];
            foreach (double t in data) {
                if (t > max) {
                    max = t;
                }
            }
            return max;
        }

        /// <summary>
        /// A bounding-box test rejects first. Then the line's y at the box's left and right edges
        /// is compared with the box's bottom and top, and it misses only when both edge values lie
        /// on the same side.
        /// </summary>
        private bool intersects(double x1, double y1, 
            double x2, double y2,
            double rectX, double rectY, double rectSize) {

            double maxX = (x1 > x2) ? x1 : x2;
            double minX = (x1 < x2) ? x1 : x2;

            double maxY = (y1 > y2) ? y1 : y2;
            double minY = (y1 < y2) ? y1 : y2;

            if (maxX < rectX || minX > rectX + rectSize
                || maxY < rectY || minY > rectY + rectSize) {
                return false;
            }

            // Callers pass neighbouring indices, so x2 - x1 is 1 here.
            double coef = (y2 - y1) / (x2 - x1);
            double c = y1 - (coef * x1);

            double startY = coef * rectX + c;
            double endY = coef * (rectX + rectSize) + c;

            if (rectY > startY && rectY > endY || rectY + rectSize < startY && rectY + rectSize < endY) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each ratio is 1/size, so a size of 4 gives 0.25.
        /// </summary>
        public void setSizes(double[] ds) {
            sizes = ds;
            ratios = new double[ds.Length];
            counters = new int[ds.Length];
            for (int i = 0, tc = ratios.Length; i < tc; i++) {
                ratios[i] = 1.0 / sizes[i];
            }
        }
    }
}
