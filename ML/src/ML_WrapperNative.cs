using System;
using System.Runtime.InteropServices;

namespace ML
{
    /// <summary>
    /// The instrument's native API, 32-bit library. No file extension, so each platform adds its own.
    /// </summary>
    static class ML_WrapperX86
    {
        [DllImport("ML_WrapperX86")]
        public static extern int apiReadBoardID(UInt16 instance, string iP);

        [DllImport("ML_WrapperX86")]
        public static extern int apiReadModelNumber(UInt16 instance, string iP);

        [DllImport("ML_WrapperX86")]
        public static extern bool api_Connect(UInt16 instance, string iP, bool FPGABased);
    }

    /// <summary>
    /// The instrument's native API, 64-bit library.
    /// </summary>
    static class ML_WrapperX64
    {
        [DllImport("ML_WrapperX64")]
        public static extern int apiReadBoardID(UInt16 instance, string iP);

        [DllImport("ML_WrapperX64")]
        public static extern int apiReadModelNumber(UInt16 instance, string iP);

        [DllImport("ML_WrapperX64")]
        public static extern bool api_Connect(UInt16 instance, string iP, bool FPGABased);
    }
}
