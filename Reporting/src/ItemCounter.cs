/*
 * Declares a parameterless callback that returns an integer count.
 */
namespace Reporting
{
    public delegate int ItemCounter();
}
