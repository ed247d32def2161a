using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Autodesk.RaaS.RevitAddin.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// The Render Online button: picks the 3D views and options in OnlineRenderDialog, then sends
    /// the model and the options to the online rendering service.
    /// </summary>
    public class RenderCommand : IExternalCommand
    {
        private const double MillimetresPerFoot = 304.8;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document document = commandData.Application.ActiveUIDocument.Document;
            RenderSetting setting = new RenderSetting();
            foreach (View3D view in new FilteredElementCollector(document).OfClass(typeof(View3D)))
            {
                BoundingBoxXYZ extent = view.CropBox;
                setting.ViewsList.Add(new RenderSetting.ViewInfo(view.Name, view.Id.IntegerValue,
                    view.SunAndShadowSettings.SunAndShadowType != SunAndShadowType.StillImage,
                    (int)Math.Round((extent.Max.X - extent.Min.X) * MillimetresPerFoot),
                    (int)Math.Round((extent.Max.Y - extent.Min.Y) * MillimetresPerFoot)));
            }
            View3D activeView = document.ActiveView as View3D;

            using (OnlineRenderDialog dialog = new OnlineRenderDialog(ref setting, activeView == null ? null : activeView.Name))
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.Cancel)
                    return Result.Cancelled;
                if (result != DialogResult.OK)
                    return Result.Failed;
            }

            try
            {
                TaskDialog.Show(Resources.STR_RENDERONLINE, SendJob(document.PathName, setting));
                return Result.Succeeded;
            }
            catch (WebException ex)
            {
                message = string.Format(Resources.STR_SERVICE_FAILED_1P, ex.Message);
                return Result.Failed;
            }
        }

        /// <summary>
        /// Posts the model file with the options in the query string; gives the service's answer.
        /// </summary>
        private static string SendJob(string modelPath, RenderSetting setting)
        {
            using (WebClient client = new WebClient())
            {
                client.QueryString.Add("model", Path.GetFileName(modelPath));
                client.QueryString.Add("views", string.Join(",", setting.SelectedViewIds));
                client.QueryString.Add("solarStudies", string.Join(",", setting.SelectedViewProperties));
                client.QueryString.Add("quality", setting.CurrentImgQuality.ToString());
                client.QueryString.Add("format", setting.CurrentImgFormat.ToString());
                client.QueryString.Add("panorama", setting.IsPanoramaType.ToString());
                if (setting.IsPanoramaType)
                    client.QueryString.Add("zoomDetail", setting.ZoomDetail.ToString());
                else
                    client.QueryString.Add("imageSize", setting.CurrentImageSizeIndex.ToString());
                client.QueryString.Add("notify", setting.NotifyUserByMail.ToString());
                byte[] answer = client.UploadData(Config.WebSiteUrl + "/render.aspx", File.ReadAllBytes(modelPath));
                return Encoding.UTF8.GetString(answer);
            }
        }
    }
}
