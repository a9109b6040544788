using System;
using System.Collections.Generic;
using ML;

namespace Example
{
    /// <summary>
    /// Plans the Si5346 clocks for the FenlatoFrameVariables defaults (BERT and DSO, MHz) and prints the
    /// frequencies really made and the register writes.
    /// </summary>
    static class ClockPlanExample
    {
        public static void Run()
        {
            double finB = FenlatoFrameVariables.Fin_BERT, foutB = FenlatoFrameVariables.Fout_BERT;
            double finD = FenlatoFrameVariables.Fin_DSO, foutD = FenlatoFrameVariables.Fout_DSO;
            var registers = new List<ushort>(); var data = new List<ushort>();
            SI5346Class.CalculateOutput(ref finB, ref foutB, ref finD, ref foutD, ref registers, ref data, Si5436Mode.Independent);
            Console.WriteLine("Si5346 plan: BERT " + finB + " -> " + foutB + " MHz, DSO " + finD + " -> " + foutD + " MHz");
            for (int i = 0; i < registers.Count; i++)
                Console.WriteLine("  0x" + registers[i].ToString("X4") + " = 0x" + data[i].ToString("X2"));
        }
    }
}
