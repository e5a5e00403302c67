/*
 * Internal bit-flag enum whose members after None are the fourteen powers of two from 1 to 8192,
 * each named by its value. OR-ing all fourteen bits together gives 16383 (0x3FFF).
 */
namespace App.Resources {
    using System;
    
    
    [System.FlagsAttribute()]
    internal enum FeatureFlags : int {
        
        None = 0,
        
        Feature1 = 1,
        
        Feature2 = 2,
        
        Feature4 = 4,
        
        Feature8 = 8,
        
        Feature16 = 16,
        
        Feature32 = 32,
        
        Feature64 = 64,
        
        Feature128 = 128,
        
        Feature256 = 256,
        
        Feature512 = 512,
        
        Feature1024 = 1024,
        
        Feature2048 = 2048,
        
        Feature4096 = 4096,
        
        Feature8192 = 8192,
    }
}
