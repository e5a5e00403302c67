/*
 * Delegate that returns its count through an out int, which the callee must assign before
 * returning.
 */
using PriveNex;

namespace App.Resources {
    public delegate void TopoPointCounter(out int iCountTopoPoints);
}
