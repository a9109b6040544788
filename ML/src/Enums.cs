namespace ML
{
    /// <summary>
    /// How the Si5346 clock chip is planned: each DSPLL on its own input, or the DSO's DSPLL D
    /// locked to the BERT's input IN0.
    /// </summary>
    public enum Si5436Mode
    {
        Independent,
        DsoLoopback
    }

    /// <summary>
    /// The BERT's line coding.
    /// </summary>
    public enum SignalCoding
    {
        NRZ,
        PAM4
    }

    /// <summary>
    /// Which DSPLLs of the Si5346 get a soft reset at the end of a register plan.
    /// </summary>
    public enum SiPLLsToReset
    {
        PLL_A_BERT,
        PLL_D_DSO,
        Both
    }

    /// <summary>
    /// A fraction Xnum / Xden, as dec2rat2 returns it.
    /// </summary>
    public struct rat
    {
        public long Xnum;
        public long Xden;
    }
}
