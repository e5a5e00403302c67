/*
 * Delegate type taking a CommandForm and an untyped object parameter, returning nothing.
 */
namespace App.Resources {
    public delegate void FormCommandHandler(CommandForm form, object parameter);
}
