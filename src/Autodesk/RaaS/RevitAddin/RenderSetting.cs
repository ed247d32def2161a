using System;
using System.Collections.Generic;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// The views that can be rendered and the options chosen for them in OnlineRenderDialog.
    /// </summary>
    internal class RenderSetting
    {
        internal enum ImgQuality { Draft, Standard, High, Best }
        internal enum ImgFileFormat { PNG, JPEG, TIFF }

        /// <summary>
        /// One 3D view of the document; width and height give its proportions.
        /// </summary>
        internal class ViewInfo : IComparable<ViewInfo>
        {
            internal ViewInfo(string viewName, int viewId, bool isSolarStudy, int width, int height)
            {
                ViewName = viewName;
                ViewId = viewId;
                IsSolarStudy = isSolarStudy;
                Width = width;
                Height = height;
            }

            internal string ViewName { get; private set; }
            internal int ViewId { get; private set; }
            internal bool IsSolarStudy { get; private set; }
            internal int Width { get; private set; }
            internal int Height { get; private set; }

            public int CompareTo(ViewInfo other)
            {
                return string.Compare(ViewName, other.ViewName, StringComparison.CurrentCulture);
            }
        }

        internal List<ViewInfo> ViewsList = new List<ViewInfo>();
        internal List<int> SelectedViewIds = new List<int>();
        internal List<bool> SelectedViewProperties = new List<bool>();   // whether each selected view is a solar study
        internal ImgQuality CurrentImgQuality = ImgQuality.Standard;
        internal ImgFileFormat CurrentImgFormat = ImgFileFormat.PNG;
        internal bool NotifyUserByMail;
        internal bool IsPanoramaType;
        internal int ZoomDetail;
        internal int CurrentImageSizeIndex;

        /// <summary>
        /// Gives the width and height of the view with this id; false when no view has it.
        /// </summary>
        internal bool getWidthHeightWithViewID(int viewId, out int width, out int height)
        {
            ViewInfo view = ViewsList.Find(v => v.ViewId == viewId);
            width = view == null ? 0 : view.Width;
            height = view == null ? 0 : view.Height;
            return view != null;
        }

        /// <summary>
        /// Scales width x height, keeping its proportions, so that its longer side is the bound.
        /// A size with no area gives 0 x 0.
        /// </summary>
        internal static void FormatWHWithBound(int width, int height, int bound, out int widthBound, out int heightBound)
        {
            if (width <= 0 || height <= 0)
            {
                widthBound = 0;
                heightBound = 0;
                return;
            }
            double scale = (double)bound / Math.Max(width, height);
            widthBound = (int)Math.Round(width * scale);
            heightBound = (int)Math.Round(height * scale);
        }
    }
}
