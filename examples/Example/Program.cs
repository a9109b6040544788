namespace Example
{
    /// <summary>
    /// Runs each part's example in turn. Usage: dotnet run --project examples/Example [instrument-ip]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            TieExample.Run();
            InstrumentExample.Run(args);
            ClockPlanExample.Run();
        }
    }
}
