using System.Windows.Forms;

namespace ALRINOR.Renvirio.Controls
{
	/// <summary>
	/// The panel that carries a wizard page's controls into the wizard's window.
	/// </summary>
	internal class PanelEx : Panel
	{
	}
}
