/*
 * Builds a dialog that collects three lengths (u, v and alt), each paired with a toggle that flips
 * its sign and switches its caption, and shows a small schematic preview of the result. The
 * constructor loads the captions and the document, fixes the direction from the reversed flag,
 * then builds the controls. Any edit or toggle change calls ZoomPreview, and the preview's paint
 * callbacks draw lines and points using only the signs of the values. The action button closes the
 * dialog with OK, after which the caller reads the signed results through GetValues.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App {
	internal sealed class PlotDialog : ScreenBase {
		// Instance Fields
		private GroupPanel groupPanel;

		private CaptionLabel uLabel;

		private ValueField uBox;

		private Axis uAxis;

		private CaptionLabel vLabel;

		private ValueField vBox;

		private Axis vAxis;

		private CaptionLabel altLabel;

		private ValueField altBox;

		private PeerHandle altToggle;

		private ItemListView preview;

		private DocumentModel document;

		/// <summary>
		/// Holds 1 or -1, set once in the constructor. It scales u and v in GetValues and mirrors
		/// the preview along y.
		/// </summary>
		private int direction;

		/// <summary>
		/// Indices 0 to 7 are read: the title, the action text, three default captions, and three
		/// alternate captions used when a toggle is cleared.
		/// </summary>
		private string[] texts;

		// Methods
		public PlotDialog(bool reversed) {
			// texts and document must be set before InitializeComponent, which reads captions from
			// texts and builds the preview from document.
			this.texts = ResourceStrings.GetStrings(88);
			this.document = NavigationForm.Instance.Project.Document;
			if (reversed) {
				this.direction = -1;
			} else {
				this.direction = 1;
			}
			this.InitializeComponent();
		} //PlotDialog

		/// <summary>
		/// Controls are first placed for portrait, with every offset scaled by
		/// DisplayMetrics.Factor. In landscape the labels narrow to 60 units, the group panel takes
		/// the full content height, and the preview moves to the right of the toggles. For example,
		/// with Factor 2 a label is 160 pixels wide in portrait and 120 in landscape.
		/// </summary>
		private void InitializeComponent() {
			base.SuspendLayout();
			base.Title = this.texts[0];
			base.ShowAction = true;
			base.ActionText = this.texts[1];
			base.ActionClick += new EventHandler(this.OnAction);
			this.BackColor = ScreenBase.DefaultBackground;
			Rectangle rectangle;
			rectangle = base.ContentBounds;
			this.groupPanel = new GroupPanel();
			((Control)this.groupPanel).Location = new Point(2 * DisplayMetrics.Factor, rectangle.Top + 2 * DisplayMetrics.Factor);
			((Control)this.groupPanel).Size = new Size(rectangle.Width - 4 * DisplayMetrics.Factor, 226 * DisplayMetrics.Factor);
			this.groupPanel.SetCaptionHeight(35 * DisplayMetrics.Factor);
			rectangle = ((Control)this.groupPanel).ClientRectangle;
			this.uLabel = new CaptionLabel(true);
			((Control)this.uLabel).Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
			((Control)this.uLabel).Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			((Control)this.uLabel).Text = this.texts[2];
			this.uBox = new ValueField((Label)this.uLabel);
			((Control)this.uBox).Location = new Point(86 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
			((Control)this.uBox).Size = new Size(78 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			this.uBox.Unit = NavigationForm.Instance.Project.Document.UnitSettings.LengthUnit;
			((IValueEditor)this.uBox).Decimals = (int)NavigationForm.Instance.Project.Document.Precision.LengthDecimals;
			((IValueEditor)this.uBox).Minimum = 0.000000000000000;
			((IValueEditor)this.uBox).UseMinimum = true;
			((Control)this.uBox).TextChanged += new EventHandler(this.ValueBox_TextChanged);
			this.uAxis = new Axis();
			this.uAxis.ShowAsButton = true;
			((Control)this.uAxis).Location = new Point(rectangle.Width - 69 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
			((Control)this.uAxis).Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			((Control)this.uAxis).Text = "";
			((ICheckable)this.uAxis).Checked = true;
			((ICheckable)this.uAxis).CheckedChanged += new EventHandler(this.UAxis_CheckedChanged);
			this.vLabel = new CaptionLabel(true);
			((Control)this.vLabel).Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
			((Control)this.vLabel).Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			((Control)this.vLabel).Text = this.texts[3];
			this.vBox = new ValueField((Label)this.uLabel);
			((Control)this.vBox).Location = new Point(86 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
			((Control)this.vBox).Size = new Size(78 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			this.vBox.Unit = NavigationForm.Instance.Project.Document.UnitSettings.LengthUnit;
			((IValueEditor)this.vBox).Decimals = (int)NavigationForm.Instance.Project.Document.Precision.LengthDecimals;
			((IValueEditor)this.vBox).Minimum = 0.000000000000000;
			((IValueEditor)this.vBox).UseMinimum = true;
			((Control)this.vBox).TextChanged += new EventHandler(this.ValueBox_TextChanged);
			this.vAxis = new Axis();
			this.vAxis.ShowAsButton = true;
			((Control)this.vAxis).Location = new Point(rectangle.Width - 69 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
			((Control)this.vAxis).Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			((Control)this.vAxis).Text = "";
			((ICheckable)this.vAxis).Checked = true;
			((ICheckable)this.vAxis).CheckedChanged += new EventHandler(this.VAxis_CheckedChanged);
			this.altLabel = new CaptionLabel(true);
			((Control)this.altLabel).Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
			((Control)this.altLabel).Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			((Control)this.altLabel).Text = this.texts[4];
			this.altBox = new ValueField((Label)this.uLabel);
			((Control)this.altBox).Location = new Point(86 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
			((Control)this.altBox).Size = new Size(78 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			this.altBox.Unit = NavigationForm.Instance.Project.Document.UnitSettings.LengthUnit;
			((IValueEditor)this.altBox).Decimals = (int)NavigationForm.Instance.Project.Document.Precision.LengthDecimals;
			((IValueEditor)this.altBox).Minimum = 0.000000000000000;
			((IValueEditor)this.altBox).UseMinimum = true;
			((Control)this.altBox).TextChanged += new EventHandler(this.ValueBox_TextChanged);
			this.altToggle = new PeerHandle();
			this.altToggle.ShowAsButton = true;
			((Control)this.altToggle).Location = new Point(rectangle.Width - 69 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
			((Control)this.altToggle).Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			((Control)this.altToggle).Text = "";
			((ICheckable)this.altToggle).Checked = true;
			((ICheckable)this.altToggle).CheckedChanged += new EventHandler(this.AltToggle_CheckedChanged);
			this.preview = new ItemListView(this.document.UnitSettings.LengthUnit, this.document.Display.Scheme);
			this.preview.ShowScrollBars = false;
			this.preview.ShowGrid = false;
			((Control)this.preview).Location = new Point(DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
			((Control)this.preview).Size = new Size(rectangle.Width - 2 * DisplayMetrics.Factor, 120 * DisplayMetrics.Factor);
			this.preview.PaintLines += new CallbackQueue(this.Preview_PaintLines);
			this.preview.PaintPoints += new CallbackQueue(this.Preview_PaintPoints);
			this.preview.RefreshPoints += new CallbackQueue(this.Preview_RefreshPoints);
			this.preview.AllowPan = false;
			((Control)this.preview).Enabled = false;
			if (!DisplayMetrics.IsPortrait) {
				((Control)this.uLabel).Width = 60 * DisplayMetrics.Factor;
				((Control)this.uBox).Left = 66 * DisplayMetrics.Factor;
				((Control)this.uAxis).Left = ((Control)this.uBox).Right + 4 * DisplayMetrics.Factor;
				((Control)this.vLabel).Width = ((Control)this.uLabel).Width;
				((Control)this.vBox).Left = ((Control)this.uBox).Left;
				((Control)this.vAxis).Left = ((Control)this.uAxis).Left;
				((Control)this.altLabel).Width = ((Control)this.uLabel).Width;
				((Control)this.altBox).Left = ((Control)this.uBox).Left;
				((Control)this.altToggle).Left = ((Control)this.uAxis).Left;
				((Control)this.groupPanel).Height = base.ContentBounds.Height - 8 * DisplayMetrics.Factor;
				rectangle = ((Control)this.groupPanel).ClientRectangle;
				((Control)this.preview).Location = new Point(((Control)this.uAxis).Right + 4 * DisplayMetrics.Factor, ((Control)this.uBox).Top);
				((Control)this.preview).Size = new Size(rectangle.Width - 2 * DisplayMetrics.Factor - ((Control)this.preview).Left, rectangle.Height - 2 * DisplayMetrics.Factor - ((Control)this.preview).Top);
			}
			((Control)this.groupPanel).Controls.Add((Control)this.uLabel);
			((Control)this.groupPanel).Controls.Add((Control)this.uBox);
			((Control)this.groupPanel).Controls.Add((Control)this.uAxis);
			((Control)this.groupPanel).Controls.Add((Control)this.vLabel);
			((Control)this.groupPanel).Controls.Add((Control)this.vBox);
			((Control)this.groupPanel).Controls.Add((Control)this.vAxis);
			((Control)this.groupPanel).Controls.Add((Control)this.altLabel);
			((Control)this.groupPanel).Controls.Add((Control)this.altBox);
			((Control)this.groupPanel).Controls.Add((Control)this.altToggle);
			((Control)this.groupPanel).Controls.Add((Control)this.preview);
			base.Controls.Add((Control)this.groupPanel);
			base.Load += new EventHandler(this.PlotDialog_Load);
			base.Closed += new EventHandler(this.PlotDialog_Closed);
			base.ResumeLayout();
		} //InitializeComponent

		/// <summary>
		/// All three value boxes share this handler, so any keystroke in them rezooms the preview.
		/// </summary>
		private void ValueBox_TextChanged(object sender, EventArgs e) {
			this.ZoomPreview();
		} //ValueBox_TextChanged

		/// <summary>
		/// Each toggle swaps its caption between a pair of resource strings and redraws the
		/// preview.
		/// </summary>
		private void AltToggle_CheckedChanged(object sender, EventArgs e) {
			if (((ICheckable)this.altToggle).Checked) {
				((Control)this.altLabel).Text = this.texts[4];
			} else {
				((Control)this.altLabel).Text = this.texts[5];
			}
			this.ZoomPreview();
		} //AltToggle_CheckedChanged

		/// <summary>
		/// Checked shows texts[3]; cleared shows texts[6].
		/// </summary>
		private void VAxis_CheckedChanged(object sender, EventArgs e) {
			if (((ICheckable)this.vAxis).Checked) {
				((Control)this.vLabel).Text = this.texts[3];
			} else {
				((Control)this.vLabel).Text = this.texts[6];
			}
			this.ZoomPreview();
		} //VAxis_CheckedChanged

		/// <summary>
		/// Checked shows texts[2]; cleared shows texts[7].
		/// </summary>
		private void UAxis_CheckedChanged(object sender, EventArgs e) {
			if (((ICheckable)this.uAxis).Checked) {
				((Control)this.uLabel).Text = this.texts[2];
			} else {
				((Control)this.uLabel).Text = this.texts[7];
			}
			this.ZoomPreview();
		} //UAxis_CheckedChanged

		/// <summary>
		/// Only the dialog result is set here. The values stay in the controls until the caller
		/// reads them with GetValues.
		/// </summary>
		private void OnAction(object sender, EventArgs e) {
			base.DialogResult = DialogResult.OK;
			base.Close();
		} //OnAction

		private void PlotDialog_Load(object sender, EventArgs e) {
			bool flag;
			// The focus result is not used. The preview is zoomed here, once the controls exist
			// and have their sizes.
			flag = ((Control)this.uBox).Focus();
			this.ZoomPreview();
		} //PlotDialog_Load

		private void PlotDialog_Closed(object sender, EventArgs e) {
			// The preview is released when the screen closes.
			if (this.preview != null) {
				this.preview.Release();
			}
		} //PlotDialog_Closed

		/// <summary>
		/// Returns the signed offsets. A cleared axis toggle negates u or v, and direction then
		/// flips both. For example, u entered as 5 with uAxis cleared and direction -1 gives (0 -
		/// 5) * -1 = 5. The height ignores direction and only follows altToggle.
		/// </summary>
		public void GetValues(out double u, out double v, out double alt) {
			if (((ICheckable)this.uAxis).Checked) {
				u = ((IValueEditor)this.uBox).Value * (double)this.direction;
			} else {
				u = (0.000000000000000 - ((IValueEditor)this.uBox).Value) * (double)this.direction;
			}
			if (((ICheckable)this.vAxis).Checked) {
				v = ((IValueEditor)this.vBox).Value * (double)this.direction;
			} else {
				v = (0.000000000000000 - ((IValueEditor)this.vBox).Value) * (double)this.direction;
			}
			if (((ICheckable)this.altToggle).Checked) {
				alt = ((IValueEditor)this.altBox).Value;
				return;
			}
			// For example, alt entered as 2 with altToggle cleared gives -2 for either direction.
			alt = 0.000000000000000 - ((IValueEditor)this.altBox).Value;
		} //GetValues

		/// <summary>
		/// The preview uses fixed schematic units, not the entered lengths. Only the sign of each
		/// offset matters. A value of 0 or less gives sign 0, so that leg collapses onto the
		/// baseline.
		/// </summary>
		private void Preview_PaintLines() {
			double uSign;
			if (((IValueEditor)this.uBox).Value > 0.000000000000000) {
				if (((ICheckable)this.uAxis).Checked) {
					uSign = 1.000000000000000;
				} else {
					uSign = -1.000000000000000;
				}
			} else {
				uSign = 0.000000000000000;
			}
			double vSign;
			if (((IValueEditor)this.vBox).Value > 0.000000000000000) {
				if (((ICheckable)this.vAxis).Checked) {
					vSign = 1.000000000000000;
				} else {
					vSign = -1.000000000000000;
				}
			} else {
				vSign = 0.000000000000000;
			}
			bool v;
			// This is the reference line. With direction 1 it ends at y = 5. With direction -1 it
			// ends at y = -5.
			v = this.preview.DrawLine(0.000000000000000, 0.000000000000000, 0.000000000000000, 0.000000000000000, 5.000000000000000 * (double)this.direction, 0.000000000000000, (short)7, 0, 1, 1f, UpdateMode.None);
			bool v2;
			// This baseline runs from the origin along y. uSign is not scaled by direction, so
			// with direction -1 and uSign 1 it ends at y = -2.
			v2 = this.preview.DrawLine(0.000000000000000, 0.000000000000000, 0.000000000000000, 0.000000000000000, 3.000000000000000 * (double)this.direction + uSign, 0.000000000000000, (short)7, 0, 2, 1f, UpdateMode.None);
			bool v3;
			// This is the perpendicular leg. With direction 1, uSign 1 and vSign -1, it runs from
			// (0, 4) to (-1, 4).
			v3 = this.preview.DrawLine(0.000000000000000, 3.000000000000000 * (double)this.direction + uSign, 0.000000000000000, vSign, 3.000000000000000 * (double)this.direction + uSign, 0.000000000000000, (short)7, 0, 2, 1f, UpdateMode.None);
		} //Preview_PaintLines

		/// <summary>
		/// A refresh redraws the points with the same code as a full paint.
		/// </summary>
		private void Preview_RefreshPoints() {
			this.Preview_PaintPoints();
		} //Preview_RefreshPoints

		/// <summary>
		/// The sign rules here must match Preview_PaintLines so the target sits at the end of the
		/// drawn leg.
		/// </summary>
		private void Preview_PaintPoints() {
			double uSign;
			if (((IValueEditor)this.uBox).Value > 0.000000000000000) {
				if (((ICheckable)this.uAxis).Checked) {
					uSign = 1.000000000000000;
				} else {
					uSign = -1.000000000000000;
				}
			} else {
				uSign = 0.000000000000000;
			}
			double vSign;
			if (((IValueEditor)this.vBox).Value > 0.000000000000000) {
				if (((ICheckable)this.vAxis).Checked) {
					vSign = 1.000000000000000;
				} else {
					vSign = -1.000000000000000;
				}
			} else {
				vSign = 0.000000000000000;
			}
			short num;
			num = 0;
			bool v;
			// The station marker sits at the origin, where both drawn lines start.
			v = this.preview.DrawPoint(0.000000000000000, 0.000000000000000, 0.000000000000000, "", "", default(Measurement), 0, (short)0, 0, 0, UpdateMode.None, DrawMode.Station, false, ref num);
			// num is passed by ref and may be changed by each call, so it is reset to 0 before
			// every point.
			num = 0;
			bool v2;
			// The arrow is placed on the reference line at 2.75 along the current direction.
			v2 = this.preview.DrawPoint(0.000000000000000, 2.75 * (double)this.direction, 0.000000000000000, "", "", default(Measurement), 0, (short)0, 0, 0, UpdateMode.None, DrawMode.Arrow, false, ref num);
			num = 0;
			bool v3;
			// The target is placed at (vSign, 3 * direction + uSign). For example, with direction
			// 1, u equal to 0 and v positive with vAxis checked, it lands at (1, 3).
			v3 = this.preview.DrawPoint(vSign, 3.000000000000000 * (double)this.direction + uSign, 0.000000000000000, "", "", default(Measurement), 0, (short)0, 0, 0, UpdateMode.None, DrawMode.Target, false, ref num);
		} //Preview_PaintPoints

		/// <summary>
		/// The extents are fixed and do not depend on the entered values. With direction 1, y spans
		/// -0.5 to 4.5, which covers the target at 3 ± 1. For negative direction the box is
		/// mirrored.
		/// </summary>
		private void ZoomPreview() {
			if (this.direction > 0) {
				this.preview.ZoomToExtent(-2.000000000000000, -0.500000000000000, 0.000000000000000, 2d, 4.500000000000000, 0.000000000000000, true, true);
				return;
			}
			// The x bounds are swapped (2 to -2), and y spans -4.5 to 0.5, so the reversed preview
			// still frames the station and the target.
			this.preview.ZoomToExtent(2d, -4.500000000000000, 0.000000000000000, -2.000000000000000, 0.500000000000000, 0.000000000000000, true, true);
		} //ZoomPreview
	}
}
