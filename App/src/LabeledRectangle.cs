/*
 * Carries a rectangle's position, size and text label as plain public fields.
 */
using System.Windows.Forms;

using App;

namespace App
{
  public sealed class LabeledRectangle
  {
    public double X, Y, Width, Height;
    public string Label;
    public LabeledRectangle() { }
    /// <summary>
    /// Stores each argument unchanged in its matching field.
    /// </summary>
    public LabeledRectangle(double x1, double y1, double width1, double height1, string label1)
    {
      X = x1;
      Y = y1;
      Width = width1;
      Height = height1;
      Label = label1;
    }
  }
}
