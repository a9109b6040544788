using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace ML
{
    public static partial class SI5346Class
    {

        public const bool NeedsFullSilabHardReset = true;


        /// <summary>
        /// The numerator of d as a decimal fraction over 10^(digits after the point): 14.175 gives 14175, 5 gives 5.
        /// </summary>
        public static double dec2frac(this decimal d)
        {
            int wholeNumber = (int)Math.Truncate(d);
            // Negative inputs recurse on the magnitude and negate the result; the whole part was
            // already taken before this check, but the positive branch takes its own.
            if (d < 0) return -dec2frac(-d);
            if (!d.ToString(CultureInfo.InvariantCulture).Contains(".")) return wholeNumber;
            // Strips the whole part and the point from the invariant text, so 14.175 leaves "175".
            String strFraction = d.ToString(CultureInfo.InvariantCulture).Replace(Math.Truncate(d) + ".", "");
            Double fractionNumerator = Convert.ToDouble(strFraction);
            Double fractionDenominator = Math.Pow(10, strFraction.Length);
            // For 14.175: the denominator is 10^3 = 1000, so 175 + 14 * 1000 = 14175.
            return fractionNumerator + wholeNumber * fractionDenominator;
        }

        /// <summary>
        /// Approximates X by continued-fraction convergents as Xnum/Xden, with the numerator kept
        /// within N_Res bits and the denominator within D_res bits.
        /// </summary>
        public static rat dec2rat2(decimal X, ushort N_Res, ushort D_res = 32,decimal targetTol =1E-20M)
        {

            rat r;
            // Zero and negative inputs give 0/1.
            if (X <= 0m)
            {
                r.Xnum = 0;
                r.Xden = 1;
                return r;
            }

            decimal MaxUintN = (1L << N_Res)-1;
            decimal MaxUintD= (1L << D_res)-1;
            // The smallest fraction worth resolving is 1 over the smaller bit limit, but never
            // finer than targetTol.
            decimal MaxPrecision = Math.Max(1M / Math.Min(MaxUintD, MaxUintN), targetTol);
            // A negligible fractional part returns the whole part over 1.
            if (X-Math.Floor(X) < MaxPrecision)
            {
                r.Xden = 1;
                r.Xnum = (long)X;
                return r;
            }

            decimal a;
            decimal h1 = 1, h2 = 0, n1 = Math.Min(Math.Floor(X), MaxUintN);
            decimal b = X;
            decimal error = 1;
            while (error>targetTol) 
            {
                //Dispose off the fraction part
                a = b;
                // The next continued-fraction term is the floor of the reciprocal of the
                // fractional part.
                b = 1 / ((a - Math.Floor(a)));
                //Truncate() rounds to 0 and can not give precise number.
                //So Floor() is used!.

                // Collect Denominator
                // Multiply new factor and add previous denominator.
                decimal h =( h1 * Math.Floor(b) + h2);
                // Exceeding either limit stops the loop and keeps the last accepted pair.
                if (h > MaxUintD)
                    break;

                // For X = 1.5, h = 2 gives n = 3 and zero error, so the result is 3/2.
                decimal n = Math.Round(X * h);
                if (n > MaxUintN)
                    break;

                h2 = h1;
                h1 = h;
                n1 = n;

                error = Math.Abs(X - n1 / h1);
            }
       
  
            
            r.Xnum= (long)n1;
            r.Xden =(long)h1;
        return r;
        }

        public static void CalculateOutput(ref Double Fin_Bert, ref Double Fout_BERT, ref Double Fin_DSO ,ref Double Fout_DSO, 
            ref List<ushort>registers, ref List<ushort>data, Si5436Mode Mode, bool isUsing4006_BW50=false,SiPLLsToReset PLLsToSoftReset= SiPLLsToReset.PLL_A_BERT)
        {
            decimal finBert = (decimal)Fin_Bert, foutBert = (decimal)Fout_BERT, finDso = (decimal)Fin_DSO, foutDso = (decimal)Fout_DSO;

            // The double wrapper runs the decimal overload and copies the ref values back to the
            // caller.
            CalculateOutput(ref finBert, ref foutBert, ref finDso, ref foutDso, ref registers, ref data, Mode, isUsing4006_BW50, PLLsToSoftReset);

            Fin_Bert = (double)finBert;Fout_BERT=(double)foutBert;
            Fin_DSO = (double)finDso; Fout_DSO = (double)foutDso;
        }
    }
}
