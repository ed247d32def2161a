// Stand-in for the CAD host's database API (Autodesk.Revit.DB): a document with its file path, its
// active view and its 3D views, and the collector that lists them; only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        internal readonly List<Element> Elements;

        public Document(string pathName, IEnumerable<Element> elements, View activeView)
        {
            PathName = pathName;
            Elements = elements.ToList();
            ActiveView = activeView;
        }

        public string PathName { get; private set; }
        public View ActiveView { get; private set; }
    }

    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; private set; }
    }

    public class Element
    {
        public ElementId Id { get; set; }
        public string Name { get; set; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public enum SunAndShadowType { StillImage, OneDayStudy, MultiDayStudy, Lighting }

    public class SunAndShadowSettings
    {
        public SunAndShadowType SunAndShadowType { get; set; }
    }

    public class View : Element
    {
        /// <summary>The view's extent, in feet.</summary>
        public BoundingBoxXYZ CropBox { get; set; }
        public SunAndShadowSettings SunAndShadowSettings { get; set; }
    }

    public class View3D : View { }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document) { _elements = document.Elements; }

        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType);
            return this;
        }

        public IEnumerator<Element> GetEnumerator() { return _elements.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ElementSet { }
}
