/*
 * Delegate type taking a StateForm and an untyped object parameter, returning nothing.
 */
namespace App.Resources {
    public delegate void FormStateHandler(StateForm form, object parameter);
}
