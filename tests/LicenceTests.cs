/*
 * Checks the licence date rules: a stored date that is too old, together with a refusing server,
 * makes Form1 show an update message and close. PLC_Verify accepts a stored date only if it is
 * within 31 days.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using JKPLC_Programmer.Stubs;
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void OldLicenceFileAndRefusingServerCloseTheForm()
        {
            // Listens at the host and port that the CompanyServer setting defaults to.
            new LicenceServer("http://127.0.0.1:8090/").Start();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ccvf.db"), DateTime.Now.AddDays(-40).ToString(new CultureInfo("en-US")));
            Ui.TakeBoxes();

            Form1 form = Ui.Run(() =>
            {
                // The second argument names the folder where ccvf.db was just written.
                var opened = new Form1(new[] { "1", folder });
                opened.Show();
                return opened;
            });
            Assert.Equal("Err102：Please Update The Software，If it still cannot be used after the update,Please contact the developer！\r\n", Ui.WaitForBox(20)[0]);
            Assert.True(Ui.WaitFor(() => form.IsDisposed, 5));
        }

        [Fact]
        public void StoredValueMustBeAtMostThirtyOneDaysOld()
        {
            Ui.Run(() =>
            {
                var verify = new PLC_Verify();
                // One minute either side of 31 days marks the boundary. Both values use the
                // current culture's default date format.
                Assert.True(verify.AppProgram_verify(DateTime.Now.AddDays(-31).AddMinutes(1).ToString()));
                Assert.False(verify.AppProgram_verify(DateTime.Now.AddDays(-31).AddMinutes(-1).ToString()));
                Ui.TakeBoxes();
                Assert.False(verify.AppProgram_verify(""));
            });
            Assert.Single(Ui.TakeBoxes());
        }
    }
}
