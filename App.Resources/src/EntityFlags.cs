/*
 * Bit-flag enum in which each member after None is a distinct power of two from 1 to 64. Values
 * combine with the | operator and are tested with the & operator.
 */
namespace App.Resources {
    using System;
    
    
    [System.FlagsAttribute()]
    public enum EntityFlags : int {
        
        None = 0,
        
        Selected = 1,
        
        Locked = 2,
        
        Highlighted = 4,
        
        Dashed = 8,
        
        Dotted = 16,
        
        Hatched = 32,
        
        Filled = 64,
    }
}
