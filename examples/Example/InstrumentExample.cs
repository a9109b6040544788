using System;
using ML;

namespace Example
{
    public class InstrumentSettings
    {
        public string IP;
        public int Board_Id;
    }

    /// <summary>
    /// Reads the board id and model number of the instrument at args[0] (127.0.0.1 by default), then
    /// saves and reloads a small settings file beside the program.
    /// </summary>
    static class InstrumentExample
    {
        public static void Run(string[] args)
        {
            string ip = args.Length > 0 ? args[0] : "127.0.0.1";
            int id = FenlatoFrameVariables.TDA_Wrapper.ReadBoardID(ip, FenlatoFrameVariables.IsFPGABased);
            int model = FenlatoFrameVariables.TDA_Wrapper.ReadModelNumber(ip);
            Console.WriteLine("Instrument " + ip + ": board id " + id + ", model number " + model);

            SerializationHelper.Serialize(new InstrumentSettings { IP = ip, Board_Id = id }, "InstrumentSettings.xml");
            InstrumentSettings s = SerializationHelper.DeSerialize<InstrumentSettings>("InstrumentSettings.xml");
            Console.WriteLine("Reloaded " + SerializationHelper.GetFolderWithPath("InstrumentSettings.xml") + ": IP " + s.IP + ", board id " + s.Board_Id);
        }
    }
}
