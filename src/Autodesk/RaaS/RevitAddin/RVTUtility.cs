/*
 * Tests whether a Revit build string contains one fixed build tag.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using Autodesk.Windows;
using Autodesk.Revit.Utility;

namespace Autodesk.RaaS.RevitAddin
{
    public class RVTUtility
    {
        public static bool CheckRevitBuild(string rvtBuild)
        {
            // This is a substring match, so longer strings containing the tag pass, and null input
            // throws.
            return rvtBuild.Contains("20110916_2132");
        }
    }
}
