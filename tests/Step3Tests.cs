using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class Step3Tests
    {
        static string Status(Form1 form)
        {
            return Ui.Run(() => Ui.Field<TextBox>(form, "txtStatus").Text);
        }

        static void ChoosePort(Form1 form)
        {
            Ui.Run(() => Ui.Field<ComboBox>(form, "cmbComPort").SelectedItem = Stand.Port);
        }

        [Fact]
        public void ChosenPortNamesTheConnectedModelAndEnablesWrite()
        {
            Stand.Device();
            Form1 form = Ui.Open("JKB-16");
            try
            {
                Ui.Load(form, "LD X000", "OUT Y000", "END");
                Ui.TakeBoxes();
                ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Field<Button>(form, "btnWritePLC").Enabled && Status(form).Contains("PLC model is JKB-16R."), 10));
                Assert.Contains("PLC is ready.", Status(form));
                Assert.Empty(Ui.TakeBoxes());
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void AnotherModelThanStepOneIsWarned()
        {
            Stand.Device();
            Form1 form = Ui.Open("JKCM-16");
            try
            {
                Ui.Load(form, "LD X000", "OUT Y000", "END");
                Ui.TakeBoxes();
                ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Status(form).Contains("PLC model is JKB-16R."), 10));
                List<string> boxes = null;
                Assert.True(Ui.WaitFor(() => (boxes = Ui.TakeBoxes()).Count > 0, 5));
                Assert.Equal("The connected JKB-16R is different from model selection at Step 1! The PLC may not work if you proceed to write.", boxes[0]);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void TestPortNeedsAPortAndFindsThePlcReady()
        {
            Stand.Device();
            Form1 form = Ui.Open("JKB-16");
            try
            {
                Ui.Load(form, "LD X000", "OUT Y000", "END");
                Ui.TakeBoxes();
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.Equal(new List<string> { "Please select a COM port!\r\n" }, Ui.TakeBoxes());

                ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Status(form).Contains("PLC model is JKB-16R."), 10));
                Ui.Run(() => Ui.Field<TextBox>(form, "txtStatus").Clear());
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.True(Ui.WaitFor(() => Status(form) == "PLC is ready.\r\n", 10));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
