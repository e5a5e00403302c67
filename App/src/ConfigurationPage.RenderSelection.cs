/*
 * Draws a live preview of the page's settings onto host. The combo box's SelectedIndex picks one
 * of four drawing modes, and the tab control's SelectedIndex sets how much gets drawn. Each mode
 * draws marks around the first figure's shape and adds the second figure's marks once the tab
 * index reaches 1. At tab index 2 and above, with headerEnabled set, it also places text labels at
 * the leftPage and endRange positions. Geometry helpers turn centers, angles and signed offsets
 * into end points for rays and parallel guide lines, and only a branch's closing DrawText passes
 * UpdateMode.Immediate with a true flag.
 */
namespace App
{
    using System;
    using Resco.Controls.AdvancedComboBox;

    internal sealed partial class ConfigurationPage : ScreenBase
    {
        /// <summary>
        /// The method assigns no fields itself and only issues draw calls. A combo index outside 0
        /// to 3 draws nothing. The tab index works as a threshold, so index 2 also draws everything
        /// that index 1 draws.
        /// </summary>
        private void RenderSelection()
        {
            // Mode 0 marks each figure with a circle around its shape's center, using FirstRadius
            // or SecondRadius, and then draws the shape after the circle.
            if (((AdvancedComboBox)this.comboBox).SelectedIndex == 0)
            {
                // With no first shape the first figure is skipped entirely, yet the second figure
                // and the labels below can still be drawn.
                if (this.firstFigure.Shape != null)
                    this.host.DrawCircle(this.firstFigure.Shape.Center.X, this.firstFigure.Shape.Center.Y, 0.0, this.FirstRadius, 0, 0, 2, 1f, UpdateMode.Deferred);
                if (this.firstFigure.Shape != null)
                {
                    this.firstFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                }
                // Tab index 1 or higher adds the second figure, drawn the same way with
                // SecondRadius.
                if (this.tabControl.SelectedIndex >= 1)
                {
                    if (this.secondFigure.Shape != null)
                        this.host.DrawCircle(this.secondFigure.Shape.Center.X, this.secondFigure.Shape.Center.Y, 0.0, this.SecondRadius, 0, 0, 2, 1f, UpdateMode.Deferred);
                    if (this.secondFigure.Shape != null)
                    {
                        this.secondFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                    }
                }
                // With headerEnabled and isLocked both set, two texts are drawn, one at leftPage
                // and one at endRange. With headerEnabled alone, one text is drawn at leftPage,
                // and with headerEnabled clear, none.
                if (this.tabControl.SelectedIndex >= 2)
                {
                    // status is reset to 0 before each DrawText because it is passed by ref and
                    // the call can write to it; its value is not read afterwards here.
                    short status;
                    if (this.headerEnabled && this.isLocked)
                    {
                        // isInside only decides which of the two labels is drawn last: that one is
                        // the Immediate call with the true flag, and the other is Deferred with
                        // false. Both use leftPage.Style, so only position and angle come from
                        // endRange.
                        if (this.isInside)
                        {
                            status = 0;
                            this.host.DrawText(this.endRange.X, this.endRange.Y, this.endRange.Style.Angle, this.texts[32], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Deferred, FillMode.None, false, ref status);
                            status = 0;
                            this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[31], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                            return;
                        }
                        status = 0;
                        this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[31], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Deferred, FillMode.None, false, ref status);
                        status = 0;
                        this.host.DrawText(this.endRange.X, this.endRange.Y, this.endRange.Style.Angle, this.texts[32], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                        return;
                    }
                    // With isLocked clear, a single label comes from a third text entry. Each mode
                    // reads its own entries of texts: 31 to 33 for mode 0, 34 to 36 for mode 1, 37
                    // for mode 2 and 38 for mode 3.
                    if (this.headerEnabled)
                    {
                        status = 0;
                        this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[33], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                        return;
                    }
                }
            }
            else if (((AdvancedComboBox)this.comboBox).SelectedIndex == 1)
            {
                // Mode 1 draws the first figure as mode 0 does, but draws the second figure as a
                // ray with an optional parallel guide.
                if (this.firstFigure.Shape != null)
                    this.host.DrawCircle(this.firstFigure.Shape.Center.X, this.firstFigure.Shape.Center.Y, 0.0, this.FirstRadius, 0, 0, 2, 1f, UpdateMode.Deferred);
                if (this.firstFigure.Shape != null)
                {
                    this.firstFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                }
                if (this.tabControl.SelectedIndex >= 1)
                {
                    // The ray needs both shapes because its length comes from the distance between
                    // the two centers. When either shape is missing, the second shape is not drawn
                    // at all.
                    if (this.secondFigure.Shape != null && this.firstFigure.Shape != null)
                    {
                        // The ray length is twice the center distance, so if CenterDistance
                        // returns 5, radius is 10.
                        double radius = Geometry.CenterDistance(this.firstFigure.Shape.Center, this.secondFigure.Shape.Center) * 2.0;
                        double angle = Geometry.ToRadians(this.urlBox.Angle);
                        // The ray starts at the second center and points along urlBox.Angle. With
                        // center (3, 4), radius 10 and an angle that ToRadians maps to 0, cos is 1
                        // and sin is 0, so the end is (13, 4).
                        double endX = this.secondFigure.Shape.Center.X + Math.Cos(angle) * radius;
                        double endY = this.secondFigure.Shape.Center.Y + Math.Sin(angle) * radius;
                        this.host.DrawLine(this.secondFigure.Shape.Center.X, this.secondFigure.Shape.Center.Y, 0.0, endX, endY, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                        // SecondOffset is the guide's perpendicular distance from the ray.
                        // Checking toggleSource flips its sign, which moves the guide to the other
                        // side of the ray.
                        double offset = this.SecondOffset;
                        if (((ICheckable)this.toggleSource).Checked)
                        {
                            offset = -offset;
                        }
                        // A zero offset would lay the guide on top of the ray, so it is skipped; a
                        // NaN offset also fails this test.
                        if (Math.Abs(offset) > 0.0)
                        {
                            // The normal is the ray angle turned back a quarter turn. Continuing
                            // the example with offset 2, cos is 0 and sin is -1, so the guide runs
                            // from (3, 2) to (13, 2). With toggleSource checked, the offset is -2
                            // and the guide runs from (3, 6) to (13, 6).
                            double normal = angle - Math.PI / 2.0;
                            double startX = this.secondFigure.Shape.Center.X + Math.Cos(normal) * offset;
                            double startY = this.secondFigure.Shape.Center.Y + Math.Sin(normal) * offset;
                            double farX = endX + Math.Cos(normal) * offset;
                            double farY = endY + Math.Sin(normal) * offset;
                            this.host.DrawGuideLine(startX, startY, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                        // The shape is drawn after the ray and the guide.
                        this.secondFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                    }
                }
                // The labels follow the same rules as in mode 0, reading texts entries 34, 35 and
                // 36 instead.
                if (this.tabControl.SelectedIndex >= 2)
                {
                    short status;
                    if (this.headerEnabled && this.isLocked)
                    {
                        if (this.isInside)
                        {
                            status = 0;
                            this.host.DrawText(this.endRange.X, this.endRange.Y, this.endRange.Style.Angle, this.texts[35], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Deferred, FillMode.None, false, ref status);
                            status = 0;
                            this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[34], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                            return;
                        }
                        status = 0;
                        this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[34], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Deferred, FillMode.None, false, ref status);
                        status = 0;
                        this.host.DrawText(this.endRange.X, this.endRange.Y, this.endRange.Style.Angle, this.texts[35], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                        return;
                    }
                    if (this.headerEnabled)
                    {
                        status = 0;
                        this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[36], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                        return;
                    }
                }
            }
            else if (((AdvancedComboBox)this.comboBox).SelectedIndex == 2)
            {
                // Mode 2 draws a ray from each figure's center. Both rays share one length: 100 by
                // default, or twice the center distance once tab index 1 is reached and both
                // shapes exist.
                double radius = 100.0;
                if (this.tabControl.SelectedIndex >= 1)
                {
                    if (this.secondFigure.Shape != null && this.firstFigure.Shape != null)
                    {
                        radius = Geometry.CenterDistance(this.firstFigure.Shape.Center, this.secondFigure.Shape.Center) * 2.0;
                    }
                }
                // The first ray takes sourcePoint.Angle, FirstOffset and optionsBox and builds its
                // guide as mode 1 does. There is no zero-offset test here, so a guide is drawn
                // even at offset 0.
                if (this.firstFigure.Shape != null)
                {
                    double angle = Geometry.ToRadians(this.sourcePoint.Angle);
                    double normal = angle - Math.PI / 2.0;
                    double endX = this.firstFigure.Shape.Center.X + Math.Cos(angle) * radius;
                    double endY = this.firstFigure.Shape.Center.Y + Math.Sin(angle) * radius;
                    double offset = this.FirstOffset;
                    if (((ICheckable)this.optionsBox).Checked)
                    {
                        offset = -offset;
                    }
                    double startX = this.firstFigure.Shape.Center.X + Math.Cos(normal) * offset;
                    double startY = this.firstFigure.Shape.Center.Y + Math.Sin(normal) * offset;
                    double farX = endX + Math.Cos(normal) * offset;
                    double farY = endY + Math.Sin(normal) * offset;
                    // With headerEnabled, the guide is drawn from leftPage to whichever offset end
                    // is farther from it, and to the start on a tie. For example, if
                    // CenterDistance gives 0 to the start and 10 to the far point, the guide runs
                    // to the far point.
                    if (this.headerEnabled)
                    {
                        if (Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, startX, startY) < Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, farX, farY))
                        {
                            this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                        else
                        {
                            this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, startX, startY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                    }
                    else
                    {
                        // Without headerEnabled, the guide spans the two offset points, parallel
                        // to the ray.
                        this.host.DrawGuideLine(startX, startY, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                    }
                    // The ray and the shape are drawn after the guide.
                    this.host.DrawLine(this.firstFigure.Shape.Center.X, this.firstFigure.Shape.Center.Y, 0.0, endX, endY, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                    this.firstFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                }
                // The second ray repeats this with urlBox.Angle, SecondOffset and toggleSource. It
                // needs only the second shape, because radius was already settled above and stays
                // 100 when the first shape is missing.
                if (this.tabControl.SelectedIndex >= 1)
                {
                    if (this.secondFigure.Shape != null)
                    {
                        double angle = Geometry.ToRadians(this.urlBox.Angle);
                        double normal = angle - Math.PI / 2.0;
                        double endX = this.secondFigure.Shape.Center.X + Math.Cos(angle) * radius;
                        double endY = this.secondFigure.Shape.Center.Y + Math.Sin(angle) * radius;
                        double offset = this.SecondOffset;
                        if (((ICheckable)this.toggleSource).Checked)
                        {
                            offset = -offset;
                        }
                        double startX = this.secondFigure.Shape.Center.X + Math.Cos(normal) * offset;
                        double startY = this.secondFigure.Shape.Center.Y + Math.Sin(normal) * offset;
                        double farX = endX + Math.Cos(normal) * offset;
                        double farY = endY + Math.Sin(normal) * offset;
                        if (this.headerEnabled)
                        {
                            if (Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, startX, startY) < Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, farX, farY))
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                            else
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, startX, startY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                        }
                        else
                        {
                            this.host.DrawGuideLine(startX, startY, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                        this.host.DrawLine(this.secondFigure.Shape.Center.X, this.secondFigure.Shape.Center.Y, 0.0, endX, endY, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                        this.secondFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                    }
                }
                // This single label is the mode's only Immediate call, so when either condition
                // fails, no Immediate call is made.
                if (this.tabControl.SelectedIndex >= 2 && this.headerEnabled)
                {
                    short status = 0;
                    this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[37], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                    return;
                }
            }
            else if (((AdvancedComboBox)this.comboBox).SelectedIndex == 3)
            {
                // Mode 3 joins each figure to a paired shape instead of using an angle:
                // firstFigure with firstCounterpart, and secondFigure with detailBox. Each pair is
                // drawn only when both of its shapes exist.
                if (this.firstFigure.Shape != null)
                {
                    if (this.firstCounterpart.Shape != null)
                    {
                        double offset = this.FirstOffset;
                        if (((ICheckable)this.optionsBox).Checked)
                        {
                            offset = -offset;
                        }
                        double angleFrom;
                        double angleTo;
                        double normalX;
                        double normalY;
                        double span;
                        // Of the five outputs, only normalX and normalY are used; the angles and
                        // the span are discarded.
                        Geometry.GetCircleAngles(this.firstFigure.Shape.Center, this.firstCounterpart.Shape.Center, out angleFrom, out angleTo, out normalX, out normalY, out span);
                        // Both ends are shifted by minus the normal times the offset, so the guide
                        // stays parallel to the center-to-center line. For example, normal (0, 1)
                        // with offset 2 moves centers (0, 0) and (10, 0) to (0, -2) and (10, -2).
                        double startX = this.firstFigure.Shape.Center.X - normalX * offset;
                        double startY = this.firstFigure.Shape.Center.Y - normalY * offset;
                        double farX = this.firstCounterpart.Shape.Center.X - normalX * offset;
                        double farY = this.firstCounterpart.Shape.Center.Y - normalY * offset;
                        // The leftPage choice works as in mode 2: the guide runs to the farther
                        // shifted end, or to the start on a tie.
                        if (this.headerEnabled)
                        {
                            if (Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, startX, startY) < Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, farX, farY))
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                            else
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, startX, startY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                        }
                        else
                        {
                            this.host.DrawGuideLine(startX, startY, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                        // The center-to-center line and then both shapes are drawn after the
                        // guide.
                        this.host.DrawLine(this.firstFigure.Shape.Center.X, this.firstFigure.Shape.Center.Y, 0.0, this.firstCounterpart.Shape.Center.X, this.firstCounterpart.Shape.Center.Y, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                        this.firstFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                        this.firstCounterpart.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                    }
                }
                // The second pair does not depend on the first, so it is drawn even when
                // firstFigure or firstCounterpart has no shape.
                if (this.tabControl.SelectedIndex >= 1)
                {
                    if (this.secondFigure.Shape != null && this.detailBox.Shape != null)
                    {
                        // SecondOffset and toggleSource play the roles that FirstOffset and
                        // optionsBox play for the first pair.
                        double offset = this.SecondOffset;
                        if (((ICheckable)this.toggleSource).Checked)
                        {
                            offset = -offset;
                        }
                        double angleFrom;
                        double angleTo;
                        double normalX;
                        double normalY;
                        double span;
                        Geometry.GetCircleAngles(this.secondFigure.Shape.Center, this.detailBox.Shape.Center, out angleFrom, out angleTo, out normalX, out normalY, out span);
                        double startX = this.secondFigure.Shape.Center.X - normalX * offset;
                        double startY = this.secondFigure.Shape.Center.Y - normalY * offset;
                        double farX = this.detailBox.Shape.Center.X - normalX * offset;
                        double farY = this.detailBox.Shape.Center.Y - normalY * offset;
                        if (this.headerEnabled)
                        {
                            if (Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, startX, startY) < Geometry.CenterDistance(this.leftPage.X, this.leftPage.Y, farX, farY))
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                            else
                            {
                                this.host.DrawGuideLine(this.leftPage.X, this.leftPage.Y, 0.0, startX, startY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                            }
                        }
                        else
                        {
                            this.host.DrawGuideLine(startX, startY, 0.0, farX, farY, 0.0, 7, 0, 1, 1f, UpdateMode.Deferred);
                        }
                        this.host.DrawLine(this.secondFigure.Shape.Center.X, this.secondFigure.Shape.Center.Y, 0.0, this.detailBox.Shape.Center.X, this.detailBox.Shape.Center.Y, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                        this.secondFigure.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                        this.detailBox.Shape.Draw(this.context, this.host, UpdateMode.Deferred);
                    }
                }
                // As in mode 2, the single label reads its own text entry and is the mode's only
                // Immediate call.
                if (this.tabControl.SelectedIndex >= 2 && this.headerEnabled)
                {
                    short status = 0;
                    this.host.DrawText(this.leftPage.X, this.leftPage.Y, this.leftPage.Style.Angle, this.texts[38], "", this.leftPage.Style, 6, -1, -1, 1, UpdateMode.Immediate, FillMode.None, true, ref status);
                }
            }
        }
    }
}
