using System.Windows.Controls;

namespace ML
{
    /// <summary>
    /// The instrument-connection control. FenlatoFrameVariables reads and writes its Si5436Mode on
    /// the control's dispatcher.
    /// </summary>
    public partial class UC_Instrument_Connect_Interface : UserControl
    {
        public Si5436Mode Si5436Mode { get; set; }

        public UC_Instrument_Connect_Interface()
        {
            InitializeComponent();
        }
    }
}
