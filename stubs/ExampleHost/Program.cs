// Stand-in for the CAD host's part: opens a model file as the active document and runs the add-in's
// commands as the host does when their buttons are clicked, or shows the walkthrough dialog.
// A model file lists its 3D views, one a line: "id;name;width;height;solar", with the width and
// height of the view's extent in feet and solar "yes" for a solar study; a "*" in front marks the
// active view, and lines starting with "#" are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.RaaS.RevitAddin;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string message = null;
        Result result;
        if (args.Length == 2 && args[0] == "render")
            result = new RenderCommand().Execute(CommandData(LoadModel(args[1])), ref message, new ElementSet());
        else if (args.Length == 1 && args[0] == "gallery")
            result = new Go2MyGalleryCommand().Execute(CommandData(null), ref message, new ElementSet());
        else if (args.Length == 1 && args[0] == "walkthrough")
        {
            using (WalkthroughOnlineRenderDialog dialog = new WalkthroughOnlineRenderDialog())
                Console.WriteLine(dialog.ShowDialog());
            return 0;
        }
        else
        {
            Console.WriteLine("usage: ExampleHost.exe render MODEL | gallery | walkthrough");
            return 2;
        }
        Console.WriteLine(message == null ? result.ToString() : result + ": " + message);
        return result == Result.Failed ? 1 : 0;
    }

    public static ExternalCommandData CommandData(Document document)
    {
        return new ExternalCommandData(new UIApplication(new UIDocument(document)));
    }

    public static Document LoadModel(string path)
    {
        List<Element> views = new List<Element>();
        View activeView = null;
        foreach (string line in File.ReadAllLines(path))
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
                continue;
            string[] fields = line.TrimStart('*').Split(';');
            View3D view = new View3D
            {
                Id = new ElementId(int.Parse(fields[0])),
                Name = fields[1],
                CropBox = new BoundingBoxXYZ
                {
                    Min = new XYZ(0, 0, 0),
                    Max = new XYZ(double.Parse(fields[2], CultureInfo.InvariantCulture), double.Parse(fields[3], CultureInfo.InvariantCulture), 0)
                },
                SunAndShadowSettings = new SunAndShadowSettings
                {
                    SunAndShadowType = fields[4] == "yes" ? SunAndShadowType.OneDayStudy : SunAndShadowType.StillImage
                }
            };
            views.Add(view);
            if (line.StartsWith("*"))
                activeView = view;
        }
        return new Document(Path.GetFullPath(path), views, activeView);
    }
}
