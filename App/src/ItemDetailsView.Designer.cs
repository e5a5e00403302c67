namespace App
{
    internal sealed partial class ItemDetailsView
    {
        private void BuildLayout()
        {
            System.Drawing.Rectangle clientRect;
            touchPanelMain = CreateTouchPanel(clientRect = tabPageOne.ClientRectangle);
            tabPageOne.Controls.Add(touchPanelMain);
            tabPageOne.BackColor = DefaultBackground;
            topPanel = new GroupPanel();
            topPanel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, clientRect.Top + 2 * DisplayMetrics.Factor);
            topPanel.Size = new System.Drawing.Size(clientRect.Width - 4 * DisplayMetrics.Factor, 162 * DisplayMetrics.Factor);
            int offsetY;
            if (DisplayMetrics.IsPortrait)
            {
                offsetY = 30;
                topPanel.Caption = labelTexts[19];
            }
            else
            {
                offsetY = 6;
            }
            clientRect = topPanel.ClientRectangle;
            cardFront = new InputBox();
            cardFront.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, offsetY * DisplayMetrics.Factor);
            cardFront.Size = new System.Drawing.Size(clientRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            cardFront.Text = GetSystemDescription();
            cardFront.Enabled = false;
            cardFront.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            captionNear = new CaptionLabel(true);
            captionNear.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, (offsetY + 38) * DisplayMetrics.Factor);
            captionNear.Size = new System.Drawing.Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            captionNear.Text = labelTexts[20];
            boxNear = new CurveSeries(coordinates, captionNear);
            boxNear.Location = new System.Drawing.Point(106 * DisplayMetrics.Factor, (offsetY + 34) * DisplayMetrics.Factor);
            boxNear.Size = new System.Drawing.Size(clientRect.Width - 112 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            boxNear.Enabled = false;
            boxNear.Text = AppContext.Customer.SystemName;
            captionTop = new CaptionLabel(true);
            captionTop.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, (offsetY + 72) * DisplayMetrics.Factor);
            captionTop.Size = new System.Drawing.Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            captionTop.Text = labelTexts[21];
            labelTop = new ValueField(captionTop);
            labelTop.Location = new System.Drawing.Point(106 * DisplayMetrics.Factor, (offsetY + 68) * DisplayMetrics.Factor);
            labelTop.Size = new System.Drawing.Size(clientRect.Width - 112 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            labelTop.DisplayFormat = AppContext.Profile.Headings.Fixed;
            ((IValueEditor)labelTop).Decimals = (int)AppContext.Profile.Metrics.HeightDecimals;
            labelTop.Enabled = false;
            ((IValueEditor)labelTop).Value = (double)AppContext.Customer.Elevation;
            imageButtonNext = new Resco.Controls.OutlookControls.ImageButton();
            DisplayMetrics.ApplyButtonStyle(imageButtonNext);
            imageButtonNext.Location = new System.Drawing.Point((clientRect.Width - imageButtonNext.Width) / 2, (offsetY + 102) * DisplayMetrics.Factor);
            imageButtonNext.Click += imageButtonNext_Click;
            imageButtonNext.Text = labelTexts[26];
            imageButtonNext.Checked = true;
            topPanel.Height = imageButtonNext.Top + 30 * DisplayMetrics.Factor;
            if (DisplayMetrics.Mode == DeviceModel.GF)
            {
                System.Drawing.Rectangle clientRect1 = topPanel.ClientRectangle;
                int width = (clientRect1.Width - 12 * DisplayMetrics.Factor) / 3;
                captionNear.Width = width;
                boxNear.Left = captionNear.Right;
                boxNear.Width = topPanel.ClientRectangle.Width - 6 * DisplayMetrics.Factor - boxNear.Left;
                captionTop.Width = captionNear.Width;
                labelTop.Left = boxNear.Left;
                labelTop.Width = boxNear.Width;
            }
            topPanel.Controls.Add(cardFront);
            topPanel.Controls.Add(captionNear);
            topPanel.Controls.Add(boxNear);
            topPanel.Controls.Add(captionTop);
            topPanel.Controls.Add(labelTop);
            topPanel.Controls.Add(imageButtonNext);
            bottomPanel = new GroupPanel();
            bottomPanel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, topPanel.Bottom + 4 * DisplayMetrics.Factor);
            bottomPanel.Size = new System.Drawing.Size(topPanel.Width, 128 * DisplayMetrics.Factor);
            bottomPanel.Caption = labelTexts[118];
            captionFirst = new CaptionLabel(true);
            captionFirst.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 34 * DisplayMetrics.Factor);
            captionFirst.Size = new System.Drawing.Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            if (AppContext.Profile.Translations.SwapAxes)
            {
                captionFirst.Text = AppContext.Profile.Translations.YLabel;
            }
            else
            {
                captionFirst.Text = AppContext.Profile.Translations.XLabel;
            }
            fieldFirst = new ValueField(captionFirst);
            fieldFirst.Location = new System.Drawing.Point(106 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
            fieldFirst.Size = new System.Drawing.Size(clientRect.Width - 112 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            fieldFirst.DisplayFormat = AppContext.Profile.Headings.Fixed;
            ((IValueEditor)fieldFirst).Decimals = (int)AppContext.Profile.Metrics.CoordinateDecimals;
            fieldFirst.Enabled = false;
            captionSecond = new CaptionLabel(true);
            captionSecond.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 68 * DisplayMetrics.Factor);
            captionSecond.Size = new System.Drawing.Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            if (AppContext.Profile.Translations.SwapAxes)
            {
                captionSecond.Text = AppContext.Profile.Translations.XLabel;
            }
            else
            {
                captionSecond.Text = AppContext.Profile.Translations.YLabel;
            }
            fieldSecond = new ValueField(captionSecond);
            fieldSecond.Location = new System.Drawing.Point(106 * DisplayMetrics.Factor, 64 * DisplayMetrics.Factor);
            fieldSecond.Size = new System.Drawing.Size(clientRect.Width - 112 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            fieldSecond.DisplayFormat = AppContext.Profile.Headings.Fixed;
            ((IValueEditor)fieldSecond).Decimals = (int)AppContext.Profile.Metrics.CoordinateDecimals;
            fieldSecond.Enabled = false;
            captionRotation = new CaptionLabel(true);
            captionRotation.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 102 * DisplayMetrics.Factor);
            captionRotation.Size = new System.Drawing.Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            captionRotation.Text = AppContext.Profile.Translations.RotationLabel;
            fieldRotation = new ValueField(captionRotation);
            fieldRotation.Location = new System.Drawing.Point(106 * DisplayMetrics.Factor, 98 * DisplayMetrics.Factor);
            fieldRotation.Size = new System.Drawing.Size(clientRect.Width - 112 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            fieldRotation.DisplayFormat = AppContext.Profile.Headings.Fixed;
            ((IValueEditor)fieldRotation).Decimals = (int)AppContext.Profile.Metrics.HeightDecimals;
            fieldRotation.Enabled = false;
            if (AppContext.Profile.Translations.SwapAxes)
            {
                ((IValueEditor)fieldFirst).Value = AppContext.Customer.Choices.Y;
                ((IValueEditor)fieldSecond).Value = AppContext.Customer.Choices.X;
            }
            else
            {
                ((IValueEditor)fieldFirst).Value = AppContext.Customer.Choices.X;
                ((IValueEditor)fieldSecond).Value = AppContext.Customer.Choices.Y;
            }
            if (AppContext.Customer.Choices.Extras.IsUsed)
                ((IValueEditor)fieldRotation).Value = AppContext.Customer.Choices.Extras.Value;
            else
                fieldRotation.Text = "Použité transformace nevyužívají rotace.";
            if (!DisplayMetrics.IsPortrait)
            {
                int xWidth = 0;
                int yWidth = 0;
                int xLeft = 0;
                int yLeft = 0;
                if (DisplayMetrics.Mode == DeviceModel.GF)
                {
                    xWidth = 138;
                    yWidth = 98;
                    xLeft = 148;
                    yLeft = 291;
                }
                else
                {
                    xWidth = 110;
                    yWidth = 78;
                    xLeft = 118;
                    yLeft = 232;
                }
                captionFirst.Top = 30 * DisplayMetrics.Factor;
                captionFirst.Width = xWidth * DisplayMetrics.Factor;
                captionFirst.Left = 4 * DisplayMetrics.Factor;
                captionFirst.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                captionSecond.Top = 30 * DisplayMetrics.Factor;
                captionSecond.Width = xWidth * DisplayMetrics.Factor;
                captionSecond.Left = xLeft * DisplayMetrics.Factor;
                captionSecond.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                captionRotation.Top = 30 * DisplayMetrics.Factor;
                captionRotation.Width = yWidth * DisplayMetrics.Factor;
                captionRotation.Left = yLeft * DisplayMetrics.Factor;
                captionRotation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                fieldFirst.Width = captionFirst.Width;
                fieldFirst.Left = captionFirst.Left;
                fieldFirst.Top = 48 * DisplayMetrics.Factor;
                fieldSecond.Width = captionSecond.Width;
                fieldSecond.Left = captionSecond.Left;
                fieldSecond.Top = fieldFirst.Top;
                fieldRotation.Width = captionRotation.Width;
                fieldRotation.Left = captionRotation.Left;
                fieldRotation.Top = fieldFirst.Top;
                bottomPanel.Height = 78 * DisplayMetrics.Factor;
            }
            bottomPanel.Controls.Add(captionFirst);
            bottomPanel.Controls.Add(fieldFirst);
            bottomPanel.Controls.Add(captionSecond);
            bottomPanel.Controls.Add(fieldSecond);
            bottomPanel.Controls.Add(captionRotation);
            bottomPanel.Controls.Add(fieldRotation);
            touchPanelMain.Controls.Add(topPanel);
            touchPanelMain.Controls.Add(bottomPanel);
            FinishLayout(touchPanelMain);
        }
    }
}
