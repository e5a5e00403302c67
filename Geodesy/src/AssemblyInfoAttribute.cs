/*
 * Attribute whose constructor takes one string and does not store it.
 */
using System;

namespace Geodesy
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
