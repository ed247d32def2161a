using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Autodesk.RaaS.RevitAddin;
using Autodesk.RaaS.RevitAddin.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

public class HostTests
{
    [Fact]
    public void StartupOnAnotherBuildFailsAndLeavesTheRibbonAlone()
    {
        Result result = new RaaSApplication().OnStartup(new UIControlledApplication("20120221_2030(x64)"));

        Assert.Equal(Result.Failed, result);
        Assert.Null(UIFramework.RevitRibbonControl.RibbonControl.FindTab(Resources.STR_ONLINE_TAB));
    }

    [Fact]
    public void CheckRevitBuildAcceptsOnlyTheSupportedBuild()
    {
        Assert.True(RVTUtility.CheckRevitBuild("20110916_2132(x64)"));
        Assert.False(RVTUtility.CheckRevitBuild("20120221_2030(x64)"));
    }

    /// <summary>
    /// Points the web site at a folder holding an executable file named as the page, runs open
    /// and tells whether the page was opened.
    /// </summary>
    private static bool Opens(string page, System.Action open)
    {
        string site = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        string opened = Path.Combine(site, "opened");
        File.WriteAllText(Path.Combine(site, page), "#!/bin/sh\ntouch '" + opened + "'\n");
        Process.Start("chmod", "+x '" + Path.Combine(site, page) + "'").WaitForExit();
        Config.WebSiteUrl = site;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
        open();
        for (int i = 0; i < 50 && !File.Exists(opened); i++)
            Thread.Sleep(100);
        return File.Exists(opened);
    }

    [Fact]
    public void MyGalleryOpensTheGalleryPage()
    {
        string message = null;
        Assert.True(Opens("redirect.aspx?id=rvtgallery&lang=de", () =>
            Assert.Equal(Result.Succeeded, new Go2MyGalleryCommand().Execute(Program.CommandData(null), ref message, new ElementSet()))));
    }

    [Fact]
    public void HelpOpensTheHelpPage()
    {
        RenderSetting setting = new RenderSetting();
        using (OnlineRenderDialog dialog = new OnlineRenderDialog(ref setting, null))
        {
            dialog.Show();
            Assert.True(Opens("redirect.aspx?id=rvthelp&lang=de", () => Ui.Find<Button>(dialog, "RenderHelpButton").PerformClick()));
        }
    }

    [Fact]
    public void WalkthroughDialogOpensFilledAndAnswersOkOrCancel()
    {
        using (WalkthroughOnlineRenderDialog dialog = new WalkthroughOnlineRenderDialog())
        {
            Ui.WhenShown<WalkthroughOnlineRenderDialog>(shown =>
            {
                foreach (string list in new[] { "WalkthroughList", "RenderQualityList", "VideoSizeList", "FileFormatList", "AspectRationList" })
                    Assert.Equal(0, Ui.Find<ComboBox>(shown, list).SelectedIndex);
                Assert.True(Ui.Find<CheckBox>(shown, "NotifyCheckBox").Checked);
                Ui.Find<Button>(shown, "StartRenderingButton").PerformClick();
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }
        using (WalkthroughOnlineRenderDialog dialog = new WalkthroughOnlineRenderDialog())
        {
            Ui.WhenShown<WalkthroughOnlineRenderDialog>(shown => Ui.Find<Button>(shown, "RenderCancelButton").PerformClick());
            Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
        }
    }
}
