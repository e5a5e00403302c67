/*
 * An attribute whose constructor accepts a string and discards it, storing nothing.
 */
using System;

namespace App.Layout
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
