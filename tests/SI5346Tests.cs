/*
 * Drives SI5346Class.CalculateOutput and checks the register bytes it plans, the frequencies it
 * writes back through its ref arguments, and the soft-reset byte for each PLL choice. Plan folds
 * the parallel register and data lists into an address map, and Field rebuilds multi-byte values
 * from it. A culture-switching test checks that dec2frac does not depend on the current decimal
 * separator.
 */
using System.Collections.Generic;
using System.Globalization;
using ML;
using Xunit;

namespace Tests
{
    public class SI5346Tests
    {
        // Plans through the double overload; returns the last byte written at each address.
        static Dictionary<int, int> Plan(ref double finB, ref double foutB, ref double finD, Si5436Mode mode,
            SiPLLsToReset reset = SiPLLsToReset.PLL_A_BERT)
        {
            // The second output frequency is fixed at 55 for every test.
            double foutD = 55;
            var registers = new List<ushort>(); var data = new List<ushort>();
            SI5346Class.CalculateOutput(ref finB, ref foutB, ref finD, ref foutD, ref registers, ref data, mode, false, reset);
            var map = new Dictionary<int, int>();
            // A later write to the same address replaces an earlier one.
            for (int i = 0; i < registers.Count; i++) map[registers[i]] = data[i];
            return map;
        }

        // A field read least significant byte first from its lowest address.
        static long Field(Dictionary<int, int> map, int address, int bytes)
        {
            long v = 0;
            // Walks from the highest address down, shifting left by 8 each step: map[0x10]=0x34
            // and map[0x11]=0x12 with bytes 2 give 0x1234. An address never written throws
            // KeyNotFoundException.
            for (int b = bytes - 1; b >= 0; b--) v = (v << 8) | (long)map[address + b];
            return v;
        }

        [Fact]
        public void Defaults_GiveBertDividers_AndWriteBack250()
        {
            double finB = 50, foutB = 250, finD = 156.25;
            var m = Plan(ref finB, ref foutB, ref finD, Si5436Mode.Independent);
            // The pairs read as numerator then denominator: 25/1 at 0x0208, 500/1 at 0x0415 and
            // 567/40 at 0x0302.
            Assert.Equal(new long[] { 25, 1, 500, 1, 567, 40, 1, 0 }, new[] { Field(m, 0x0208, 6), Field(m, 0x020E, 4),
                Field(m, 0x0415, 7), Field(m, 0x041C, 4), Field(m, 0x0302, 6), Field(m, 0x0308, 4), Field(m, 0x024A, 3), Field(m, 0x010B, 1) });
            Assert.Equal(250, foutB);
            Assert.Equal(156.25, finD);
            Assert.Equal(new long[] { 79, 1, 3 }, new[] { Field(m, 0x0212, 6), Field(m, 0x072B, 1), Field(m, 0x011F, 1) });
        }

        [Fact]
        public void DsoLoopback_TakesBertInput()
        {
            double finB = 50, foutB = 250, finD = 156.25;
            var m = Plan(ref finB, ref foutB, ref finD, Si5436Mode.DsoLoopback);
            // In loopback mode the second input frequency is overwritten with the first, 50, and
            // 0x072B is written as 0 where independent mode writes 1.
            Assert.Equal(50, finD);
            Assert.Equal(0, m[0x072B]);
            Assert.Equal(25, Field(m, 0x0208, 6));
        }

        [Theory]
        [InlineData(SiPLLsToReset.PLL_A_BERT, 0x02)]
        [InlineData(SiPLLsToReset.PLL_D_DSO, 0x10)]
        [InlineData(SiPLLsToReset.Both, 0x12)]
        public void SoftResetByte_FollowsPLLsToSoftReset(SiPLLsToReset reset, int expected)
        {
            double finB = 50, foutB = 250, finD = 156.25;
            // The last byte written to 0x001C is 0x02 for one PLL, 0x10 for the other, and both
            // bits, 0x12, for Both.
            Assert.Equal(expected, Plan(ref finB, ref foutB, ref finD, Si5436Mode.Independent, reset)[0x001C]);
        }

        [Fact]
        public void InexactFout_WritesBackTheFrequencyMade()
        {
            // M = 500.0000000002 needs a denominator past 32 bits, so it becomes 500/1 and gives 250 MHz.
            double finB = 50, foutB = 250.0000000001, finD = 156.25;
            var m = Plan(ref finB, ref foutB, ref finD, Si5436Mode.Independent);
            Assert.Equal(500, Field(m, 0x0415, 7));
            Assert.Equal(250, foutB);
        }

        [Theory]
        [InlineData("14.175", 14175, ".")]
        [InlineData("5", 5, ".")]
        [InlineData("-1.5", -15, ".")]
        [InlineData("14.175", 14175, ",")] // a culture writing decimals with a comma
        public void Dec2frac_GivesTheDecimalNumerator(string value, double expected, string separator)
        {
            // The saved culture is restored in finally so a failing assertion cannot leave the
            // comma separator set for later tests.
            var saved = CultureInfo.CurrentCulture;
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = separator;
            CultureInfo.CurrentCulture = culture;
            // The result is the number with its decimal point dropped: 14.175 gives 14175 and -1.5
            // gives -15, under either separator.
            try { Assert.Equal(expected, SI5346Class.dec2frac(decimal.Parse(value, CultureInfo.InvariantCulture))); }
            finally { CultureInfo.CurrentCulture = saved; }
        }
    }
}
