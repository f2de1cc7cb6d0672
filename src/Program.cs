using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WindowsFormsApplication1 {
    /// <summary>
    /// Reads a series (one value per line) and box sizes from the command line, and prints the
    /// count at each size, the slope for every pair of sizes and their mean.
    /// </summary>
    static class Program {
        static void Main(string[] args) {
            if (args.Length == 0) {
                Console.Error.WriteLine("usage: WindowsFormsApplication1.exe <values file> <size> [<size> ...]");
                Environment.Exit(1);
            }

            List<double> data = new List<double>();
            foreach (string line in File.ReadAllLines(args[0])) {
                data.Add(double.Parse(line, CultureInfo.InvariantCulture));
            }
            double[] sizes = new double[args.Length - 1];
            for (int i = 0, n = sizes.Length; i < n; i++) {
                sizes[i] = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
            }

            Dimension dimension = new Dimension(data);
            dimension.setSizes(sizes);
            dimension.calculateResult();

            int[] counters = dimension.getCounters();
            for (int i = 0, n = sizes.Length; i < n; i++) {
                Console.WriteLine("size " + sizes[i].ToString(CultureInfo.InvariantCulture) + ": " + counters[i] + " boxes");
            }
            foreach (double slope in dimension.getSlopes()) {
                Console.WriteLine("slope: " + slope.ToString(CultureInfo.InvariantCulture));
            }
            Console.WriteLine("estimate: " + dimension.getFinalResult().ToString(CultureInfo.InvariantCulture));
        }
    }
}
