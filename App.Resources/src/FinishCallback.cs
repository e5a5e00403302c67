/*
 * Declares FinishCallback, a delegate type with no parameters and no return value.
 */
namespace App.Resources {
    public delegate void FinishCallback();
}
