/*
 * Checks that the language number given as Form1's first argument picks the captions and is saved
 * as the DefaultLanguage setting. Also checks that MulitLanguage.LoadLanguage copes with menu
 * separators.
 */
using Xunit;

namespace JKPLC_Programmer.Tests
{
    public class StartTests
    {
        [Fact]
        public void LanguageArgumentSetsCaptionsAndIsKept()
        {
            Ui.Run(() =>
            {
                // Argument "1" gives English captions and "2" below gives Chinese ones; the
                // setting follows each time.
                using (var form = new Form1(new[] { "1" }))
                {
                    Assert.Equal("Step 1: Select PLC model", Ui.Field<System.Windows.Forms.Label>(form, "label5").Text);
                    Assert.Equal("Step 4: Write PLC", Ui.Field<System.Windows.Forms.Button>(form, "btnWritePLC").Text);
                    Assert.Equal(1, Properties.Settings.Default.DefaultLanguage);
                }
                using (var form = new Form1(new[] { "2" }))
                {
                    Assert.Equal("步驟1: 選擇PLC型號", Ui.Field<System.Windows.Forms.Label>(form, "label5").Text);
                    Assert.Equal("步驟4: 寫入PLC", Ui.Field<System.Windows.Forms.Button>(form, "btnWritePLC").Text);
                    Assert.Equal(2, Properties.Settings.Default.DefaultLanguage);
                }
            });
        }

        [Fact]
        public void LanguageIsAppliedPastMenuSeparators()
        {
            Ui.Run(() =>
            {
                using (var form = new System.Windows.Forms.Form())
                {
                    var menu = new System.Windows.Forms.MenuStrip();
                    var file = new System.Windows.Forms.ToolStripMenuItem("File");
                    // Separators sit both in a drop-down and at the top of the strip, before a
                    // real item. The test passes if LoadLanguage walks past them without throwing.
                    file.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
                    menu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                    menu.Items.Add(file);
                    form.Controls.Add(menu);
                    new MulitLanguage().LoadLanguage(form, typeof(Form1));
                }
            });
        }
    }
}
