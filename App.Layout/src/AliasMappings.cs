/*
 * Holds three plain enums whose constants take default values starting at zero.
 */
namespace App.Layout {
    public enum HighlightMode {
        normal,
        highlight,
    }
    public enum InsetUnit {
        pixels,
        fraction,
        insetPixels,
    }
    public enum OrderMode {
        normal,
        random,
    }
}
