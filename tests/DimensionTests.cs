/*
 * Unit tests that drive Dimension through the same construct, setSizes, calculateResult sequence
 * as Main, then check its box counts, slopes and mean estimate.
 */
using System.Collections.Generic;
using Xunit;

namespace WindowsFormsApplication1 {
    public class DimensionTests {
        /// <summary>
        /// Uses Main's call order, so every test reads the getters only after the sizes are set and
        /// the result is calculated.
        /// </summary>
        private static Dimension run(List<double> data, double[] sizes) {
            Dimension dimension = new Dimension(data);
            dimension.setSizes(sizes);
            dimension.calculateResult();
            return dimension;
        }

        [Fact]
        public void straightLineHasDimensionNearOne() {
            List<double> data = new List<double>();
            for (int i = 0, n = 64; i < n; i++) {
                data.Add(i);
            }
            Dimension dimension = run(data, new double[] { 1, 2, 4, 8, 16 });
            // Five sizes give 10 slopes, one for each unordered pair (5·4/2), so the count shows
            // that every pair is used.
            Assert.Equal(10, dimension.getSlopes().Count);
            Assert.InRange(dimension.getFinalResult(), 0.95, 1.1);
        }

        [Fact]
        public void countsBoxesTheLineCrosses() {
            Dimension dimension = run(new List<double> { 0, 1, 2, 3 }, new double[] { 1, 2 });
            // Counts come back one per size, in the order the sizes were given.
            Assert.Equal(new int[] { 10, 4 }, dimension.getCounters());
        }

        [Fact]
        public void oneSizeGivesNoSlopes() {
            Dimension dimension = run(new List<double> { 0, 1, 2, 3 }, new double[] { 2 });
            Assert.Empty(dimension.getSlopes());
            // A single size forms no pair, and the estimate is expected to be NaN rather than
            // zero.
            Assert.True(double.IsNaN(dimension.getFinalResult()));
        }
    }
}
