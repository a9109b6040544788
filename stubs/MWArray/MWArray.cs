// Stand-in for the MATLAB Runtime's .NET assembly MWArray (namespaces MathWorks.MATLAB.NET.Utility and
// MathWorks.MATLAB.NET.Arrays), which no registry serves. It has only the members the TIE wrappers, the
// tests and the example call, and hands the work on to GNU Octave: the component's CTF archive (a zip of
// its M-files) is unpacked to a temporary folder, and each call runs octave-cli there.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MathWorks.MATLAB.NET.Arrays;

namespace MathWorks.MATLAB.NET.Utility
{
    /// <summary>Names the M-function a wrapper method calls and its numbers of inputs, outputs and variable inputs.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MATLABSignatureAttribute : Attribute
    {
        public MATLABSignatureAttribute(string name, int numArgsIn, int numArgsOut, int numVarArgsIn) { }
    }

    /// <summary>One component's runtime: its M-files, evaluated by octave-cli.</summary>
    public class MWMCR
    {
        static readonly Lazy<bool> canRun = new Lazy<bool>(() =>
        {
            try { Octave(Path.GetTempPath(), "--version", ""); return true; }
            catch (Exception) { return false; }
        });

        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>Whether octave-cli can be run.</summary>
        public static bool MCRAppInitialized => canRun.Value;

        /// <summary>Unpacks the CTF archive to a temporary folder, removed when the process exits.</summary>
        public MWMCR(string componentId, string componentPath, Stream ctfStream, bool isLibrary)
        {
            new ZipArchive(ctfStream).ExtractToDirectory(dir);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(dir, true);
        }

        public object EvaluateFunction(string name, params object[] args) => Evaluate(1, name, args, false)[0];

        public object[] EvaluateFunction(int numArgsOut, string name, params object[] args) => Evaluate(numArgsOut, name, args, false);

        public MWArray EvaluateFunction(string name, params MWArray[] args) => (MWArray)Evaluate(1, name, args, true)[0];

        public MWArray[] EvaluateFunction(int numArgsOut, string name, params MWArray[] args) =>
            Evaluate(numArgsOut, name, args, true).Cast<MWArray>().ToArray();

        public void EvaluateFunction(string name, int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn) =>
            argsOut = EvaluateFunction(numArgsOut, name, argsIn);

        public void EvaluateFunctionForTypeSafeCall(string name, int numArgsOut, ref object[] argsOut, object[] argsIn, object[] varArgsIn) =>
            argsOut = Evaluate(numArgsOut, name, argsIn.Concat(varArgsIn).ToArray(), false);

        /// <summary>Returns at once: octave-cli opens no figure windows.</summary>
        public void WaitForFiguresToDie() { }

        /// <summary>
        /// Calls the function with numArgsOut outputs. Values go both ways as the hex of their IEEE doubles, so
        /// they pass exactly; a 1x1 result comes back as double, others as double[,] (or all as MWNumericArray).
        /// </summary>
        object[] Evaluate(int numArgsOut, string name, object[] args, bool asMWArray)
        {
            var script = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
                script.Append($"a{i} = {ToOctave(args[i])};\n");
            string outs = string.Join(",", Enumerable.Range(0, numArgsOut).Select(i => "o" + i));
            string ins = string.Join(",", Enumerable.Range(0, args.Length).Select(i => "a" + i));
            script.Append(numArgsOut > 0 ? $"[{outs}] = " : "").Append($"{name}({ins});\n");
            script.Append($"for o = {{{outs}}}; v = double(o{{1}}); printf('%d %d %s\\n', rows(v), columns(v), num2hex(v(:))'(:)'); end\n");
            return Octave(dir, "", script.ToString()).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line =>
            {
                string[] f = line.Split(' ');
                var m = new double[int.Parse(f[0]), int.Parse(f[1])];
                for (int k = 0; k < m.Length; k++)
                    m[k % m.GetLength(0), k / m.GetLength(0)] = BitConverter.Int64BitsToDouble(Convert.ToInt64(f[2].Substring(16 * k, 16), 16));
                return asMWArray ? new MWNumericArray(m) : m.Length == 1 ? m[0, 0] : (object)m;
            }).ToArray();
        }

        static string ToOctave(object value)
        {
            double[,] m = (value as MWNumericArray)?.data ?? MWNumericArray.ToMatrix(value);
            var hex = new StringBuilder();
            for (int c = 0; c < m.GetLength(1); c++)
                for (int r = 0; r < m.GetLength(0); r++)
                    hex.Append(BitConverter.DoubleToInt64Bits(m[r, c]).ToString("x16"));
            return $"reshape(hex2num(reshape('{hex}', 16, [])'), {m.GetLength(0)}, {m.GetLength(1)})";
        }

        /// <summary>Runs octave-cli in dir with the script on its standard input; an Octave error is thrown with Octave's message.</summary>
        static string Octave(string dir, string options, string script)
        {
            var start = new ProcessStartInfo("octave-cli", "--norc --quiet " + options)
            {
                WorkingDirectory = dir, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(script);
                p.StandardInput.Close();
                var error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception(error.Result.Trim());
                return output;
            }
        }
    }
}

namespace MathWorks.MATLAB.NET.Arrays
{
    /// <summary>An array passed to or returned by the runtime.</summary>
    public abstract class MWArray { }

    /// <summary>A real double matrix.</summary>
    public class MWNumericArray : MWArray
    {
        internal readonly double[,] data;

        /// <summary>A double[] gives a row vector, a double[,] a matrix of the same shape.</summary>
        public MWNumericArray(Array values) { data = ToMatrix(values); }

        public double ToScalarDouble() => data[0, 0];

        internal static double[,] ToMatrix(object value)
        {
            Array a = value as Array ?? new[] { value };
            bool matrix = a.Rank == 2;
            var m = new double[matrix ? a.GetLength(0) : 1, matrix ? a.GetLength(1) : a.Length];
            for (int r = 0; r < m.GetLength(0); r++)
                for (int c = 0; c < m.GetLength(1); c++)
                    m[r, c] = Convert.ToDouble(matrix ? a.GetValue(r, c) : a.GetValue(c));
            return m;
        }
    }
}
