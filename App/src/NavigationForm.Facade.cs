using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The part of the hub's facade the drawing file's code reaches: the hub that runs, the
    /// window the progress windows belong to, and the context (data folder, drawing) the program
    /// runs with. The hub sets Instance when it is made; the start sets Configuration.
    /// </summary>
    public sealed partial class NavigationForm
    {
        public static NavigationForm Instance { get; private set; }

        public static IWin32Window MainWindow { get { return (object)Instance as IWin32Window; } }

        /// <summary>The program's context; its DataFolder ends with the folder separator.</summary>
        public static DataImporter Configuration { get; set; }

        /// <summary>The drawing the hub works on: the program's context.</summary>
        public DataImporter Project { get { return Configuration; } }
    }
}
