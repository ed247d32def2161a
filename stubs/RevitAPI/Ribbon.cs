// Stand-in for the CAD host's ribbon (Autodesk.Windows, UIFramework, RibbonUIManaged): the tabs,
// panels and buttons the add-in adds, and the host's table of external commands behind them. It
// needs WPF, so it is built but not run under Mono.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard, Large }

    public class RibbonButton
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public object ToolTip { get; set; }
        public bool IsVisible { get; set; }
        public bool ShowText { get; set; }
        public bool IsEnabled { get; set; }
        public System.Windows.Controls.Orientation Orientation { get; set; }
        public RibbonItemSize Size { get; set; }
        public string CommandId { get; set; }
        /// <summary>Executed with this button as its parameter when the button is clicked.</summary>
        public ICommand CommandHandler { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; } = new RibbonPanelSource();
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public RibbonPanel FindPanel(string id) { return Panels.FirstOrDefault(p => p.Source.Id == id); }
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public RibbonTab FindTab(string id) { return Tabs.FirstOrDefault(t => t.Id == id); }
    }
}

namespace UIFramework
{
    public static class RevitRibbonControl
    {
        public static Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
    }
}

namespace RibbonUIManaged
{
    public static class RibbonUIManaged
    {
        private static readonly Dictionary<string, Tuple<string, string>> Commands = new Dictionary<string, Tuple<string, string>>();

        /// <summary>The active session that the host hands to each command it runs.</summary>
        public static ExternalCommandData CommandData { get; set; }

        public static void addExternalCommand(string assemblyPath, string className, string name, string commandId)
        {
            Commands[commandId] = Tuple.Create(assemblyPath, className);
        }

        /// <summary>Runs the command registered under the id, as the host does for a ribbon click.</summary>
        public static Result invokeExternalCommand(string commandId)
        {
            Tuple<string, string> command = Commands[commandId];
            IExternalCommand instance = (IExternalCommand)Assembly.LoadFrom(command.Item1).CreateInstance(command.Item2);
            string message = null;
            Result result = instance.Execute(CommandData, ref message, new ElementSet());
            if (result == Result.Failed)
                TaskDialog.Show(command.Item2, message);
            return result;
        }
    }
}
