// Stand-in for the CAD host's UI API (Autodesk.Revit.UI and the namespaces beside it): only the
// members the add-in calls, so that it builds and runs outside the host.
using System;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        public ControlledApplication(string versionBuild) { VersionBuild = versionBuild; }
        public string VersionBuild { get; private set; }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>The host at start-up: its build and its ribbon.</summary>
    public class UIControlledApplication
    {
        public UIControlledApplication(string versionBuild) { ControlledApplication = new ControlledApplication(versionBuild); }
        public ControlledApplication ControlledApplication { get; private set; }

        public void CreateRibbonTab(string tabName)
        {
            if (UIFramework.RevitRibbonControl.RibbonControl.FindTab(tabName) != null)
                throw new ArgumentException("A tab named " + tabName + " already exists.");
            UIFramework.RevitRibbonControl.RibbonControl.Tabs.Add(new Autodesk.Windows.RibbonTab { Id = tabName });
        }

        public void CreateRibbonPanel(string tabName, string panelName)
        {
            Autodesk.Windows.RibbonPanel panel = new Autodesk.Windows.RibbonPanel();
            panel.Source.Id = "CustomCtrl_%" + tabName + "%" + panelName;
            UIFramework.RevitRibbonControl.RibbonControl.FindTab(tabName).Panels.Add(panel);
        }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; private set; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument) { ActiveUIDocument = activeUIDocument; }
        public UIDocument ActiveUIDocument { get; private set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; private set; }
    }

    public static class TaskDialog
    {
        public static void Show(string title, string mainInstruction)
        {
            MessageBox.Show(mainInstruction, title);
        }
    }
}

// Namespaces the add-in names in using lines; nothing in them is called.
namespace Autodesk.Revit.UI.Events { public class IdlingEventArgs : EventArgs { } }
namespace Autodesk.Revit.UI.Selection { public class Selection { } }
namespace Autodesk.Revit.Utility { public class AssetProperty { } }
