using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
	public sealed class MeasureDialog : ScreenBase
	{
		private Resco.Controls.CommonControls.TouchPanel touchPanel;

		private GroupPanel groupPanel;

		public PictureBox PreviewBox;

		private CaptionLabel offsetLabel;

		private CaptionLabel slopeLabel;

		private CaptionLabel resultLabel;

		private ValueField offsetField;

		private ValueField slopeField;

		private ValueField resultField;

		private DataImporter importer;

		private double initialDistance;

		private string[] strings;

		public MeasureDialog(DataImporter importer, double distance)
		{
			this.importer = importer;
			this.initialDistance = distance;
			// Loaded before InitializeComponent, which reads entries 0 to 5 for the caption,
			// buttons and labels.
			this.strings = ResourceStrings.GetStrings(170);
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Caption = this.strings[0];
			this.LeftButtonText = this.strings[1];
			this.ShowRightButton = true;
			this.ShowMenuButton = false;
			this.ShowInputPanel = false;
			this.RightButtonText = this.strings[2];
			this.LeftButtonClick += new EventHandler(this.OnCancel);
			this.RightButtonClick += new EventHandler(this.OnOk);
			Rectangle rectangle = this.ContentBounds;
			this.touchPanel = this.CreateTouchPanel(rectangle);
			this.RegisterScrollPanel(this.touchPanel);
			this.touchPanel.BackColor = ScreenBase.DefaultBackground;
			this.groupPanel = new GroupPanel();
			this.PreviewBox = new PictureBox();
			this.PreviewBox.Image = ImageResources4.MeasureImage;
			this.PreviewBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.offsetLabel = new CaptionLabel(true);
			this.offsetLabel.Text = this.strings[3];
			this.offsetField = new ValueField(this.offsetLabel);
			this.offsetField.Unit = this.importer.Items2.Headings.LengthUnit;
			((IValueEditor)this.offsetField).Decimals = (int)this.importer.Items2.Metrics.LengthDecimals;
			((IValueEditor)this.offsetField).Value = 0.15;
			this.offsetField.Validated += new EventHandler(this.OnValueValidated);
			this.slopeLabel = new CaptionLabel(true);
			this.slopeLabel.Text = this.strings[4];
			this.slopeField = new ValueField(this.slopeLabel);
			this.slopeField.Unit = this.importer.Items2.Headings.LengthUnit;
			((IValueEditor)this.slopeField).Decimals = (int)this.importer.Items2.Metrics.LengthDecimals;
			((IValueEditor)this.slopeField).Value = Math.Sqrt(Math.Pow(this.initialDistance, 2.0) + Math.Pow(((IValueEditor)this.offsetField).Value, 2.0));
			this.slopeField.Validated += new EventHandler(this.OnValueValidated);
			this.resultLabel = new CaptionLabel(true);
			this.resultLabel.Text = this.strings[5];
			this.resultField = new ValueField(this.resultLabel);
			this.resultField.Unit = this.importer.Items2.Headings.LengthUnit;
			((IValueEditor)this.resultField).Decimals = (int)this.importer.Items2.Metrics.LengthDecimals;
			((IValueEditor)this.resultField).Value = this.initialDistance;
			this.resultField.Enabled = false;
			if (DisplayMetrics.IsPortrait)
			{
				this.groupPanel.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				this.groupPanel.Size = new Size(rectangle.Width - 4 * DisplayMetrics.Factor, 277 * DisplayMetrics.Factor);
				rectangle = this.groupPanel.ClientRectangle;
				int num = 9;
				this.offsetLabel.Location = new Point(6 * DisplayMetrics.Factor, num * DisplayMetrics.Factor);
				this.offsetLabel.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.offsetField.Location = new Point(rectangle.Width - 81 * DisplayMetrics.Factor, (num - 4) * DisplayMetrics.Factor);
				this.offsetField.Size = new Size(75 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				num += 34;
				this.slopeLabel.Location = new Point(6 * DisplayMetrics.Factor, num * DisplayMetrics.Factor);
				this.slopeLabel.Size = new Size(115 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.slopeField.Location = new Point(rectangle.Width - 81 * DisplayMetrics.Factor, (num - 4) * DisplayMetrics.Factor);
				this.slopeField.Size = new Size(75 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				num += 34;
				this.resultLabel.Location = new Point(6 * DisplayMetrics.Factor, num * DisplayMetrics.Factor);
				this.resultLabel.Size = new Size(145 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.resultField.Location = new Point(rectangle.Width - 81 * DisplayMetrics.Factor, (num - 4) * DisplayMetrics.Factor);
				this.resultField.Size = new Size(75 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				num += 34;
				this.PreviewBox.Location = new Point((rectangle.Width - 4 * DisplayMetrics.Factor) / 2 - 62 * DisplayMetrics.Factor, num * DisplayMetrics.Factor);
				this.PreviewBox.Size = new Size(126 * DisplayMetrics.Factor, 160 * DisplayMetrics.Factor);
			}
			else
			{
				this.PreviewBox.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				this.PreviewBox.Size = new Size(126 * DisplayMetrics.Factor, 150 * DisplayMetrics.Factor);
				this.groupPanel.Location = new Point(130 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				this.groupPanel.Size = new Size(rectangle.Width - 132 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
				rectangle = this.groupPanel.ClientRectangle;
				int num2 = 10;
				this.offsetLabel.Location = new Point(4 * DisplayMetrics.Factor, num2 * DisplayMetrics.Factor);
				this.offsetLabel.Size = new Size(113 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.offsetField.Location = new Point(rectangle.Width - 71 * DisplayMetrics.Factor, (num2 - 4) * DisplayMetrics.Factor);
				this.offsetField.Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				num2 += 34;
				this.slopeLabel.Location = new Point(4 * DisplayMetrics.Factor, num2 * DisplayMetrics.Factor);
				this.slopeLabel.Size = new Size(113 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.slopeField.Location = new Point(rectangle.Width - 71 * DisplayMetrics.Factor, (num2 - 4) * DisplayMetrics.Factor);
				this.slopeField.Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				num2 += 34;
				this.resultLabel.Location = new Point(4 * DisplayMetrics.Factor, num2 * DisplayMetrics.Factor);
				this.resultLabel.Size = new Size(113 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.resultField.Location = new Point(rectangle.Width - 71 * DisplayMetrics.Factor, (num2 - 4) * DisplayMetrics.Factor);
				this.resultField.Size = new Size(65 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			}
			this.groupPanel.Controls.Add(this.offsetLabel);
			this.groupPanel.Controls.Add(this.offsetField);
			this.groupPanel.Controls.Add(this.slopeLabel);
			this.groupPanel.Controls.Add(this.slopeField);
			this.groupPanel.Controls.Add(this.resultLabel);
			this.groupPanel.Controls.Add(this.resultField);
			if (DisplayMetrics.IsPortrait)
			{
				this.groupPanel.Controls.Add(this.PreviewBox);
			}
			if (!DisplayMetrics.IsPortrait)
			{
				this.touchPanel.Controls.Add(this.PreviewBox);
			}
			this.touchPanel.Controls.Add(this.groupPanel);
			base.Controls.Add(this.touchPanel);
			this.AttachScrollHandler(this.touchPanel);
		}

		private void OnOk(object sender, EventArgs e)
		{
			// Recomputes before closing so that Distance matches the final slope and offset
			// values.
			this.Recalculate();
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void OnValueValidated(object sender, EventArgs e)
		{
			this.Recalculate();
		}

		/// <summary>
		/// Recovers the horizontal distance from slope and offset by Pythagoras, the inverse of how
		/// the slope field is first filled: distance 2 with offset 0.15 gives slope about 2.0056,
		/// which yields 2 again.
		/// </summary>
		private void Recalculate()
		{
			// If the offset is at least as long as the slope, the difference is zero or negative,
			// and the result is set to 0 instead of taking a root.
			if (Math.Pow(((IValueEditor)this.slopeField).Value, 2.0) - Math.Pow(((IValueEditor)this.offsetField).Value, 2.0) > 0.0)
			{
				((IValueEditor)this.resultField).Value = Math.Sqrt(Math.Pow(((IValueEditor)this.slopeField).Value, 2.0) - Math.Pow(((IValueEditor)this.offsetField).Value, 2.0));
				return;
			}
			((IValueEditor)this.resultField).Value = 0.0;
		}

		public double Distance
		{
			get
			{
				return ((IValueEditor)this.resultField).Value;
			}
		}
	}
}
