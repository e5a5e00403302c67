/*
 * Byte-backed enum of three phases in which PhaseNone, at zero, is the default value.
 */
namespace App.Resources {
    public enum Phase : byte {
        
        PhaseNone = 0,
        
        PhaseStart = 1,
        
        PhaseEnd = 2,
    }
}
