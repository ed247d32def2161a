/// <summary>
/// A ribbon button of the add-in; its CommandId names the host command that a click runs.
/// </summary>
public class CustomRibbonButton : Autodesk.Windows.RibbonButton
{
}
