using System;
using System.Linq;
using MathWorks.MATLAB.NET.Arrays;

namespace Example
{
    /// <summary>max|TIE| of a 1 GHz clock with a known 5 ps sinusoidal jitter, through both TIE wrappers.</summary>
    static class TieExample
    {
        public static void Run()
        {
            // 65 edges span four whole jitter cycles of 16 periods, so the mean period is 1 ns and
            // max|TIE| is the jitter's amplitude.
            double[] time = Enumerable.Range(0, 65).Select(n => n * 1e-9 + 5e-12 * Math.Sin(2 * Math.PI * n / 16)).ToArray();
            double[] sig = time.Skip(1).Zip(time, (b, a) => b - a).ToArray();
            using (var native = new TIENative.TIE_Class())
                Console.WriteLine($"max|TIE| through TIENative: {(double)native.TIE(time, sig) * 1e12:F3} ps (jitter amplitude 5 ps)");
            using (var mw = new TIE.TIE_Class())
            {
                var maxTie = (MWNumericArray)mw.TIE(new MWNumericArray(time), new MWNumericArray(sig));
                Console.WriteLine($"max|TIE| through TIE (MWArray): {maxTie.ToScalarDouble() * 1e12:F3} ps");
            }
        }
    }
}
