/*
 * Carries an X/Y coordinate pair and a text label as public fields.
 */
using System.Windows.Forms;

using App;

namespace App
{
  public sealed class LabeledPoint
  {
    public double X;
    public double Y;
    public string Label;
    /// <summary>
    /// Coordinates stay zero and Label null until assigned.
    /// </summary>
    public LabeledPoint() { }
    public LabeledPoint(double x1, double y1, string label1)
    {
      X = x1;
      Y = y1;
      Label = label1;
    }
  }
}
