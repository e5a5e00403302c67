/*
 * Defines six ordered stages, Step0 through Step5, with integer values 0 to 5.
 */
namespace App.Resources
{
    public enum Stage : int
    {
        Step0 = 0,
        /// <summary>
        /// Unassigned members count up by one from Step0, so Step5 equals 5.
        /// </summary>
        Step1,
        Step2,
        Step3,
        Step4,
        Step5,
    }
}
