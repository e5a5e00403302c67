/*
 * Declares SimpleCallback, a parameterless delegate type that returns nothing.
 */
namespace App.Resources {
    public delegate void SimpleCallback();
}
