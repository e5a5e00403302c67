/*
 * Converts strings and nullable ints into Mime365Type. Only six listed members are accepted;
 * anything else returns a default, which is GENERIC_FILE unless another is given.
 */
using System;

namespace HxClStorage.Param
{
    public static class Mime365TypeExtensions
    {
        public static Mime365Type? StrToMime365Int(this string str)
            => str.StrToMime365Int(Mime365Type.GENERIC_FILE);
        
        public static Mime365Type? StrToMime365Int(this string str, Mime365Type def)
        {
            try
            {
                // int.Parse throws on null, non-numeric or out-of-range text such as "abc"; the
                // catch swallows the exception and the method returns def.
                return ((int?)int.Parse(str)).IntToMime365Int(def);
            }
            catch (Exception)
            {
                //ignored
            }
            return def;
        }
        
        public static Mime365Type IntToMime365Int(this int? input)
            => input.IntToMime365Int(Mime365Type.GENERIC_FILE);

        public static Mime365Type IntToMime365Int(this int? input, Mime365Type def)
        {
            if (input == null) return def;
            // Casting an int to an enum does not check that the value is defined, so the switch
            // acts as the whitelist and any unlisted number returns def.
            switch ((Mime365Type)input)
            {
                case Mime365Type.XPAD_BACKUP:
                case Mime365Type.XPAD_OFFICE_FILE:
                case Mime365Type.POINTS:
                case Mime365Type.COORDINATE_SYSTEMS:
                case Mime365Type.XPAD_FILE:
                case Mime365Type.PARTIAL_FILE:
                    return (Mime365Type)input;
                default:
                    return def;
            }
        }
    }
}
