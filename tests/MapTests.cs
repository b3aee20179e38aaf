/*
 * Exercises the area list on the map tab. Tags are validated and then stored with a search URL
 * taken from the map. Adding or removing an area rewrites WorldDisplay.cfg at once.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WallChanger.Tests
{
    public class MapTests
    {
        /// <summary>
        /// The area exactly as it appears in the config attribute: the tag, a dash, then the
        /// XML-escaped query URL.
        /// </summary>
        const string parisArea = "Paris-http://www.panoramio.com/map/get_panoramas.php?order=popularity&amp;set=public&amp;from=0&amp;to=35&amp;minx=2.28&amp;miny= 48.85&amp;maxx=2.3&amp;maxy=48.87";

        static mainForm openMap(string dir, string areas)
        {
            Harness.config(dir, "", "", areas, "", "");
            mainForm form = Harness.start();
            Button add = Harness.get<Button>(form, "btnAddSearchWord");
            // Right after the third tab is selected, the add button reads "Loading Map!" and is
            // disabled. The test waits up to ten seconds for it to become "Add Area".
            Harness.get<TabControl>(form, "tabControl").SelectedIndex = 2;
            Assert.Equal("Loading Map!", add.Text);
            Assert.False(add.Enabled);
            Harness.pumpUntil(() => add.Enabled, 10);
            Assert.Equal("Add Area", add.Text);
            return form;
        }

        [Fact]
        public void addAreaListsAndSavesTheMapsBounds()
        {
            using (new StandIn("1.0.0"))
            {
                string dir = Harness.newDir();
                mainForm form = openMap(dir, "");
                form.txtAddSearchWord.Text = "Paris";
                System.Threading.Thread ui = System.Threading.Thread.CurrentThread;
                // If the two clicks have not returned within 15 seconds, this timer aborts the UI
                // thread. Leaving the using block disposes the timer, which cancels it.
                using (new System.Threading.Timer(delegate { ui.Abort(); }, null, 15000, System.Threading.Timeout.Infinite))
                {
                    Harness.click(form, "btnPanPreviewArea_Click");
                    Harness.click(form, "btnAddSearchWord_Click");
                }
                // The list box shows only the tag, while the config holds the tag joined to the
                // URL.
                Harness.pumpUntil(() => form.lstSearchWords.Items.Count > 0, 10);
                Assert.Equal(new object[] { "Paris" }, form.lstSearchWords.Items.Cast<object>());
                Assert.Contains("<AREA imageID=\"" + parisArea + "\" />", File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg")));
                Assert.NotNull(form.picNetImagesPreview.Image);
                form.Dispose();
            }
        }

        [Fact]
        public void previewShowsAPhotoOfTheAreaThatOpensLarge()
        {
            using (new StandIn("1.0.0"))
            {
                mainForm form = openMap(Harness.newDir(), "");
                Harness.click(form, "btnPanPreviewArea_Click");
                Harness.pumpUntil(() => form.picNetImagesPreview.Image != null, 10);
                Assert.NotNull(form.picNetImagesPreview.Image);
                PictureBox large = null;
                // The enlarged view opens as a modal form whose first control is a PictureBox. It
                // must show the very same Image object, 800 pixels wide.
                Harness.onDialog = f => large = (PictureBox)f.Controls[0];
                Harness.click(form, "picNetImagesPreview_Click");
                Assert.Same(form.picNetImagesPreview.Image, large.Image);
                Assert.Equal(800, large.Width);
                form.Dispose();
            }
        }

        [Fact]
        public void tagsThatAreEmptyHoldADashOrAreListedAddNothing()
        {
            string dir = Harness.newDir();
            Harness.config(dir, "", "", "<AREA imageID=\"" + parisArea + "\" />", "", "");
            mainForm form = Harness.start();
            // Three tags are rejected in turn: an empty one, one containing the dash that
            // separates tag from URL in a stored area, and one already listed.
            foreach (string tag in new string[] { "", "Left-Bank", "Paris" })
            {
                form.txtAddSearchWord.Text = tag;
                Harness.click(form, "btnAddSearchWord_Click");
            }
            // The boxes have empty captions, so each recorded entry starts with ": ".
            Assert.Equal(new string[] { ": Please provide a tag for this location!", ": Tag cannot include the character \"-\"!", ": Location already in list, please change location tag" }, Harness.boxes);
            Assert.Single(form.lstSearchWords.Items);
            Assert.Single(form.netImageSearchList);
            form.Dispose();
        }

        [Fact]
        public void removeTakesTheAreaOutOfTheListAndConfig()
        {
            string dir = Harness.newDir();
            Harness.config(dir, "", "", "<AREA imageID=\"" + parisArea + "\" /><AREA imageID=\"Rome-http://www.panoramio.com/map/get_panoramas.php?minx=12.48\" />", "", "");
            mainForm form = Harness.start();
            form.lstSearchWords.SelectedIndex = 0;
            Harness.click(form, "btnRemoveSearchWord_Click");
            Assert.Equal(new object[] { "Rome" }, form.lstSearchWords.Items.Cast<object>());
            // The tray's jump menu is rebuilt from the remaining areas as well.
            Assert.Equal(new string[] { "Rome" }, Harness.get<ToolStripMenuItem>(form, "jumpToPanoramioSectionToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            string cfg = File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg"));
            Assert.DoesNotContain("Paris", cfg);
            Assert.Contains("Rome-http://www.panoramio.com/map/get_panoramas.php?minx=12.48", cfg);
            form.Dispose();
        }
    }
}
