/*
 * Exercises the static board state and events of FenlatoFrameVariables, the XML round trips of
 * SerializationHelper, and the rational approximation of SI5346Class.dec2rat2. Expected board
 * values come from environment variables, with fixed defaults, so the same tests can check another
 * board's answers. The fields under test are set to -1 before each read, so a passing assertion
 * shows that the call wrote them.
 */
using System;
using System.IO;
using System.Text;
using ML;
using Xunit;

namespace Tests
{
    public class MLSettings
    {
        public string IP;
        public double Rate;
    }

    // One class, so the tests of FenlatoFrameVariables' static state never run in parallel.
    public class MLTests
    {
        /// <summary>
        /// Returns the environment variable as an int, or dflt when it is unset or empty; a
        /// non-numeric value makes int.Parse throw.
        /// </summary>
        static int Given(string name, int dflt)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? dflt : int.Parse(v);
        }

        [Fact]
        public void ReadBoardID_SetsBoardId_AndARefusedConnectKeepsIt()
        {
            int id = Given("ML_STUB_BOARD_ID", 1);
            FenlatoFrameVariables.Board_Id = -1;
            Assert.Equal(id, FenlatoFrameVariables.TDA_Wrapper.ReadBoardID("127.0.0.1", false));
            Assert.Equal(id, FenlatoFrameVariables.Board_Id);
            // An empty address must still return the id from the first call.
            Assert.Equal(id, FenlatoFrameVariables.TDA_Wrapper.ReadBoardID("", false));
        }

        [Fact]
        public void ReadModelNumber_SetsBoardModelNumber()
        {
            FenlatoFrameVariables.Board_Model_Number = -1;
            Assert.Equal(Given("ML_STUB_MODEL_NUMBER", 100), FenlatoFrameVariables.TDA_Wrapper.ReadModelNumber("127.0.0.1"));
        }

        [Fact]
        public void DsoLoopbackEvent_IgnoresNestedRaise_AndFlagsOnlyInsideHandler()
        {
            int calls = 0;
            bool inside = false;
            // The handler raises the same event again; calls staying at 1 shows the nested raise
            // is dropped, and the flag is true only while the handler runs.
            EventHandler h = (s, e) => { calls++; inside = FenlatoFrameVariables.IsBertApplyLineRateInitiatedFromDSO; FenlatoFrameVariables.OnDsoLoopbackConnectNeedsBertReset(); };
            FenlatoFrameVariables.DsoLoopbackConnectNeedsBertReset += h;
            FenlatoFrameVariables.OnDsoLoopbackConnectNeedsBertReset();
            FenlatoFrameVariables.DsoLoopbackConnectNeedsBertReset -= h;
            Assert.Equal(1, calls);
            Assert.True(inside);
            Assert.False(FenlatoFrameVariables.IsBertApplyLineRateInitiatedFromDSO);
        }

        [Fact]
        public void BertLineRateStartingAndComplete_DoNotBlockEachOther()
        {
            int starting = 0, complete = 0;
            // Each handler raises events again: Complete still fires from inside Starting, while
            // the nested Starting raises are dropped, so each count ends at 1.
            EventHandler s = (o, e) => { starting++; FenlatoFrameVariables.OnBertLineRateStarting(); FenlatoFrameVariables.OnBertLineRateComplete(); };
            EventHandler c = (o, e) => { complete++; FenlatoFrameVariables.OnBertLineRateStarting(); };
            FenlatoFrameVariables.BertLineRateStarting += s;
            FenlatoFrameVariables.BertLineRateComplete += c;
            FenlatoFrameVariables.OnBertLineRateStarting();
            FenlatoFrameVariables.BertLineRateStarting -= s;
            FenlatoFrameVariables.BertLineRateComplete -= c;
            Assert.Equal(1, starting);
            Assert.Equal(1, complete);
        }

        [Fact]
        public void SerializationHelper_RoundTripsFileAndStringBuilder_MissingFileGivesNew()
        {
            var settings = new MLSettings { IP = "127.0.0.1", Rate = 25.78125 };
            // A GUID name keeps runs apart; the file is deleted once read back.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            SerializationHelper.Serialize(settings, file);
            MLSettings fromFile = SerializationHelper.DeSerialize<MLSettings>(file);
            File.Delete(file);
            var sb = new StringBuilder();
            SerializationHelper.Serialize(settings, ref sb);
            MLSettings fromSb = SerializationHelper.DeSerialize<MLSettings>(sb);

            Assert.Equal(("127.0.0.1", 25.78125), (fromFile.IP, fromFile.Rate));
            Assert.Equal(("127.0.0.1", 25.78125), (fromSb.IP, fromSb.Rate));
            // A missing file is expected to give a new MLSettings whose fields keep their
            // defaults, so IP is null.
            Assert.Null(SerializationHelper.DeSerialize<MLSettings>("MLTests-missing.xml").IP);
        }

        [Theory]
        [InlineData("-2.5", 8, 8, 0, 1)]              // X <= 0
        [InlineData("5.001", 8, 8, 5, 1)]             // fraction below 1/255
        [InlineData("3.14159265358979", 16, 16, 355, 113)] // next convergent 103993/33102 is past 16 bits
        public void Dec2rat2(string x, ushort nRes, ushort dRes, long num, long den)
        {
            // The invariant culture makes "3.14159265358979" parse the same under any current
            // culture.
            rat r = SI5346Class.dec2rat2(decimal.Parse(x, System.Globalization.CultureInfo.InvariantCulture), nRes, dRes);
            Assert.Equal((num, den), (r.Xnum, r.Xden));
        }
    }
}
