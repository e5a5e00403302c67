/*
 * Delegate type taking two doubles, dX and dY, and returning nothing.
 */
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void PointDisplayHandler(double dX, double dY);
}
