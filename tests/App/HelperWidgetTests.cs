using System;
using System.Globalization;
using System.Threading;
using App;
using Xunit;
using MenuItem = Resco.Controls.MessageBox.MenuItem;

namespace Tests.App
{
    public class HelperWidgetTests
    {
        [Fact]
        public void ValueFieldKeepsMetresAndShowsThemInItsUnit()
        {
            CultureInfo kept = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                using (var field = new ValueField { Decimals = 2, Unit = 1 })
                {
                    field.Value = 3.048;
                    Assert.Equal("10.00", field.Text);
                    field.Text = "20,5";
                    Assert.Equal(6.2484, field.Value, 9);
                    field.Unit = 0;
                    Assert.Equal("6.25", field.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kept;
            }
        }

        [Fact]
        public void ProgressFormRunsTheWorkAndTellsWhetherItFinished()
        {
            string status = null;
            Assert.True(ProgressForm.Run(null, "[1]", (progress, state) => { progress.SetStatus((string)state); progress.ReportProgress(150); status = (string)state; }, "[2]"));
            Assert.Equal("[2]", status);
            Assert.False(ProgressDialog.Run("[1]", "[2]", (dialog, state) => { throw new InvalidOperationException(); }, null));
        }

        [Fact]
        public void MenuGivesThePickedItemsValueOrTheDefault()
        {
            var kept = Logger.Choice;
            try
            {
                var items = new[] { new MenuItem("[a]", 1), new MenuItem("[b]", 2) };
                Logger.Choice = (text, caption, answers) => Array.IndexOf(answers, "[b]");
                Assert.Equal(2, MessageDialog.ShowMenu(System.Windows.Forms.MessageBoxIcon.Exclamation, "[t]", "[x]", 0, false, false, items));
                Logger.Choice = (text, caption, answers) => -1;
                Assert.Equal(0, MessageDialog.Show(System.Windows.Forms.MessageBoxIcon.Exclamation, "[t]", "[x]", 0, false, false, items));
            }
            finally
            {
                Logger.Choice = kept;
            }
        }
    }
}
