using System;
using System.Collections.Generic;
namespace ML
{
    public static partial class SI5346Class
    {
        public static void CalculateOutput(ref decimal Fin_Bert, ref decimal Fout_BERT, ref decimal Fin_DSO, ref decimal Fout_DSO,
            ref List<ushort> registers, ref List<ushort> data, Si5436Mode Mode, bool isUsing4006_BW50 = false, SiPLLsToReset PLLsToSoftReset = SiPLLsToReset.PLL_A_BERT)
        {
            throw new NotImplementedException();
        }
    }
}
