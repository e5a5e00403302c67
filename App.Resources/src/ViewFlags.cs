/*
 * Flag enum in which Shown and Enabled combine to 3 and None is zero.
 */
namespace App.Resources {
    using System;
    
    
    [System.FlagsAttribute()]
    public enum ViewFlags : int {
        
        None = 0,
        
        Shown = 1,
        
        Enabled = 2,
    }
}
