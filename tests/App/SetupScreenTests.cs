using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using global::App;
using Xunit;

namespace Tests.App
{
    /// <summary>The first-run, grid options and page list screens, driven through their own
    /// handlers over a settings file in a folder of their own.</summary>
    public class SetupScreenTests : FolderTest
    {
        // Catalogue codes of the groups (ItemStorage.IsGroupOne/IsGroupThree).
        private const int GroupOneCode = 3;
        private const int GroupThreeCode = 6;

        private readonly string previousFolder = NavigationForm.DataFolder;

        public SetupScreenTests()
            : base("Setup")
        {
            NavigationForm.DataFolder = folder;
        }

        public override void Dispose()
        {
            NavigationForm.DataFolder = previousFolder == NavigationForm.AppPath ? null : previousFolder;
            base.Dispose();
        }

        private static OptionsContext Profile(int code)
        {
            OptionsContext profile = new OptionsContext(true);
            profile.Storage = code;
            return profile;
        }

        private static AmountComboBox List(object form, string name)
        {
            return DialogDriver.Field<AmountComboBox>(form, name);
        }

        [Fact]
        public void GridOptionsShowTheSavedChoicesAndSaveTheNewOnes()
        {
            ItemStorage.Save(NavigationForm.Storage, new CurrencyOptions { Standard = 1, ScaleAmount = 500, NorthingAmount = 10000, HorizontalAmount = 2000, HeightAmount = 0, LengthAmount = 1000, DeformationAmount = 5000, HorizontalScaleAmount = 50 });
            using (CurrencyOptionsForm form = new CurrencyOptionsForm(Profile(GroupOneCode)))
            {
                Assert.Equal(new[] { 1, 3, 7, 1, 4, 0, 2, 0 }, new[] { "standardList", "scaleList", "northingList", "horizontalList", "heightList", "lengthList", "deformationList", "horizontalScaleList" }
                    .Select(name => List(form, name).SelectedIndex));
                List(form, "standardList").SelectedIndex = 2;
                List(form, "scaleList").SelectedIndex = 0;
                List(form, "horizontalList").SelectedIndex = 3;
                List(form, "heightList").SelectedIndex = 2;
                DialogDriver.Call(form, "OnOkClicked");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            CurrencyOptions saved;
            ItemStorage.Load(NavigationForm.Storage, out saved);
            Assert.Equal(new[] { 2, 50, 10000, 10000, 5000, 1000, 5000, 50 },
                new[] { saved.Standard, saved.ScaleAmount, saved.NorthingAmount, saved.HorizontalAmount, saved.HeightAmount, saved.LengthAmount, saved.DeformationAmount, saved.HorizontalScaleAmount });
            // The rotation entries are hidden strings, so the text read back is no number.
            Assert.Equal(0, saved.Rotation);
        }

        [Fact]
        public void WithoutAGroupTheTwoSmallestScalesAreLeftOut()
        {
            using (CurrencyOptionsForm form = new CurrencyOptionsForm(Profile(ItemStorage.None)))
            {
                Assert.Equal(7, List(form, "scaleList").Items.Count);
                Assert.Equal(0, form.AmountToIndex(100));
                Assert.Equal(2, form.AmountToIndex(1000));
                Assert.Equal(6, form.AmountToIndex(123));
                Assert.Equal(200, form.IndexToAmount(0));
                Assert.Equal(0, form.IndexToAmount(-1 + 7));
                Assert.Equal(4, form.FixedAmountToIndex(7));
                Assert.Equal(0, form.IndexToFixedAmount(4));
            }
            using (CurrencyOptionsForm form = new CurrencyOptionsForm(Profile(GroupThreeCode)))
            {
                // Groups three and four offer two standards and no length.
                Assert.Equal(2, List(form, "standardList").Items.Count);
                Assert.Equal(DisplayMetrics.Factor * (278 - 34), List(form, "horizontalScaleList").Top);
                Assert.Equal(50, form.IndexToAmount(form.AmountToIndex(50)));
            }
        }

        [Fact]
        public void GridOptionsOpenForAReceiverOutsideTheFourGroups()
        {
            // The internal receiver is in none of the groups, so no standard is offered.
            using (CurrencyOptionsForm form = new CurrencyOptionsForm(Profile(ItemStorage.Internal)))
            {
                Assert.Equal(0, List(form, "standardList").Items.Count);
                Assert.Equal(9, List(form, "scaleList").Items.Count);
            }
        }
        [Fact]
        public void TheHubsSettingsPageOpensTheGridOptionsAndTheThreeWizards()
        {
            List<Type> shown = new List<Type>();
            using (Timer closer = new Timer { Interval = 50 })
            {
                // Closes each screen shown over the hub, as a user would, noting its kind.
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Visible && !(form is NavigationForm))
                        {
                            shown.Add(form.GetType());
                            form.Close();
                        }
                    }
                };
                closer.Start();
                NavigationForm hub = new NavigationForm(new DataImporter(folder));
                hub.Shown += delegate
                {
                    DialogDriver.Call(hub, "ShowPage", 6);
                    // The four rows are the page's last.
                    for (int row = hub.RowCount - 4; row < hub.RowCount; row++)
                        hub.OpenRow(row);
                    hub.Close();
                };
                ScreenBase.ShowModal(hub);
            }
            Assert.Equal(new[] { typeof(CurrencyOptionsForm), typeof(SetupWizardForm), typeof(AudioOptionsForm), typeof(ChannelWizardForm) }, shown);
        }

        [Fact]
        public void SetupWizardSavesTheChoicesAndInstallsIntoTheTarget()
        {
            string target = Path.Combine(folder, "target");
            DataImporter context = new DataImporter(folder);
            using (SetupWizardForm wizard = new SetupWizardForm(context, target))
            {
                DialogDriver.Call(wizard, "SetupWizardForm_Load");
                List(wizard, "mCbInstallType").SelectedIndex = 1;
                DialogDriver.Field<ConfirmBox>(wizard, "chkLogging").Checked = true;
                DialogDriver.Field<ConfirmBox>(wizard, "chkVerify").Checked = true;
                DialogDriver.Call(wizard, "OnNext");
                DialogDriver.Field<ConfirmBox>(wizard, "chkIntro").Checked = true;
                DialogDriver.Field<IValueEditor>(wizard, "mAmountEditor").Value = 12.34;
                // Next on the details page saves the choices and runs the install on the progress page.
                DialogDriver.Call(wizard, "OnNext");
                Assert.Equal(100, DialogDriver.Field<ProgressIndicator>(wizard, "mProgressBar1").Value);
                DialogDriver.Call(wizard, "OnBack");
                DialogDriver.Call(wizard, "OnNext");
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
            SaveRecord saved = new SaveRecord();
            saved.Load(context.SettingsFile);
            Assert.Equal(1, saved.SelectedTypeId);
            Assert.Equal(PaletteStyle.EnableLogging | PaletteStyle.ShowIntro | PaletteStyle.VerifyInstall, saved.Options);
            Assert.Equal(12.34f, saved.Amount);
            // The older install types copy the program folder's own files.
            string program = typeof(SetupWizardForm).Assembly.Location;
            Assert.Equal(File.ReadAllBytes(program), File.ReadAllBytes(Path.Combine(target, Path.GetFileName(program))));
        }

        [Fact]
        public void SetupWizardBackCancelsOnTheFirstPageOnly()
        {
            using (SetupWizardForm wizard = new SetupWizardForm(new DataImporter(folder), folder))
            {
                DialogDriver.Call(wizard, "SetupWizardForm_Load");
                DialogDriver.Call(wizard, "OnNext");
                DialogDriver.Call(wizard, "OnBack");
                Assert.Equal(DialogResult.None, wizard.DialogResult);
                DialogDriver.Call(wizard, "OnBack");
                Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
            }
            Assert.False(File.Exists(new DataImporter(folder).SettingsFile));
        }
    }
}
