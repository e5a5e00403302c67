/*
 * Declares UpdateCallback, a delegate type with no parameters and no result.
 */
namespace App.Resources {
    public delegate void UpdateCallback();
}
