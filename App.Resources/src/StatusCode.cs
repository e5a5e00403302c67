/*
 * Internal status codes in which zero is Ok, the positive value is Warning, and the errors run
 * negative from -1 to -3.
 */
namespace App.Resources {
    /// <summary>
    /// Return state enumeration
    /// </summary>
    internal enum StatusCode : int {
        
        Ok = 0,
        
        Warning = 1,
        
        ErrorMinor = -1,
        
        ErrorMajor = -2,
        
        ErrorFatal = -3,
    }
}
