using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using App;

[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyTitle("LorviVel")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyInfo("d10b29c6c75c4ce581c2f31904aac2f8")]

namespace App
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
