/*
 * Mutable struct pairing a string Label with an int Code; the default value leaves Label null and
 * Code zero.
 */
namespace App.Resources {
    public struct NamedValue {
        
        public string Label;
        
        public int Code;
    }
}
