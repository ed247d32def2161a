using System.Windows;
using Autodesk.RaaS.RevitAddin.Properties;
using Autodesk.Revit.UI;
using Autodesk.RaaS.RevitAddin;
using System;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Autodesk.Windows;
using Autodesk.Revit.UI.Selection;
using System.Windows.Media;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// Remembers the render options chosen for the session, as list indices starting at zero.
    /// </summary>
    static class SelectionStatus
    {
        public static int FileFormatIdx = 0;
        /// <summary>
        /// Image quality starts at its second entry; the other lists start at their first.
        /// </summary>
        public static int ImageQualityIdx = 1;
        public static int ImageSizeIdx = 0;
        public static bool NotifyUser = true;
        public static int ZoomDetailIdx = 0;
        public static int OutputTypeIdx = 0;
    }

    /// <summary>
    /// Manage all the logics about adding some new external tabs.
    /// </summary>
    class UIManager
    {
        /// <summary>
        /// Create the user interface of the external application.
        /// </summary>
        /// <param name="application">An object that is associated with
        /// the Revit user interface. </param>
        internal static bool InitlizeRibbonUI(UIControlledApplication application)
        {
            try
            {
                // Create a customized ribbon tab
                try
                {
                    // Creating the tab throws when one of that name already exists, which is
                    // tolerated below so the panel can still be added to it.
                    application.CreateRibbonTab(Resources.STR_ONLINE_TAB);
                }
                catch (ArgumentException)
                {
                    Trace.WriteLine("A tab with name " + Resources.STR_ONLINE_TAB + "is already here.");
                }
                catch (InvalidOperationException e)
                {
                    // Too many tabs is fatal; rethrowing reaches the outer handler, which reports
                    // it and returns false.
                    Trace.WriteLine("Too many tabs deployed, please try to remove some to continue the work.");
                    throw e;
                }

                // Must come before the lookup below, which expects the panel to already exist on
                // the ribbon.
                application.CreateRibbonPanel(Resources.STR_ONLINE_TAB, Resources.STR_PANEL_NAME);

                // Add command buttons
                Autodesk.Windows.RibbonTab theTab = UIFramework.RevitRibbonControl.RibbonControl.FindTab(Resources.STR_ONLINE_TAB);
                // Panels created through the API get this id form, "CustomCtrl_%" plus tab name,
                // "%", panel name, so it is rebuilt here to find the panel.
                string panelId = "CustomCtrl_%" + Resources.STR_ONLINE_TAB + "%" + Resources.STR_PANEL_NAME;
                Autodesk.Windows.RibbonPanel thePanel = theTab.FindPanel(panelId);
                // Each button is registered against this assembly, so the command classes have to
                // live in it.
                String executingAssemblyPath = Assembly.GetExecutingAssembly().Location;

                AddButton(thePanel, executingAssemblyPath, typeof(RenderCommand).FullName, Resources.STR_BUTTON_RENDERONLINE, Resources.STR_RENDERONLINE,
                    Resources.STR_TOOLTIP_RENDERONLINE, Resources.renderOnline_32.ToBitmap(), Resources.renderOnline_16.ToBitmap());

                AddButton(thePanel, executingAssemblyPath, typeof(Go2MyGalleryCommand).FullName, Resources.STR_BUTTON_GALLERY, Resources.STR_GALLERY,
                    Resources.STR_TOOLTIP_GALLERY, Resources.renderGallery_32.ToBitmap(), Resources.renderGallery_16.ToBitmap());
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and reported as false instead of stopping host
                // startup.
                MessageBox.Show(ex.Message);
                return false;
            }


        }

        /// <summary>
        /// Add a button into the panel 
        /// </summary>
        /// <param name="panel">The target panel.</param>
        /// <param name="path">The path for the Addin</param>
        /// <param name="cmdName">The fullname of the command class.</param>
        /// <param name="butName">The internal name of the button.</param>
        /// <param name="textBut">The external text on the command button.</param>
        /// <param name="tooltip">The tooltip displays when hover the button.</param>
        /// <param name="largeBmp">The large icon image put on the button.</param>
        /// <param name="smallBmp">The small icon image put on the button.</param>
        /// <returns>
        /// Return a value indicating if successfully added the button.
        /// </returns>
        private static bool AddButton(Autodesk.Windows.RibbonPanel panel, string cmdPath, string cmdName,
                                         string butName, string textBut, string tooltip, 
                                         System.Drawing.Bitmap largeBmp, System.Drawing.Bitmap smallBmp)
        {
            CustomRibbonButton button = new CustomRibbonButton();
            button.Name = butName;
            button.Text = textBut;
            button.ToolTip = tooltip;

            button.IsVisible = true;
            button.ShowText = true;
            button.IsEnabled = true;
            button.Orientation = System.Windows.Controls.Orientation.Vertical;

            button.Size = RibbonItemSize.Large;
            // With button name "A" and text "B" this gives "CustomCtrl__A%B"; the same id has to
            // be given to the host and to the button so clicks reach the command.
            string commandId = string.Format("CustomCtrl__{0}%{1}", butName, textBut);
            // Registers the command class with the host under this id before the button refers to
            // it.
            RibbonUIManaged.RibbonUIManaged.addExternalCommand(cmdPath, cmdName, butName, commandId);
            button.CommandId = commandId;
            button.CommandHandler = new ControlledCommandHandler(CommandType.Other);
            // Turns the GDI bitmaps into WPF images, which the ribbon button needs. The images
            // copy the bits, so the GDI handles are deleted after.
            IntPtr smallHbmp = smallBmp.GetHbitmap();
            IntPtr largeHbmp = largeBmp.GetHbitmap();
            button.Image = Imaging.CreateBitmapSourceFromHBitmap(smallHbmp, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                                                            BitmapSizeOptions.FromEmptyOptions());
            button.LargeImage = Imaging.CreateBitmapSourceFromHBitmap(largeHbmp, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                                                            BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(smallHbmp);
            DeleteObject(largeHbmp);

            // The button becomes visible only once it is added to the panel's items.
            panel.Source.Items.Add(button);
            return true;
        } //AddButton

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    } //UIManager
} //Autodesk.RaaS.RevitAddin
