/*
 * Lets the user pick a branch from the current layer's columns and enter a stationing and distance
 * pair, then turns them into selection observations on the owner's channel. The constructor builds
 * the controls and prefills them from the channel's first selected observation, splitting its
 * measure number at '@'. Changing the branch clears both fields and opens the picker dialog, whose
 * result fills them again. On OK the inputs are checked, ReportExporter.GetAngleDistance computes
 * positions and angles, and the channel's selections are rebuilt with one or two observations
 * before the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Resco.Controls.AdvancedComboBox;
using Resco.Controls.CommonControls;


namespace App
{
  internal sealed class EmailEntryDialog : ScreenBase
  {
    /// <summary>
    /// Holds all five input controls; its client rectangle sizes the controls that stretch to the
    /// right edge.
    /// </summary>
    GroupPanel panLabSouradnice;
    /// <summary> popisek </summary>
    CaptionLabel labSouradnice;
    AmountComboBox cboBranch;
    /// <summary> popisek </summary>
    CaptionLabel txtAngleDistanceNoPoints;
    InputBox txtStationing;
    DomainTextBox txtDistance;
    /// <summary>
    /// Gives access to Clock.Channel, whose selection list is read when the dialog opens and
    /// rewritten on OK.
    /// </summary>
    DataImporter owner;


    /// <summary> konstruktor </summary>
    public EmailEntryDialog(DataImporter owner)
    {
      this.owner = owner;
      InitDlg();
    }

    /// <summary> inicializuj dialog - Grafika </summary>
    void InitDlg()
    {
      this.SuspendLayout();
      this.Title = Strings.Get(14561);
      this.MenuText = Strings.Get(2673);
      this.CloseButtonVisible = true;
      this.Style = WindowStyle.Popup;
      this.MenuClicked += new EventHandler(Form_MenuClicked);

      // cr starts as the screen content area to place the panel, then is reassigned to the panel's
      // client rectangle so the combo and distance widths fit inside the panel.
      Rectangle cr = ContentArea;
      BackColor = ScreenBase.DefaultBackground;

      panLabSouradnice = new GroupPanel();
      // Every offset and size is multiplied by DisplayMetrics.Factor so the layout scales; with a
      // factor of 2 the panel sits at x = 4.
      panLabSouradnice.Location = new Point(2 * DisplayMetrics.Factor, cr.Top + 2 * DisplayMetrics.Factor);
      panLabSouradnice.Size = new Size(cr.Width - 4 * DisplayMetrics.Factor, 90 * DisplayMetrics.Factor);
      cr = panLabSouradnice.ClientRectangle;

      labSouradnice = new CaptionLabel(true);
      labSouradnice.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
      labSouradnice.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      labSouradnice.Text = Strings.Get(3114);

      cboBranch = new AmountComboBox();
      cboBranch.Location = new Point(96 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
      cboBranch.Size = new System.Drawing.Size(cr.Width - 102 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      // The drop-down list shows at most five 24-unit rows before scrolling.
      cboBranch.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
      ArrayList foundBranches = new ArrayList();
      DisplayMetrics.GetLayerColumnName(NavigationForm.CurrLayer, foundBranches, false);
      for (int i = 0; i < foundBranches.Count; i++)
        cboBranch.Items.Add(foundBranches[i]);
      // Reads index 0, so the channel's list must hold at least one entry; if the stored type is
      // not among the items, IndexOf gives -1 and nothing is selected.
      cboBranch.SelectedIndex = cboBranch.Items.IndexOf(owner.Clock.Channel.lstSelectedInfos[0].selected_type);
      // Subscribed after the preselection, so setting SelectedIndex above does not clear the
      // fields or open the picker.
      cboBranch.SelectedIndexChanged += new EventHandler(pDlg_SelectedIndexChanged);

      txtAngleDistanceNoPoints = new CaptionLabel(true);
      txtAngleDistanceNoPoints.Location = new Point(6 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
      txtAngleDistanceNoPoints.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      txtAngleDistanceNoPoints.Text = Strings.Get(3133);
      string stationing = "";
      string distance = "";
      // For "12@345" stationing becomes "12" and distance "345"; with no '@' both stay empty.
      int iof = owner.Clock.Channel.lstSelectedInfos[0].msur_num.IndexOf('@');
      if (iof >= 0)
      {
        stationing = owner.Clock.Channel.lstSelectedInfos[0].msur_num.Substring(0, iof);
        distance = owner.Clock.Channel.lstSelectedInfos[0].msur_num.Substring(iof + 1);
      }

      txtStationing = new InputBox();
      txtStationing.Location = new Point(6 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
      txtStationing.Size = new Size(50 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      txtStationing.InputMode = ViewState.Digits;
      txtStationing.MaxLength = 4;
      txtStationing.CursorAtEnd = true;
      // The stored values are shown only when the stored branch was found in the list.
      if (cboBranch.SelectedIndex >= 0)
        txtStationing.Text = stationing;

      txtDistance = new DomainTextBox();
      txtDistance.Location = new Point(60 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
      txtDistance.Size = new Size(cr.Width - 66 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      txtDistance.InputMode = ViewState.Digits;
      txtDistance.CursorAtEnd = true;
      if (cboBranch.SelectedIndex >= 0)
        txtDistance.Text = distance;
      txtDistance.ButtonClick += new TouchTextBoxButtonEventHandler(btnNumericDn_ButtonClick);

      panLabSouradnice.Controls.Add(labSouradnice);
      panLabSouradnice.Controls.Add(cboBranch);
      panLabSouradnice.Controls.Add(txtAngleDistanceNoPoints);
      panLabSouradnice.Controls.Add(txtStationing);
      panLabSouradnice.Controls.Add(txtDistance);

      Controls.Add(panLabSouradnice);

      this.ResumeLayout();
    }

    /// <summary> Stlacen OK. </summary>
    void Form_MenuClicked(object sender, EventArgs e)
    {
      // Branch is checked first, then distance; an empty stationing is not rejected here.
      if (cboBranch.SelectedIndex < 0)
      {
        Logger.Show(Strings.Get(14590));
        cboBranch.Focus();
        return;
      }
      if (txtDistance.Text.Length == 0)
      {
        Logger.Show(Strings.Get(14637));
        txtDistance.Focus();
        return;
      }

      double dx, dy, dlat, dlon, De, Dn, Delat, Delon;
      bool plus = false;

      // Only the branch name and stationing are passed; the call yields a first point (dx, dy,
      // dlat, dlon), a second point (De, Dn, Delat, Delon) and the plus flag.
      if (ReportExporter.GetAngleDistance(NavigationForm.CurrLayer, cboBranch.Text, txtStationing.Text,
        out dx, out dy, out dlat, out dlon, out De, out Dn, out Delat, out Delon, out plus))
      {
        // Two-point case: both observations carry the same type and measure number, differing only
        // in position and angles.
        if (plus)
        {
          owner.Clock.Channel.InitSelections();
          Observation si = owner.Clock.Channel.AddSelectInfo();
          si.selected_type = cboBranch.Text;
          si.msur_num = txtStationing.Text + Strings.Get(1470) + txtDistance.Text;
          si.position_mm.E = dx;
          si.position_mm.N = dy;
          si.position_mm.Z = 0;
          si.angles.Dg = dlat;
          si.angles.Dl = dlon;
          si.user_preferences = true;
          si.keep_user_preferences = true;
          si = owner.Clock.Channel.AddSelectInfo();
          si.selected_type = cboBranch.Text;
          si.msur_num = txtStationing.Text + Strings.Get(1470) + txtDistance.Text;
          si.position_mm.E = De;
          si.position_mm.N = Dn;
          si.position_mm.Z = 0;
          si.angles.Dg = Delat;
          si.angles.Dl = Delon;
          si.user_preferences = true;
          si.keep_user_preferences = true;
          owner.Clock.Channel.bSelAngleDistance = true;
          owner.Clock.Channel.bSelAngleDistanceCgsTilt = false;
          // After UpdateSelected, plus is reassigned to whether SelDia lies within 0.01 of 1.0;
          // for example 0.995 keeps the pair, while 0.98 falls through to the single-point branch
          // below.
          bool b = owner.Clock.Channel.UpdateSelected(owner.Clock.Channel.lstSelectedInfos, null);
          plus = Geometry.AreEqual(owner.Clock.Channel.SelDia, 1.0, 0.01);
        }

        // Runs when GetAngleDistance gave no plus or the pair failed the SelDia check, rebuilding
        // the selections with only the first point.
        if (!plus)
        {
          owner.Clock.Channel.InitSelections();
          Observation si = owner.Clock.Channel.AddSelectInfo();
          si.selected_type = cboBranch.Text;
          si.msur_num = txtStationing.Text + Strings.Get(1470) + txtDistance.Text;
          si.position_mm.E = dx;
          si.position_mm.N = dy;
          si.position_mm.Z = 0;
          si.angles.Dg = dlat;
          si.angles.Dl = dlon;
          si.user_preferences = true;
          si.keep_user_preferences = true;
        }

        // The dialog closes only on this successful path.
        DialogResult = DialogResult.OK;
        Close();
        return;
      }

      // Reached only when GetAngleDistance returns false; the dialog stays open so the user can
      // correct the input.
      Logger.Show(Strings.Get(14678));
    }

    /// <summary> zmena vybrane spravcovske vrstvy. </summary>
    void pDlg_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Clearing first means values from the previous branch do not survive if the picker is
      // cancelled.
      txtStationing.Text = "";
      txtDistance.Text = "";
      btnNumericDn_ButtonClick(null, null);
    }

    /// <summary> edit control s UpDown. </summary>
    void btnNumericDn_ButtonClick(object sender, TouchTextBoxButtonEventArgs e)
    {
      // The wait cursor is set before the picker is built and is not reset in this method.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      DomainPickerDialog numForm = new DomainPickerDialog(
        DisplayMetrics.FindBranchByName(NavigationForm.CurrLayer, cboBranch.Text), cboBranch.Text, txtStationing.Text);

      // On cancel both fields keep their current text.
      if (NavigationForm.ShowModal(numForm) == DialogResult.OK)
      {
        txtStationing.Text = numForm.PNum;
        txtDistance.Text = numForm.MNum;
      }

      // The picker is disposed whether or not it returned OK.
      numForm.Dispose();
    }
  }
}
