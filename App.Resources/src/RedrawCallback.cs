/*
 * Declares RedrawCallback, a delegate type that takes nothing and returns nothing.
 */
namespace App.Resources {
    public delegate void RedrawCallback();
}
