/*
 * These tests drive mainForm the way a user would, through its private handlers and fields. Each
 * test writes its configuration and bitmaps into a fresh working directory, starts the form with
 * Harness.start, then invokes handlers with Harness.click or sets public controls directly.
 * Results are read back from the form's lists and timer, from the first pixel of currentPaper.img,
 * and from WorldDisplay.cfg after an exit. Message boxes are closed by the harness and recorded in
 * Harness.boxes for assertions.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WallChanger.Tests
{
    public class FormTests
    {
        [Fact]
        public void optionsDriveTheTimerAndOkayHidesToTray()
        {
            Harness.newDir();
            mainForm form = Harness.start();
            Timer timer = Harness.get<Timer>(form, "masterTimer");
            form.chkEnabled.Checked = true;
            Assert.True(timer.Enabled);
            form.chkEnabled.Checked = false;
            Assert.False(timer.Enabled);
            // A plain Close does not dispose the form (see the exit test), so the form is still
            // usable here. The timer is already off because auto changes were unchecked.
            form.Close();
            Assert.False(timer.Enabled);
            form.chkEnabled.Checked = true;
            // Seven minutes: the label shows the trackbar value and the interval becomes 7 × 60000
            // = 420000 ms.
            form.trackInterval.Value = 7;
            Assert.Equal("7", Harness.get<Label>(form, "lblTrackSetting").Text);
            Assert.Equal(7 * 60000, timer.Interval);
            form.chkUseLocalImages.Checked = true;
            form.chkUsePanImages.Checked = false;
            form.chkUseFavimages.Checked = true;
            // Index 0 of imageTypeSwitch tracks the network-photo checkbox. With that box off and
            // the other two on, the array reads false, true, true.
            Assert.Equal(new bool[] { false, true, true }, Harness.get<bool[]>(form, "imageTypeSwitch"));
            // Okay hides the window to the tray without stopping the timer that was re-enabled
            // above.
            Harness.click(form, "btnOkay_Click");
            Assert.False(form.Visible);
            Assert.True(timer.Enabled);
            form.Dispose();
        }

        [Fact]
        public void localImagesAreAddedPreviewedAndMissingOnesDropped()
        {
            string dir = Harness.newDir();
            string first = Harness.image(Path.Combine(dir, "first.bmp"));
            string second = Harness.image(Path.Combine(dir, "second.bmp"));
            mainForm form = Harness.start();
            // The file dialog is modal, so the harness timer fills it in. Two quoted paths
            // separated by a space select both files, then the dialog's open button is pressed.
            Harness.onDialog = f =>
            {
                OpenFileDialog dialog = Harness.get<OpenFileDialog>(form, "dlgFileDialog");
                Harness.get<ComboBox>(dialog, "fileNameComboBox").Text = "\"" + first + "\" \"" + second + "\"";
                Harness.get<Button>(dialog, "openSaveButton").PerformClick();
            };
            Harness.click(form, "btnAddLocalImages_Click");
            ListBox list = Harness.get<ListBox>(form, "lstLocalImages");
            Assert.Equal(2, list.Items.Count);
            // Entries are stored as "name|full path", and the part after the bar must match the
            // chosen files in order.
            Assert.Equal(new object[] { first, second }, form.localImageList.Cast<string>().Select(i => i.Split('|')[1]));
            list.SelectedIndex = 0;
            Assert.NotNull(Harness.get<PictureBox>(form, "picLocalImagepreview").Image);
            // Deleting the file behind the second entry makes selecting it report the missing
            // file. That entry is then dropped from both the list box and localImageList.
            File.Delete(second);
            list.SelectedIndex = 1;
            // The message box is modal and recorded from the harness timer, so the test pumps for
            // up to five seconds before asserting.
            Harness.pumpUntil(() => Harness.boxes.Count > 0, 5);
            Assert.Contains(Harness.boxes, b => b.Contains("Could not find the selected image file!"));
            Assert.Single(list.Items);
            Assert.Single(form.localImageList);
            form.Dispose();
        }

        [Fact]
        public void localImageIsRemovedFromRotationOrSetAsWallpaper()
        {
            string dir = Harness.newDir();
            string first = Harness.image(Path.Combine(dir, "first.bmp"));
            string second = Harness.image(Path.Combine(dir, "second.bmp"), Color.Lime);
            // The second image is filled with lime, so the wallpaper written later can be told
            // apart by its first pixel.
            Harness.config(dir, "", "<LOCALIMAGE localImg=\"first.bmp|" + first + "\" /><LOCALIMAGE localImg=\"second.bmp|" + second + "\" />", "", "", "");
            mainForm form = Harness.start();
            ListBox list = Harness.get<ListBox>(form, "lstLocalImages");
            list.SelectedIndex = 0;
            Harness.click(form, "btnRemoveFromRotation_Click");
            // The list box shows "File Name: … - Full Path: …" while localImageList keeps
            // "name|path". Removal updates both and leaves the second image at index 0.
            Assert.Equal(new object[] { "File Name: second.bmp - Full Path: " + second }, list.Items.Cast<object>());
            Assert.Equal(new object[] { "second.bmp|" + second }, form.localImageList.Cast<object>());
            list.SelectedIndex = 0;
            Harness.click(form, "btnSetLocalImageAsWallpaper_Click");
            Assert.Equal(Color.Lime.ToArgb(), Harness.pixel(Path.Combine(dir, "currentPaper.img")).ToArgb());
            form.Dispose();
        }

        [Fact]
        public void localAndFavoriteTurnsFollowEachOtherInListOrder()
        {
            string dir = Harness.newDir();
            Directory.CreateDirectory(Path.Combine(dir, "Favorites"));
            string red = Harness.image(Path.Combine(dir, "red.bmp"), Color.Red);
            string green = Harness.image(Path.Combine(dir, "green.bmp"), Color.Lime);
            Harness.image(Path.Combine(dir, "Favorites", "1.img"), Color.Blue);
            Harness.image(Path.Combine(dir, "Favorites", "2.img"), Color.Yellow);
            // Network photos are off and both indexes start at 0, so successive ticks alternate
            // between local images and favorites.
            Harness.config(dir, "<MASTEROPTIONS enableAutoAtStart=\"False\" autoChangeInterval=\"1\" startMinimized=\"False\" usePanImages=\"False\" useLocalImages=\"True\" useFavImages=\"True\" currentFavIndex=\"0\" currentLocalIndex=\"0\" />",
                "<LOCALIMAGE localImg=\"red.bmp|" + red + "\" /><LOCALIMAGE localImg=\"green.bmp|" + green + "\" />", "", "",
                "<FAVORITE favImg=\"Image ID: 1 - Image Title: Sea - Image File: 1.img\" /><FAVORITE favImg=\"Image ID: 2 - Image Title: Sun - Image File: 2.img\" />");
            mainForm form = Harness.start();
            // Expected order: local 0 red, favorite 0 blue, local 1 lime, favorite 1 yellow, then
            // local wraps back to red on the fifth tick.
            foreach (Color expected in new Color[] { Color.Red, Color.Blue, Color.Lime, Color.Yellow, Color.Red })
            {
                Harness.click(form, "masterTimer_Tick");
                Assert.Equal(expected.ToArgb(), Harness.pixel(Path.Combine(dir, "currentPaper.img")).ToArgb());
            }
            form.Dispose();
        }

        [Fact]
        public void trayOpensTheWindowAndTogglesAutoChanges()
        {
            Harness.newDir();
            mainForm form = Harness.start();
            Timer timer = Harness.get<Timer>(form, "masterTimer");
            Harness.click(form, "btnOkay_Click");
            Harness.click(form, "systrayMain_DoubleClick");
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            form.WindowState = FormWindowState.Minimized;
            // Opening from the tray menu also restores a minimized window to Normal.
            Harness.click(form, "openOptionsToolStripMenuItem_Click");
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            // The tray item toggles. The first click stops the timer, greys out the enable
            // checkbox and relabels itself "Enable". The second click relabels it "Disable" and
            // restarts the timer.
            Harness.click(form, "disableWallpaperChangesToolStripMenuItem_Click");
            Assert.Equal("Enable Auto Wallpaper Changes", form.disableWallpaperChangesToolStripMenuItem.Text);
            Assert.False(timer.Enabled);
            Assert.False(form.chkEnabled.Enabled);
            Harness.click(form, "disableWallpaperChangesToolStripMenuItem_Click");
            Assert.Equal("Disable Auto Wallpaper Changes", form.disableWallpaperChangesToolStripMenuItem.Text);
            Assert.True(timer.Enabled);
            form.Dispose();
        }

        [Fact]
        public void allowSelectedRemovesABlockedEntry()
        {
            string dir = Harness.newDir();
            // One blocked entry is in id|title form and one is a bare author name. The bare name
            // is listed with an "Author: " prefix.
            Harness.config(dir, "", "", "", "<BLOCKEDITEM blockedItem=\"123|Tower\" /><BLOCKEDITEM blockedItem=\"Bob\" />", "");
            mainForm form = Harness.start();
            ListBox list = Harness.get<ListBox>(form, "lstBlockedList");
            list.SelectedIndex = 0;
            Harness.click(form, "btnAllowSelected_Click");
            Assert.Equal(new object[] { "Author: Bob" }, list.Items.Cast<object>());
            Assert.Equal(new object[] { "Bob" }, form.blockedImagesList.Cast<object>());
            form.Dispose();
        }

        [Fact]
        public void selectedFavoriteIsPreviewed()
        {
            string dir = Harness.newDir();
            Directory.CreateDirectory(Path.Combine(dir, "Favorites"));
            Harness.image(Path.Combine(dir, "Favorites", "7.img"));
            // The favorite's "Image File:" part names 7.img, which is written into the Favorites
            // folder above so the preview has a file to load.
            Harness.config(dir, "", "", "", "", "<FAVORITE favImg=\"Image ID: 7 - Image Title: Lake - Image File: 7.img\" />");
            mainForm form = Harness.start();
            Harness.get<ListBox>(form, "lstFavorites").SelectedIndex = 0;
            Assert.NotNull(Harness.get<PictureBox>(form, "picFavPreview").Image);
            form.Dispose();
        }

        [Fact]
        public void aboutDialogShowsVersionAndCloses()
        {
            Harness.newDir();
            mainForm form = Harness.start();
            string shown = null;
            // The about form is modal. The callback joins its controls' texts in Controls order,
            // before the harness closes it, so the button's text follows the three labels.
            Harness.onDialog = f => shown = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text));
            Harness.click(form, "aboutToolStripMenuItem2_Click");
            Assert.Contains("VelvaRio World Display Wallpaper Manager|Version 1.0.0|(c) 2007", shown);
            form.Dispose();
        }

        [Fact]
        public void exitWritesTheConfigAndEndsTheProgramWhileOwnCloseMinimizes()
        {
            string dir = Harness.newDir();
            Harness.config(dir, "", "<LOCALIMAGE localImg=\"a.bmp|/pics/a.bmp\" />", "<AREA imageID=\"Paris-http://www.panoramio.com/map/get_panoramas.php?minx=2\" />", "<BLOCKEDITEM blockedItem=\"Bob\" />", "");
            mainForm form = Harness.start();
            // A plain Close is cancelled and minimizes the window instead of disposing it.
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            FormClosingEventArgs shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
            // The closing handler is called directly with a Windows shutdown reason and a null
            // sender. For that reason it must not cancel.
            form.GetType().GetMethod("mainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, shutdown });
            Assert.False(shutdown.Cancel);
            form.trackInterval.Value = 9;
            form.blockedImagesList.Add("Ann");
            // The interval and the blocked entry were changed after loading, so finding them in
            // the file shows that exit writes the current state. runUntilEnd returns false if the
            // loop has not ended within 15 seconds.
            Assert.True(Harness.runUntilEnd(form, () => Harness.click(form, "exitToolStripMenuItem1_Click")));
            string cfg = File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg"));
            Assert.Contains("autoChangeInterval=\"9\"", cfg);
            Assert.Contains("imageID=\"Paris-http://www.panoramio.com/map/get_panoramas.php?minx=2\"", cfg);
            Assert.Contains("blockedItem=\"Ann\"", cfg);
            Assert.Contains("localImg=\"a.bmp|/pics/a.bmp\"", cfg);
            dir = Harness.newDir();
            // The config holds only an empty ROOT with no section elements. Exiting through the
            // other menu item must still write the options and the local images.
            File.WriteAllText(Path.Combine(dir, "WorldDisplay.cfg"), "<ROOT></ROOT>");
            form = Harness.start();
            form.localImageList.Add("a.bmp|/pics/a.bmp");
            Assert.True(Harness.runUntilEnd(form, () => Harness.click(form, "exitToolStripMenuItem_Click")));
            cfg = File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg"));
            Assert.Contains("<MASTEROPTIONS enableAutoAtStart=", cfg);
            Assert.Contains("<LOCALIMAGE localImg=\"a.bmp|/pics/a.bmp\" />", cfg);
        }

        [Fact]
        public void applicationExitIsNotCancelled()
        {
            Harness.newDir();
            mainForm form = Harness.start();
            // Application.Exit raises FormClosing with the ApplicationExitCall reason. The form
            // must then close and be disposed rather than minimize.
            Application.Exit();
            Assert.True(form.IsDisposed);
        }
    }
}
