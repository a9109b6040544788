/*
 * Checks the maximum TIE and the TIE sequence from two wrappers given the same edge times, one
 * taking double arrays and one taking MWNumericArray. It also covers a cleanSig argument replacing
 * sig, and the error raised when no inputs are given.
 */
using System;
using MathWorks.MATLAB.NET.Arrays;
using Xunit;

namespace Tests
{
    /// <summary>The TIE wrappers, evaluated by Octave through the runtime stand-in. Edge 3 is 0.1 late, edge 4 0.1 early.</summary>
    public class TieTests
    {
        /// <summary>
        /// With period 1 the deviations are 0, 0, 0.1, -0.1, 0, so the largest magnitude is 0.1.
        /// </summary>
        static readonly double[] time = { 0, 1, 2.1, 2.9, 4 };
        static readonly double[] sig = { 1, 1, 1, 1 };

        [Fact]
        public void NativeGivesMaxTie()
        {
            Assert.Equal(0.1, (double)new TIENative.TIE_Class().TIE(time, sig), 12);
        }

        [Fact]
        public void MWArrayGivesMaxTie()
        {
            var maxTie = (MWNumericArray)new TIE.TIE_Class().TIE(new MWNumericArray(time), new MWNumericArray(sig));
            Assert.Equal(0.1, maxTie.ToScalarDouble(), 12);
        }

        [Fact]
        public void SecondOutputIsTieSequence()
        {
            // Asking for 2 outputs returns the maximum first and the 1x5 sequence second.
            object[] outs = new TIENative.TIE_Class().TIE(2, time, sig);
            var tie = (double[,])outs[1];
            Assert.Equal(2, outs.Length);
            Assert.Equal(new[] { 0, 0, 0.1, -0.1, 0 }, new[] { tie[0, 0], tie[0, 1], tie[0, 2], tie[0, 3], tie[0, 4] }, (a, b) => Math.Abs(a - b) < 1e-12);
        }

        [Fact]
        public void CleanSigReplacesSigUnlessEmpty()
        {
            // Mean period 1.025: tie = 0, -0.025, 0.05, -0.175, -0.1.
            Assert.Equal(0.175, (double)new TIENative.TIE_Class().TIE(time, sig, new[] { 1.1, 1, 1, 1 }), 12);
            // An empty cleanSig falls back to sig, giving 0.1 again.
            Assert.Equal(0.1, (double)new TIENative.TIE_Class().TIE(time, sig, new double[0]), 12);
        }

        [Fact]
        public void NoInputsThrowsOctavesMessage()
        {
            // A call with no arguments must throw with the "'sig' undefined" message.
            var e = Assert.ThrowsAny<Exception>(() => new TIENative.TIE_Class().TIE());
            Assert.Contains("'sig' undefined", e.Message);
        }
    }
}
