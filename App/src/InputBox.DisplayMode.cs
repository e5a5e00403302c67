using System.Windows.Forms;

namespace App
{
    /// <summary>The box as the points screen sets it: the casing its text is shown in.</summary>
    internal partial class InputBox
    {
        public CharacterCasing DisplayMode
        {
            get { return this.CharacterCasing; }
            set { this.CharacterCasing = value; }
        }
    }
}
