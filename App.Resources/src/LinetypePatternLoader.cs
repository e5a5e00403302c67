/*
 * Bool-returning delegate whose ltPattern is passed by ref, so the callee can replace the array
 * itself.
 */
namespace App.Resources {
    public delegate bool LinetypePatternLoader(short iLinetype, ref float[] ltPattern);
}
