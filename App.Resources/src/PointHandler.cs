/*
 * Has the same signature as PointDisplayHandler but is a distinct delegate type, and neither
 * converts implicitly to the other.
 */
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void PointHandler(double dX, double dY);
}
