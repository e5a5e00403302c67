/*
 * Internal bit-flag enum with no zero member, so an empty combination has no name. OptAlt32 and
 * OptAlt512 repeat the bits 32 and 512. The values 2048 and 4096 have no member.
 */
namespace App.Resources {
    using System;
    
    
    [System.FlagsAttribute()]
    internal enum RenderOptions : int {
        
        Opt1 = 1,
        
        Opt2 = 2,
        
        Opt4 = 4,
        
        Opt8 = 8,
        
        Opt16 = 16,
        
        Opt32 = 32,
        
        Opt64 = 64,
        
        Opt128 = 128,
        
        Opt256 = 256,
        
        Opt512 = 512,
        
        Opt1024 = 1024,
        
        OptAlt32 = 32,
        
        OptAlt512 = 512,
        
        Opt8192 = 8192,
        
        Opt16384 = 16384,
    }
}
