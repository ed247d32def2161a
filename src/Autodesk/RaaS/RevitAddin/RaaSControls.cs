using System.Windows.Forms;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>The add-in's label.</summary>
    internal class RaaSLabel : Label { }

    /// <summary>The add-in's check box.</summary>
    internal class RaaSCheckBox : CheckBox { }

    /// <summary>The add-in's button.</summary>
    internal class RaaSButton : Button { }
}
