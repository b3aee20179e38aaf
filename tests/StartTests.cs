/*
 * Checks what the main form does at startup in a fresh directory from Harness.newDir: with no
 * config file, and with a hand-written config whose values should reach the controls.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WallChanger.Tests
{
    public class StartTests
    {
        [Fact]
        public void firstStartWelcomesAndCreatesConfig()
        {
            // The directory is made before start because the form reads and writes
            // WorldDisplay.cfg there.
            string dir = Harness.newDir();
            mainForm form = Harness.start();
            Assert.Contains(Harness.boxes, b => b.StartsWith("Welcome to World Display!"));
            string cfg = File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg"));
            // Each of the six section tags must appear in the newly written config.
            foreach (string section in new string[] { "OPTIONS", "LOCALIMAGES", "AREAS", "BLOCKED", "USEDIMAGES", "FAVORITES" })
            {
                Assert.Contains("<" + section + ">", cfg);
            }
            // On a first start, Panoramio images are switched on by default.
            Assert.True(form.chkUsePanImages.Checked);
            form.Dispose();
        }

        [Fact]
        public void laterStartRestoresConfig()
        {
            string dir = Harness.newDir();
            Directory.CreateDirectory(Path.Combine(dir, "Favorites"));
            // Only favorite 7 has a file on disk, so the later assertion shows that favorite 8,
            // whose 8.img is absent, is dropped on load.
            Harness.image(Path.Combine(dir, "Favorites", "7.img"));
            Harness.config(dir,
                "<MASTEROPTIONS enableAutoAtStart=\"True\" autoChangeInterval=\"5\" startMinimized=\"True\" usePanImages=\"False\" useLocalImages=\"True\" useFavImages=\"True\" currentFavIndex=\"0\" currentLocalIndex=\"1\" />",
                "<LOCALIMAGE localImg=\"a.bmp|/pics/a.bmp\" />",
                "<AREA imageID=\"Paris-http://www.panoramio.com/map/get_panoramas.php?minx=2\" />",
                "<BLOCKEDITEM blockedItem=\"123|Tower\" /><BLOCKEDITEM blockedItem=\"Bob\" />",
                "<FAVORITE favImg=\"Image ID: 7 - Image Title: Lake - Side - Image File: 7.img\" /><FAVORITE favImg=\"Image ID: 8 - Image Title: Gone - Image File: 8.img\" />");
            mainForm form = Harness.start();
            // Unlike a first start, a start with an existing config should show nothing in
            // Harness.boxes.
            Assert.Empty(Harness.boxes);
            Assert.Equal(new object[] { "Paris" }, Harness.get<ListBox>(form, "lstSearchWords").Items.Cast<object>());
            Assert.Equal("Paris", Harness.get<ToolStripMenuItem>(form, "jumpToPanoramioSectionToolStripMenuItem").DropDownItems[0].Text);
            Assert.Equal(new object[] { "Image ID: 123 | Image Title: Tower", "Author: Bob" }, Harness.get<ListBox>(form, "lstBlockedList").Items.Cast<object>());
            Assert.Equal(new object[] { "Image ID: 7 - Image Title: Lake - Side - Image File: 7.img" }, Harness.get<ListBox>(form, "lstFavorites").Items.Cast<object>());
            Assert.Equal(new object[] { "File Name: a.bmp - Full Path: /pics/a.bmp" }, Harness.get<ListBox>(form, "lstLocalImages").Items.Cast<object>());
            Assert.Equal(5, form.trackInterval.Value);
            Assert.Equal(1, form.currentLocalImage);
            Assert.True(form.chkEnabled.Checked);
            // enableAutoAtStart should both tick the checkbox and start the timer.
            Assert.True(Harness.get<Timer>(form, "masterTimer").Enabled);
            Assert.False(form.chkUsePanImages.Checked);
            // startMinimized should minimize the window and also hide it from the taskbar.
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Assert.False(form.ShowInTaskbar);
            form.Dispose();
        }
    }
}
