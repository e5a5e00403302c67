/*
 * Builds and fills a group of labelled numeric fields, checkboxes and one optional combo box for
 * the detail screen, all inside a panel nested in a left panel on mainPanel. BuildLayout3 has two
 * phases: when bInit is true it creates, positions and attaches every control; on every call it
 * copies the current values from itemSource.ExportColumns into those controls. A call with bInit
 * false relies on the controls created by an earlier call with bInit true, because the fields are
 * assigned only in the first phase. Which combo box exists depends on whether
 * NavigationForm.Instance.Receiver or, failing that, Tracker is non-null, and the fill phase tests
 * the same conditions in the same order.
 */
#region

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace App
{
    internal sealed partial class DetailScreen : ScreenBase
    {
        #region Инициализация

        private void BuildLayout3(bool bInit)
        {
            if (bInit)
            {
                // Every coordinate and size below is multiplied by this factor, so the whole group
                // scales as one; with x = 2 the group panel is 480 pixels tall.
                int x = DisplayMetrics.Factor;
                Rectangle r = mainPanel.ClientRectangle;
                mainPanel.BackColor = ScreenBase.DefaultBackground;

                g_leftPanel = LeftPanel(r);
                mainPanel.Controls.Add(g_leftPanel);

                groupPanel = new GroupPanel();
                groupPanel.Location = new Point(2*x, 4*x);
                groupPanel.Size = new Size(r.Width - 4*x, 240*x);

                // r is reassigned so the right-aligned fields below are measured against the group
                // panel's client width, not mainPanel's.
                r = groupPanel.ClientRectangle;

                lTimeWork = new CaptionLabel(true);
                // Rows sit 34*x apart (labels at 10, 44, 78, then 146, 180 after the checkbox
                // row); each field is placed 4*x higher than its label so a 16*x label is centred
                // against a 24*x field.
                lTimeWork.Location = new Point(6*x, 10*x);
                lTimeWork.Size = new Size(120*x, 16*x);
                lTimeWork.Text = labels[64];

                tBTimeWork = new ValueField(lTimeWork);
                // Right alignment: a field starting at r.Width - 90*x with width 84*x leaves a 6*x
                // margin on the right, matching the 6*x left margin of the labels.
                tBTimeWork.Location = new Point(r.Width - 90*x, 6*x);
                tBTimeWork.Size = new Size(84*x, 24*x);
                // Minimum 0.001 together with PositiveOnly keeps zero and negative values out of
                // this field; the next two fields use the same limits.
                tBTimeWork.Minimum = 0.001;
                tBTimeWork.PositiveOnly = true;
                tBTimeWork.Unit = itemSource.SessionData.OrderHeader.Default;
                tBTimeWork.Precision = (int)itemSource.SessionData.ProductKeys.Standard;

                lOrg = new CaptionLabel(true);
                lOrg.Location = new Point(6*x, 44*x);
                lOrg.Size = new Size(120*x, 16*x);
                lOrg.Text = labels[66];

                tBBUPWROrg = new ValueField(lOrg);
                tBBUPWROrg.Location = new Point(r.Width - 90*x, 40*x);
                tBBUPWROrg.Size = new Size(84*x, 24*x);
                tBBUPWROrg.Minimum = 0.001;
                tBBUPWROrg.PositiveOnly = true;
                tBBUPWROrg.Unit = itemSource.SessionData.OrderHeader.Default;
                tBBUPWROrg.Precision = (int)itemSource.SessionData.ProductKeys.Standard;

                lPlonnost = new CaptionLabel(true);
                lPlonnost.Location = new Point(6*x, 78*x);
                lPlonnost.Size = new Size(136*x, 16*x);
                lPlonnost.Text = labels[82];

                tBPlonnost = new Magnitude(lPlonnost);
                tBPlonnost.Location = new Point(r.Width - 90*x, 74*x);
                tBPlonnost.Size = new Size(84*x, 24*x);
                tBPlonnost.UnitKind = NavigationForm.Instance.Source.SessionData.OrderHeader.UnitKind;
                tBPlonnost.Precision = (int)NavigationForm.Instance.Source.SessionData.ProductKeys.Fine;
                tBPlonnost.Minimum = 0.001;
                tBPlonnost.PositiveOnly = true;
                tBPlonnost.BaseUnit = NavigationForm.Instance.Source.SessionData.OrderHeader.BaseUnit;

                cbOption = new ConfirmBox();
                cbOption.Location = new Point(6*x, 108*x);
                cbOption.Size = new Size(r.Width - 12*x, 24*x);
                cbOption.Text = labels[102];

                // Receiver takes priority over Tracker; when both are null the row at 142*x stays
                // empty and neither combo box is created.
                if (NavigationForm.Instance.Receiver != null)
                {
                    lReceiver = new CaptionLabel(true);
                    lReceiver.Location = new Point(6*x, 146*x);
                    lReceiver.Size = new Size(120*x, 16*x);
                    lReceiver.Text = labels[67];

                    cboxReceiver = new AmountComboBox();
                    cboxReceiver.Location = new Point(r.Width - 90*x, 142*x);
                    cboxReceiver.Size = new Size(84*x, 24*x);
                    cboxReceiver.Items.Add(labels[68]);
                    cboxReceiver.Items.Add(labels[69]);
                    // Only one of the two extra items can be added, so index 2 holds the Auto item
                    // or the Custom item, never both; the fill phase relies on this.
                    if (itemSource.ExportColumns.DVP == ReceiverModel.Auto)
                        cboxReceiver.Items.Add(labels[121]);
                    else if (itemSource.ExportColumns.DVP == ReceiverModel.Custom)
                        cboxReceiver.Items.Add(labels[122]);
                }
                else if (NavigationForm.Instance.Tracker != null)
                {
                    btnDVP = new CaptionLabel(true);
                    btnDVP.Location = new Point(6*x, 146*x);
                    btnDVP.Size = new Size(120*x, 16*x);
                    btnDVP.Text = labels[88];

                    cboxDVP = new AmountComboBox();
                    // This combo box starts at the label's right edge and stretches to the 6*x
                    // right margin; with x = 1 it begins at 126 and its width is r.Width - 132.
                    cboxDVP.Location = new Point(btnDVP.Right, 142*x);
                    cboxDVP.Size = new Size(r.Width - 6*x - cboxDVP.Left, 24*x);
                    cboxDVP.Items.Add(labels[89]);
                    cboxDVP.Items.Add(labels[90]);
                    cboxDVP.Items.Add(labels[68]);
                }

                // Высота
                btnTBP = new CaptionLabel(true);
                btnTBP.Location = new Point(6*x, 180*x);
                btnTBP.Size = new Size(120*x, 16*x);
                btnTBP.Text = labels[103];

                tbTBP = new ValueField(btnTBP);
                tbTBP.Location = new Point(r.Width - 90*x, 176*x);
                tbTBP.Size = new Size(84*x, 24*x);
                // Unlike the fields above, this one has a minimum of 1 and a spinner that steps by
                // 5.
                tbTBP.Minimum = 1d;
                tbTBP.Increment = 5d;
                tbTBP.PositiveOnly = true;
                tbTBP.UseSpinner = true;
                tbTBP.Unit = itemSource.SessionData.OrderHeader.Default;
                tbTBP.Precision = (int)itemSource.SessionData.ProductKeys.Standard;

                // статус
                cbStatus = new ConfirmBox();
                // The checkbox ends at 234*x, inside the 240*x panel height set above.
                cbStatus.Location = new Point(6*x, 210*x);
                cbStatus.Size = new Size(r.Width - 12*x, 24*x);
                cbStatus.Text = labels[70];

                groupPanel.Controls.Add(lTimeWork);
                groupPanel.Controls.Add(tBTimeWork);
                groupPanel.Controls.Add(lOrg);
                groupPanel.Controls.Add(tBBUPWROrg);
                groupPanel.Controls.Add(lPlonnost);
                groupPanel.Controls.Add(tBPlonnost);
                groupPanel.Controls.Add(cbOption);
                // This test must match the one used when creating the controls, otherwise a combo
                // box that was never created would be added.
                if (NavigationForm.Instance.Receiver != null)
                {
                    groupPanel.Controls.Add(lReceiver);
                    groupPanel.Controls.Add(cboxReceiver);
                }
                else if (NavigationForm.Instance.Tracker != null)
                {
                    groupPanel.Controls.Add(btnDVP);
                    groupPanel.Controls.Add(cboxDVP);
                }

                groupPanel.Controls.Add(btnTBP);
                groupPanel.Controls.Add(tbTBP);
                groupPanel.Controls.Add(cbStatus);

                // groupPanel is attached to g_leftPanel only after all its children are added;
                // g_leftPanel itself was already added to mainPanel.
                g_leftPanel.Controls.Add(groupPanel);
                AddContent(g_leftPanel);
            }

            // This fill phase runs on every call; the ExportColumns values are cast to double for
            // the fields.
            tBTimeWork.Value = (double)itemSource.ExportColumns.Timework;
            tBBUPWROrg.Value = (double)itemSource.ExportColumns.Org;
            tBPlonnost.Value = (double)itemSource.ExportColumns.Plonnost;
            cbOption.Checked = itemSource.ExportColumns.Option;
            if (NavigationForm.Instance.Receiver != null)
            {
                // Auto and Custom both map to index 2 because creation added only the matching
                // item there. Any other value leaves the selection unchanged.
                if (itemSource.ExportColumns.DVP == ReceiverModel.None)
                    cboxReceiver.SelectedIndex = 0;
                else if (itemSource.ExportColumns.DVP == ReceiverModel.Manual)
                    cboxReceiver.SelectedIndex = 1;
                else if (itemSource.ExportColumns.DVP == ReceiverModel.Auto)
                    cboxReceiver.SelectedIndex = 2;
                else if (itemSource.ExportColumns.DVP == ReceiverModel.Custom)
                    cboxReceiver.SelectedIndex = 2;
            }
            else if (NavigationForm.Instance.Tracker != null)
            {
                // Items were added in the order labels[89], labels[90], labels[68], so Disabled
                // selects the first and Enabled the third. Every other value falls to index 1.
                if (itemSource.ExportColumns.DVPg == TraceMode.Disabled)
                    cboxDVP.SelectedIndex = 0;
                else if (itemSource.ExportColumns.DVPg == TraceMode.Enabled)
                    cboxDVP.SelectedIndex = 2;
                else
                    cboxDVP.SelectedIndex = 1;
            }
            cbStatus.Checked = itemSource.ExportColumns.Status;
            // The height field is filled last; the ordering does not matter since each assignment
            // touches a separate control.
            tbTBP.Value = (double)itemSource.ExportColumns.Height;
        }
        #endregion

    }
}
