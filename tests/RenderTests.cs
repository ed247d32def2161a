using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.RaaS.RevitAddin;
using Autodesk.RaaS.RevitAddin.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

public class RenderTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this resets the static SelectionStatus
    /// indexes before every test. Without it, choices written by one dialog (for example
    /// ImageSizeIdx becoming 2 at the end of the fourth test) would leak into the next test.
    /// </summary>
    public RenderTests()
    {
        SelectionStatus.FileFormatIdx = 0;
        SelectionStatus.ImageQualityIdx = 1;
        SelectionStatus.ImageSizeIdx = 0;
        SelectionStatus.NotifyUser = true;
        SelectionStatus.OutputTypeIdx = 0;
    }

    /// <summary>
    /// Three views with ids 1 to 3. In the dialog's views list they sit at indexes 1 to 3, after
    /// the All entry at index 0. Only "Sun" has the third flag set, and "Back" is taller than it is
    /// wide.
    /// </summary>
    private static RenderSetting Setting()
    {
        RenderSetting setting = new RenderSetting();
        setting.ViewsList.Add(new RenderSetting.ViewInfo("Front", 1, false, 1200, 900));
        setting.ViewsList.Add(new RenderSetting.ViewInfo("Back", 2, false, 900, 1200));
        setting.ViewsList.Add(new RenderSetting.ViewInfo("Sun", 3, true, 600, 600));
        return setting;
    }

    [Fact]
    public void RenderSendsTheModelAndTheChosenSettingsToTheService()
    {
        // The starred line marks the view the dialog opens with, which the first assert inside the
        // callback checks. The "yes" on the Sun line is what later appears as True in
        // solarStudies.
        string model = Ui.Model("*1;Front;40;30;no", "2;Back;30;40;no", "3;Sun;20;20;yes");
        int port = Ui.FreePort();
        using (HttpListener listener = new HttpListener())
        {
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Config.WebSiteUrl = "http://localhost:" + port;
            HttpListenerRequest request = null;
            MemoryStream body = new MemoryStream();
            // Serves exactly one request. The request and body are captured before the reply is
            // written, so they are complete by the time the command can show the reply text.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                request = context.Request;
                request.InputStream.CopyTo(body);
                byte[] answer = System.Text.Encoding.UTF8.GetBytes("Job 7");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            });
            string shown = null;
            // Queued before Execute, because Execute blocks in the modal dialog until a button
            // closes it.
            Ui.WhenShown<OnlineRenderDialog>(dialog =>
            {
                Assert.Equal("Front", Ui.Find<ComboBox>(dialog, "ViewsList").Text);
                // Front (view 1) is already checked, so adding index 3 gives views "1,3" and
                // solarStudies "False,True".
                Ui.PickViews(dialog, list => list.SetItemChecked(3, true));
                Ui.Find<ComboBox>(dialog, "RenderQualityList").SelectedIndex = 3;
                Ui.Find<ComboBox>(dialog, "ImageSizeList").SelectedIndex = 1;
                Ui.Find<ComboBox>(dialog, "FileFormatList").SelectedIndex = 2;
                Ui.Find<CheckBox>(dialog, "NotifyCheckBox").Checked = false;
                // Registered before the click so that it catches the message box that shows the
                // service's reply, "Job 7".
                Ui.WhenMessageBox(text => shown = text);
                Ui.Find<Button>(dialog, "StartRenderingButton").PerformClick();
            });

            string message = null;
            Result result = new RenderCommand().Execute(Program.CommandData(Program.LoadModel(model)), ref message, new ElementSet());

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Job 7", shown);
            // The service must receive the model file's bytes unchanged as the request body.
            Assert.Equal(File.ReadAllBytes(model), body.ToArray());
            Assert.Equal("/render.aspx", request.Url.AbsolutePath);
            Assert.Equal("1,3", request.QueryString["views"]);
            Assert.Equal("False,True", request.QueryString["solarStudies"]);
            Assert.Equal("Best", request.QueryString["quality"]);
            Assert.Equal("TIFF", request.QueryString["format"]);
            Assert.Equal("False", request.QueryString["panorama"]);
            Assert.Equal("1", request.QueryString["imageSize"]);
            Assert.Equal("False", request.QueryString["notify"]);
        }
    }

    [Fact]
    public void RenderEndsCancelledOnCancelAndFailedWhenTheServiceIsUnreachable()
    {
        // No listener is bound to this port, so the second Execute cannot reach the service.
        Config.WebSiteUrl = "http://localhost:" + Ui.FreePort();
        ExternalCommandData data = Program.CommandData(Program.LoadModel(Ui.Model("*1;Front;40;30;no")));
        string message = null;

        Ui.WhenShown<OnlineRenderDialog>(dialog => Ui.Find<Button>(dialog, "RenderCancelButton").PerformClick());
        Assert.Equal(Result.Cancelled, new RenderCommand().Execute(data, ref message, new ElementSet()));

        Ui.WhenShown<OnlineRenderDialog>(dialog => Ui.Find<Button>(dialog, "StartRenderingButton").PerformClick());
        Assert.Equal(Result.Failed, new RenderCommand().Execute(data, ref message, new ElementSet()));
        // The message is checked only up to where the resource's parameter is inserted, because
        // the error text after it can vary.
        Assert.StartsWith(string.Format(Resources.STR_SERVICE_FAILED_1P, ""), message);
    }

    [Fact]
    public void CheckedViewsDecideOutputTypeAndWhetherRenderingCanStart()
    {
        RenderSetting setting = Setting();
        using (OnlineRenderDialog dialog = new OnlineRenderDialog(ref setting, "Front"))
        {
            dialog.Show();
            CheckListPopupComboBox views = Ui.Find<CheckListPopupComboBox>(dialog, "ViewsList");
            ComboBox outputType = Ui.Find<ComboBox>(dialog, "OutputTypeList");
            Button start = Ui.Find<Button>(dialog, "StartRenderingButton");

            // Output type index 1 is panorama. Checking the Sun view as a second view switches the
            // output type back to 0.
            outputType.SelectedIndex = 1;
            Ui.PickViews(dialog, list => list.SetItemChecked(3, true));
            Assert.Equal(0, outputType.SelectedIndex);

            // Switching to panorama again leaves exactly one view checked.
            outputType.SelectedIndex = 1;
            Assert.Equal(1, views.CheckedItemsCount);

            outputType.SelectedIndex = 0;
            Ui.PickViews(dialog, list => list.SetItemChecked(2, false));
            Assert.False(start.Enabled);

            // Index 0 is the All entry. Checking it gives the dialog views again, so Start is
            // enabled.
            Ui.PickViews(dialog, list => list.SetItemChecked(0, true));
            Assert.True(start.Enabled);
        }
    }

    [Fact]
    public void StartRenderingFillsTheSettingAndTheNextDialogOpensWithTheChoices()
    {
        RenderSetting setting = Setting();
        using (OnlineRenderDialog dialog = new OnlineRenderDialog(ref setting, "Front"))
        {
            dialog.Show();
            Ui.Find<ComboBox>(dialog, "RenderQualityList").SelectedIndex = 3;
            Ui.Find<ComboBox>(dialog, "ImageSizeList").SelectedIndex = 2;
            Ui.Find<ComboBox>(dialog, "FileFormatList").SelectedIndex = 1;
            Ui.Find<CheckBox>(dialog, "NotifyCheckBox").Checked = false;
            Ui.Find<Button>(dialog, "StartRenderingButton").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }
        // Only the default view, Front (id 1), was checked. Quality index 3 maps to Best and file
        // format index 1 maps to JPEG.
        Assert.Equal(new List<int> { 1 }, setting.SelectedViewIds);
        Assert.Equal(RenderSetting.ImgQuality.Best, setting.CurrentImgQuality);
        Assert.Equal(RenderSetting.ImgFileFormat.JPEG, setting.CurrentImgFormat);
        Assert.Equal(2, setting.CurrentImageSizeIndex);
        Assert.False(setting.NotifyUserByMail);

        // A new dialog built from the same setting must restore every earlier choice.
        using (OnlineRenderDialog dialog = new OnlineRenderDialog(ref setting, "Front"))
        {
            dialog.Show();
            Assert.Equal(3, Ui.Find<ComboBox>(dialog, "RenderQualityList").SelectedIndex);
            Assert.Equal(2, Ui.Find<ComboBox>(dialog, "ImageSizeList").SelectedIndex);
            Assert.Equal(1, Ui.Find<ComboBox>(dialog, "FileFormatList").SelectedIndex);
            Assert.False(Ui.Find<CheckBox>(dialog, "NotifyCheckBox").Checked);

            Ui.Find<ComboBox>(dialog, "OutputTypeList").SelectedIndex = 1;
            Ui.Find<Button>(dialog, "StartRenderingButton").PerformClick();
        }
        // With panorama chosen, quality drops to Standard even though the list still showed index
        // 3. The image size index is kept both in the setting and in SelectionStatus.
        Assert.True(setting.IsPanoramaType);
        Assert.Equal(RenderSetting.ImgQuality.Standard, setting.CurrentImgQuality);
        Assert.Equal(2, setting.CurrentImageSizeIndex);
        Assert.Equal(2, SelectionStatus.ImageSizeIdx);
    }

    [Fact]
    public void ImageSizesKeepTheViewsProportions()
    {
        int width, height;
        // The longer side is scaled to the bound and the other side keeps the ratio: 1200x900 with
        // a bound of 500 gives 500 and 900*500/1200 = 375.
        RenderSetting.FormatWHWithBound(1200, 900, 500, out width, out height);
        Assert.Equal(new[] { 500, 375 }, new[] { width, height });
        // A zero width yields 0x0 instead of a scaled size.
        RenderSetting.FormatWHWithBound(0, 900, 500, out width, out height);
        Assert.Equal(new[] { 0, 0 }, new[] { width, height });

        // Returns the stored size unscaled, so view 2 gives 900x1200. An id not in ViewsList
        // returns false.
        Assert.True(Setting().getWidthHeightWithViewID(2, out width, out height));
        Assert.Equal(new[] { 900, 1200 }, new[] { width, height });
        Assert.False(Setting().getWidthHeightWithViewID(4, out width, out height));
    }

    [Fact]
    public void AllEntryChecksEveryViewAndDefaultItemKeepsOne()
    {
        using (CheckListPopupComboBox combo = new CheckListPopupComboBox(3))
        {
            combo.AddItems(new[] {
                new CheckedListBoxItem("A", 1, false),
                new CheckedListBoxItem("B", 2, true),
                new CheckedListBoxItem("C", 3, false) }, "All (3)");
            CheckedListBox list = Ui.Field<CheckedListBox>(combo, "_list");

            // Index 0 is the All entry, so checking it checks all three items, and the text
            // becomes the label passed to AddItems.
            combo.SetItemChecked(0);
            Assert.Equal(3, combo.CheckedItemsCount);
            Assert.Equal("All (3)", combo.Text);

            // Reduces the checked set to a single item, here the first one, A (id 1), and clears
            // the All entry.
            combo.CheckDefaultItemFromCheckedSet();
            Assert.Equal(1, combo.SingleCheckedItemId);
            Assert.False(list.GetItemChecked(0));
            Assert.Equal("A", combo.Text);

            // B and C join A, so every item is checked again and the All entry checks itself.
            combo.SetItemChecked(2);
            combo.SetItemChecked(3);
            Assert.True(list.GetItemChecked(0));

            // Unchecking the All entry directly on the list clears every item, so no single id
            // remains and -1 is returned.
            list.SetItemChecked(0, false);
            Assert.Equal(0, combo.CheckedItemsCount);
            Assert.Equal(-1, combo.SingleCheckedItemId);
        }
    }
}
