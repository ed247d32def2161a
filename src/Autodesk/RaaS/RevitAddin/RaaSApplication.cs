using Autodesk.Revit.UI;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// The add-in's entry point, named in RaaS.RevitAddin.addin: adds the ribbon on the supported
    /// build of the host.
    /// </summary>
    public class RaaSApplication : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            if (!RVTUtility.CheckRevitBuild(application.ControlledApplication.VersionBuild))
                return Result.Failed;
            return UIManager.InitlizeRibbonUI(application) ? Result.Succeeded : Result.Failed;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
