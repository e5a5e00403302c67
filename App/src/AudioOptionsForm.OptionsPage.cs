using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The rest of the connection wizard: the options page (the kind of session and the line's
    /// handshake), the finish page's values (the serial line: port, baud rate, data bits, parity,
    /// the output the session starts and the stop bits; whether samples are confirmed, and the
    /// angle offset), the confirm page's range, the connection tests, and SaveSettings, which
    /// writes every page into a record; a page not built yet gives the values it was opened with.
    /// </summary>
    internal sealed partial class AudioOptionsForm : ScreenBase
    {
        // The kind of session the options page offers; its last entry is the alternate one.
        private const int AlternateIndex = 2;

        private static readonly int[] BaudRates = { 4800, 9600, 19200, 38400, 57600, 115200 };
        private static readonly int[] DataBits = { 7, 8 };
        private static readonly int[] StopBits = { 1, 2 };

        // Set by any change on the connection page (OnPrimaryToggled).
        private bool modified;

        /// <summary>
        /// The hub's job: the connection the settings file of importer keeps, in the wizard; what
        /// it is set to is saved there once the wizard finishes.
        /// </summary>
        internal static Form Open(DataImporter importer)
        {
            ConnectionSettings2 settings = new ConnectionSettings2();
            settings.Load(importer.SettingsFile);
            AudioOptionsForm form = new AudioOptionsForm(importer.Profile, settings, true);
            form.FormClosed += delegate
            {
                if (form.DialogResult == DialogResult.OK)
                {
                    settings.Save(importer.SettingsFile);
                }
            };
            return form;
        }

        /// <summary>Kinds reached over a network or a serial line: they have a connection page.</summary>
        private bool IsDeviceKind()
        {
            return this.connectionKind == ItemStorage.NetworkKind || this.connectionKind == ItemStorage.NetworkAltKind ||
                this.connectionKind == ItemStorage.NetworkKind2 || this.connectionKind == ItemStorage.SerialKind ||
                this.connectionKind == ItemStorage.SerialAltKind || this.connectionKind == ItemStorage.SerialKind2 ||
                this.connectionKind == ItemStorage.SerialKind3 || this.connectionKind == ItemStorage.SerialKind3Alt ||
                this.connectionKind == ItemStorage.SerialKind4;
        }

        /// <summary>Kinds whose session is a SerialSession (OnConnectionTestRequested), the one
        /// session that starts an output.</summary>
        private bool HasOutputs()
        {
            return this.connectionKind == ItemStorage.SerialKind || this.connectionKind == ItemStorage.SerialKind2 ||
                this.connectionKind == ItemStorage.SerialKind3 || this.connectionKind == ItemStorage.SerialKind4;
        }

        /// <summary>Builds the options page (once) and shows the record's kind of session and handshake.</summary>
        private void BuildOptionsPage(bool create)
        {
            if (create)
            {
                Rectangle bounds = this.optionsPage.ClientRectangle;
                this.optionsPage.BackColor = ScreenBase.DefaultBackground;
                this.finishGroup = new GroupPanel();
                this.finishGroup.Location = new Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
                this.finishGroup.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, 72 * DisplayMetrics.Factor);
                bounds = this.finishGroup.ClientRectangle;
                this.kindLabel = new CaptionLabel(true);
                this.kindLabel.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
                this.kindLabel.Size = new Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                this.kindLabel.Text = this.captions[10];
                this.kindCombo = new AmountComboBox();
                this.kindCombo.Location = new Point(82 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
                this.kindCombo.Size = new Size(bounds.Width - 88 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                this.kindCombo.Items.Add(this.captions[11]);
                this.kindCombo.Items.Add(this.captions[12]);
                this.kindCombo.Items.Add(this.captions[14]);
                this.kindCombo.Enabled = this.isEditable;
                this.modeLabel = new CaptionLabel(true);
                this.modeLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
                this.modeLabel.Size = new Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                this.modeLabel.Text = this.captions[15];
                this.modeCombo = new AmountComboBox();
                this.modeCombo.Location = new Point(82 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
                this.modeCombo.Size = new Size(bounds.Width - 88 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                // In Handshake's order: none, XON/XOFF, RTS/CTS, both.
                this.modeCombo.Items.Add(this.captions[16]);
                this.modeCombo.Items.Add(this.captions[18]);
                this.modeCombo.Items.Add(this.captions[19]);
                this.modeCombo.Items.Add(this.captions[20]);
                this.modeCombo.Enabled = this.isEditable;
                this.finishGroup.Controls.Add(this.kindLabel);
                this.finishGroup.Controls.Add(this.kindCombo);
                this.finishGroup.Controls.Add(this.modeLabel);
                this.finishGroup.Controls.Add(this.modeCombo);
                this.optionsPage.Controls.Add(this.finishGroup);
                this.kindCombo.SelectedIndex = this.useAlternateMode ? AlternateIndex : Math.Max(0, Math.Min(this.pageData.Mode, AlternateIndex - 1));
                this.modeCombo.SelectedIndex = Math.Max(0, Math.Min((int)this.pageData.Port.Handshake, this.modeCombo.Items.Count - 1));
            }
            this.kindCombo.Focus();
        }

        /// <summary>The record's range on the confirm page.</summary>
        private void LoadSecondaryValues()
        {
            this.secondaryOption.Checked = this.pageData.Range.Enabled;
            // Checked raises no change when it keeps its value, so the rows follow it here.
            this.OnSecondaryToggled(null, null);
            this.lowerField.Value = this.pageData.Range.Lower;
            this.upperField.Value = this.pageData.Range.Upper;
        }

        /// <summary>The outputs the kind's session can start: none, and the three of a serial session.</summary>
        private void FillFifthBox()
        {
            int selected = this.fifthBox.SelectedIndex;
            this.fifthBox.Items.Clear();
            this.fifthBox.Items.Add(this.captions[64]);
            if (this.HasOutputs())
            {
                this.fifthBox.Items.Add(this.captions[65]);
                this.fifthBox.Items.Add(this.captions[66]);
                this.fifthBox.Items.Add(this.captions[67]);
            }
            this.fifthBox.SelectedIndex = selected >= 0 && selected < this.fifthBox.Items.Count ? selected : 0;
        }

        private static void Fill(AmountComboBox box, int[] values, int value)
        {
            box.Items.Clear();
            foreach (int entry in values)
            {
                box.Items.Add(entry.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            int index = Array.IndexOf(values, value);
            box.SelectedIndex = index >= 0 ? index : 0;
        }

        private static int Selected(AmountComboBox box, int[] values)
        {
            return values[Math.Max(0, box.SelectedIndex)];
        }

        /// <summary>The record's line, output, confirmation and offset on the finish page.</summary>
        private void LoadSettings()
        {
            ConnectionSettings.PortSettings line = this.pageData.Port;
            this.firstBox.Items.Clear();
            foreach (string name in SerialPort.GetPortNames())
            {
                this.firstBox.Items.Add(name);
            }
            // A port the record names that this device does not list (a link, a port of another
            // device) is still offered.
            if (line.PortName.Length > 0 && this.firstBox.Items.IndexOf(line.PortName) < 0)
            {
                this.firstBox.Items.Add(line.PortName);
            }
            if (this.firstBox.Items.Count > 0)
            {
                this.firstBox.SelectedIndex = Math.Max(0, this.firstBox.Items.IndexOf(line.PortName));
            }
            Fill(this.secondBox, BaudRates, line.BaudRate);
            Fill(this.thirdBox, DataBits, line.DataBits);
            // In Parity's order: none, odd, even.
            this.fourthBox.Items.Clear();
            this.fourthBox.Items.Add(this.captions[51]);
            this.fourthBox.Items.Add(this.captions[52]);
            this.fourthBox.Items.Add(this.captions[53]);
            this.fourthBox.SelectedIndex = line.Parity >= 0 && line.Parity < 3 ? line.Parity : 0;
            int state = (int)this.pageData.Connection.State;
            this.fifthBox.SelectedIndex = state < this.fifthBox.Items.Count ? state : 0;
            Fill(this.sixthBox, StopBits, line.StopBits);
            this.confirmBox.Checked = this.pageData.Connection.Confirm;
            this.angleIndicator.Value = this.pageData.Connection.Offset;
        }

        /// <summary>Only a kind with a connection has a line to set, and only a serial session an
        /// output; samples are confirmed only while an output is chosen.</summary>
        private void UpdateState()
        {
            bool line = this.isEditable && this.IsDeviceKind();
            foreach (Control control in new Control[] { this.firstLabel, this.firstBox, this.secondLabel, this.secondBox, this.thirdLabel, this.thirdBox, this.fourthLabel, this.fourthBox, this.sixthLabel, this.sixthBox })
            {
                control.Enabled = line;
            }
            bool outputs = line && this.HasOutputs();
            this.fifthLabel.Enabled = outputs;
            this.fifthBox.Enabled = outputs;
            this.confirmBox.Enabled = outputs && this.fifthBox.SelectedIndex > 0;
        }

        /// <summary>The kind or its session may have changed since the finish page was built.</summary>
        private void RefreshFinishPanel()
        {
            this.FillFifthBox();
        }

        private void UpdateFinishValues()
        {
            this.UpdateState();
        }

        private void OnFourthBoxChanged(object sender, EventArgs e)
        {
            this.modified = true;
        }

        private void OnFifthBoxChanged(object sender, EventArgs e)
        {
            this.modified = true;
            // The first fill runs while the page is still being built.
            if (this.confirmBox != null)
            {
                this.UpdateState();
            }
        }

        /// <summary>
        /// Writes the wizard's pages into target: the name (a name left empty is the device's
        /// category and name, as the channel wizard names a profile), the kind (stored as its
        /// alternate kind when the alternate session is chosen), then each built page's values.
        /// </summary>
        private void SaveSettings(ConnectionSettings2 target)
        {
            string name = this.valueInput.Text.Trim();
            if (name.Length == 0)
            {
                name = this.secondaryCombo.Text + Strings.Get(6642) + this.tertiaryCombo.Text;
            }
            target.Name = name;
            target.Group = this.pageData.Group;
            target.Index = this.pageData.Index;
            int kind = this.connectionKind;
            if (this.useAlternateMode)
            {
                if (kind == ItemStorage.NetworkKind)
                {
                    kind = ItemStorage.NetworkAltKind;
                }
                else if (kind == ItemStorage.SerialKind)
                {
                    kind = ItemStorage.SerialAltKind;
                }
                else if (kind == ItemStorage.SerialKind3)
                {
                    kind = ItemStorage.SerialKind3Alt;
                }
            }
            target.Kind = kind;

            bool optionsBuilt = this.kindCombo != null;
            target.Mode = optionsBuilt ? this.kindCombo.SelectedIndex : this.pageData.Mode;
            target.Port.Handshake = optionsBuilt ? (Handshake)this.modeCombo.SelectedIndex : this.pageData.Port.Handshake;

            bool connection = this.firstIndicator != null;
            target.Alerts.Enabled = connection ? this.options.Checked : this.pageData.Alerts.Enabled;
            target.Alerts.FirstValue = connection ? (int)Math.Round(DisplayMetrics.ParseDouble(this.firstIndicator.Text)) : this.pageData.Alerts.FirstValue;
            target.Alerts.SecondValue = connection ? (int)Math.Round(DisplayMetrics.ParseDouble(this.secondIndicator.Text)) : this.pageData.Alerts.SecondValue;
            target.Alerts.ThirdValue = connection ? (int)Math.Round(DisplayMetrics.ParseDouble(this.thirdIndicator.Text)) : this.pageData.Alerts.ThirdValue;
            target.Alerts.FourthValue = connection ? (int)Math.Round(DisplayMetrics.ParseDouble(this.fourthIndicator.Text)) : this.pageData.Alerts.FourthValue;

            bool range = this.lowerField != null;
            target.Range.Enabled = range ? this.secondaryOption.Checked : this.pageData.Range.Enabled;
            target.Range.Lower = range ? this.lowerField.Value : this.pageData.Range.Lower;
            target.Range.Upper = range ? this.upperField.Value : this.pageData.Range.Upper;

            ConnectionSettings.PortSettings line = this.pageData.Port;
            bool finish = this.firstBox != null;
            target.Port.PortName = finish ? this.firstBox.Text : line.PortName;
            target.Port.BaudRate = finish ? Selected(this.secondBox, BaudRates) : line.BaudRate;
            target.Port.DataBits = finish ? Selected(this.thirdBox, DataBits) : line.DataBits;
            target.Port.Parity = finish ? this.fourthBox.SelectedIndex : line.Parity;
            target.Port.StopBits = finish ? Selected(this.sixthBox, StopBits) : line.StopBits;
            target.Port.Timeout = line.Timeout;
            target.Connection.State = finish ? (ConnectionState3)Math.Max(0, this.fifthBox.SelectedIndex) : this.pageData.Connection.State;
            target.Connection.Confirm = finish ? this.confirmBox.Checked : this.pageData.Connection.Confirm;
            target.Connection.Offset = finish ? this.angleIndicator.Value : this.pageData.Connection.Offset;
        }

        // The connection tests: each has the session read the receiver's configuration and tells
        // whether the receiver answers (IsReady), takes samples (IsEnabled) or can be used
        // (IsAvailable).

        private void TestFirstOption(AppContext2 session)
        {
            session.Poll();
            this.ShowTestResult(session.IsReady(), 42);
        }

        private void TestSecondOption(AppContext2 session)
        {
            session.Poll();
            this.ShowTestResult(((SessionBase)session).IsEnabled(), 44);
        }

        private void TestThirdOption(AppContext2 session)
        {
            session.Poll();
            this.ShowTestResult(((SessionBase)session).IsAvailable(), 46);
        }

        private void ShowTestResult(bool passed, int caption)
        {
            if (passed)
            {
                Logger.ShowInfo(this.captions[caption]);
            }
            else
            {
                Logger.ShowWarning(this.captions[caption + 1]);
            }
        }
    }
}
