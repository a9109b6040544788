using System;
using System.Collections.Generic;
namespace ML
{
    public static partial class SI5346Class
    {
        // 16-bit register addresses (Si5347 Rev D map; the Si5346 uses its DSPLLs A and D).
        const ushort PREAMBLE_0B24 = 0x0B24, PREAMBLE_0B25 = 0x0B25, SOFT_RST = 0x001C;
        const ushort P0_NUM = 0x0208, P0_DEN = 0x020E, P1_NUM = 0x0212, P1_DEN = 0x0218;
        const ushort UPDATE_PLLA = 0x0414, M_NUM_PLLA = 0x0415, M_DEN_PLLA = 0x041C, IN_SEL_PLLA = 0x042A;
        const ushort UPDATE_PLLD = 0x0715, M_NUM_PLLD = 0x0716, M_DEN_PLLD = 0x071D, IN_SEL_PLLD = 0x072B;
        const ushort N0_NUM = 0x0302, N0_DEN = 0x0308, N0_UPDATE = 0x030C;
        const ushort N3_NUM = 0x0323, N3_DEN = 0x0329, N3_UPDATE = 0x032D;
        const ushort R0_REG = 0x024A, R3_REG = 0x0256, OUT0_MUX_SEL = 0x010B, OUT3_MUX_SEL = 0x011F;
        const decimal Fvco = 14175m; // MHz, the VCO all DSPLLs share

        /// <summary>
        /// Plans DSPLL A (BERT: IN0 -> OUT0) and DSPLL D (DSO: IN1, or IN0 in DsoLoopback -> OUT3), frequencies in
        /// MHz. Appends the register writes (address, byte) and writes back the frequencies really made. The caller
        /// waits 300 ms after the two preamble writes.
        /// </summary>
        public static void CalculateOutput(ref decimal Fin_Bert, ref decimal Fout_BERT, ref decimal Fin_DSO, ref decimal Fout_DSO,
            ref List<ushort> registers, ref List<ushort> data, Si5436Mode Mode, bool isUsing4006_BW50 = false, SiPLLsToReset PLLsToSoftReset = SiPLLsToReset.PLL_A_BERT)
        {
            // isUsing4006_BW50 would pick a loop-bandwidth set (BW0..BW5) whose values nothing here defines, so it changes nothing.
            bool loopback = Mode == Si5436Mode.DsoLoopback;
            if (loopback)
                Fin_DSO = Fin_Bert;

            Put(registers, data, PREAMBLE_0B24, 0xC0, 1);
            Put(registers, data, PREAMBLE_0B25, 0x00, 1);
            Fout_BERT = PlanDspll(Fin_Bert, Fout_BERT, 0, 0, P0_NUM, P0_DEN, IN_SEL_PLLA, M_NUM_PLLA, M_DEN_PLLA,
                N0_NUM, N0_DEN, N0_UPDATE, R0_REG, OUT0_MUX_SEL, registers, data);
            // In loopback DSPLL D also takes IN0, whose divider is P0 (same Fin, so the same value again).
            Fout_DSO = PlanDspll(Fin_DSO, Fout_DSO, loopback ? 0 : 1, 3, loopback ? P0_NUM : P1_NUM, loopback ? P0_DEN : P1_DEN,
                IN_SEL_PLLD, M_NUM_PLLD, M_DEN_PLLD, N3_NUM, N3_DEN, N3_UPDATE, R3_REG, OUT3_MUX_SEL, registers, data);

            Put(registers, data, UPDATE_PLLA, 0x01, 1);
            Put(registers, data, UPDATE_PLLD, 0x01, 1);
            // SOFT_RST: bit 1 resets DSPLL A, bit 4 DSPLL D.
            Put(registers, data, SOFT_RST, (PLLsToSoftReset != SiPLLsToReset.PLL_D_DSO ? 0x02 : 0) | (PLLsToSoftReset != SiPLLsToReset.PLL_A_BERT ? 0x10 : 0), 1);
            Put(registers, data, PREAMBLE_0B24, 0xC3, 1);
            Put(registers, data, PREAMBLE_0B25, 0x02, 1);
        }

        // One DSPLL: Fpfd = Fin / P, Fdco = Fout * R = Fpfd * M, N = Fvco / Fdco. Returns Fin / P * M / R.
        static decimal PlanDspll(decimal Fin, decimal Fout, int input, int dspll, ushort pNum, ushort pDen, ushort inSel, ushort mNum, ushort mDen,
            ushort nNum, ushort nDen, ushort nUpdate, ushort rReg, ushort muxSel, List<ushort> registers, List<ushort> data)
        {
            decimal P = Math.Ceiling(Fin / 2m), R = 2 * Math.Ceiling(750m / (2 * Fout));
            rat M = dec2rat2(Fout * R * P / Fin, 56, 32), N = dec2rat2(Fvco / (Fout * R), 44, 32);
            Put(registers, data, pNum, (long)P, 6);
            Put(registers, data, pDen, 1, 4);
            Put(registers, data, inSel, input, 1);
            Put(registers, data, mNum, M.Xnum, 7);
            Put(registers, data, mDen, M.Xden, 4);
            Put(registers, data, nNum, N.Xnum, 6);
            Put(registers, data, nDen, N.Xden, 4);
            Put(registers, data, nUpdate, 1, 1);
            Put(registers, data, rReg, (long)R / 2 - 1, 3);
            Put(registers, data, muxSel, dspll, 1);
            return Fin * M.Xnum / (P * M.Xden * R);
        }

        // A field of the given bytes, least significant byte at the lowest address.
        static void Put(List<ushort> registers, List<ushort> data, ushort address, long value, int bytes)
        {
            for (int b = 0; b < bytes; b++)
            {
                registers.Add((ushort)(address + b));
                data.Add((ushort)((value >> (8 * b)) & 0xFF));
            }
        }
    }
}
