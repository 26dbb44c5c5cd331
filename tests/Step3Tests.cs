using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class Step3Tests
    {
        [Fact]
        public void ChosenPortNamesTheConnectedModelAndEnablesWrite()
        {
            Form1 form = Stand.Open("JKB-16", "LD X000", "OUT Y000", "END");
            try
            {
                Stand.ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Field<Button>(form, "btnWritePLC").Enabled && Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                Assert.Contains("PLC is ready.", Ui.Status(form));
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
            Form1 form = Stand.Open("JKCM-16", "LD X000", "OUT Y000", "END");
            try
            {
                Stand.ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                Assert.Equal("The connected JKB-16R is different from model selection at Step 1! The PLC may not work if you proceed to write.", Ui.WaitForBox(5)[0]);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void TestPortNeedsAPortAndFindsThePlcReady()
        {
            Form1 form = Stand.Open("JKB-16", "LD X000", "OUT Y000", "END");
            try
            {
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.Equal(new List<string> { "Please select a COM port!\r\n" }, Ui.TakeBoxes());

                Stand.ChoosePort(form);
                Assert.True(Ui.WaitFor(() => Ui.Status(form).Contains("PLC model is JKB-16R."), 10));
                Ui.Run(() => Ui.Field<TextBox>(form, "txtStatus").Clear());
                Ui.Run(() => Ui.Call(form, "btnTestPort_Click", null, null));
                Assert.True(Ui.WaitFor(() => Ui.Status(form) == "PLC is ready.\r\n", 10));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
