/*
 * Delegate type taking four doubles, X1, Y1, X2 and Y2, and returning nothing.
 */
using Privitix.BlueTools;
using PriveNex;

namespace App.Resources {
    public delegate void LineDrawHandler(double dX1, double dY1, double dX2, double dY2);
}
