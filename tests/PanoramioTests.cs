/*
 * Covers turns that fetch a photo from an area's search URL. With only network photos enabled, a
 * tick picks an unblocked photo, writes it to currentPaper.img and fills the form's labels, link
 * and tray menu items from the parsed data. Tests run inside a StandIn scope, call StandIn.down
 * for failure paths and take expected titles and authors from StandIn.photo. Blocking, favoriting
 * and the update check go through the same tray handlers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Windows.Forms;
using Xunit;

namespace WallChanger.Tests
{
    public class PanoramioTests
    {
        const string paris = "http://www.panoramio.com/map/get_panoramas.php?order=popularity&set=public&from=0&to=35&minx=2.28&miny= 48.85&maxx=2.3&maxy=48.87";
        const string barra = "http://www.panoramio.com/map/get_panoramas.php?order=popularity&set=public&from=0&to=35&minx=-7.38&miny= 57.1&maxx=-7.36&maxy=57.13";
        /// <summary>
        /// Auto changes are off at start, so a turn happens only when a test invokes the tick
        /// handler.
        /// </summary>
        const string useOnlyPanoramio = "<MASTEROPTIONS enableAutoAtStart=\"False\" autoChangeInterval=\"1\" startMinimized=\"False\" usePanImages=\"True\" useLocalImages=\"False\" useFavImages=\"False\" currentFavIndex=\"0\" currentLocalIndex=\"0\" />";

        /// <summary>
        /// The tag and URL are joined with a dash and escaped with SecurityElement.Escape, so &amp;
        /// becomes &amp;amp; inside the XML attribute.
        /// </summary>
        static string area(string tag, string url)
        {
            return "<AREA imageID=\"" + SecurityElement.Escape(tag + "-" + url) + "\" />";
        }

        /// <summary>
        /// Waits up to 15 s for either a written wallpaper or any message box, so a failing turn
        /// also returns.
        /// </summary>
        static mainForm panoramioTurn(string dir, string areas, string blocked)
        {
            Harness.config(dir, useOnlyPanoramio, "", areas, blocked, "");
            mainForm form = Harness.start();
            Harness.click(form, "masterTimer_Tick");
            Harness.pumpUntil(() => File.Exists(Path.Combine(dir, "currentPaper.img")) || Harness.boxes.Count > 0, 15);
            return form;
        }

        [Fact]
        public void panoramioTurnSetsTheWallpaperAndShowsTheParsedImage()
        {
            using (new StandIn("1.0.0"))
            {
                string dir = Harness.newDir();
                mainForm form = panoramioTurn(dir, area("Paris", paris), "");
                // netimgData holds the photo chosen on the last turn.
                panoramioHandeler.netImageData image = form.panoramioImages.netimgData;
                // The assertions use index 0 of these fields in both URLs, index 1 as the title
                // and index 3 as the author.
                string[] photo = StandIn.photo(image.imageID);
                Assert.Equal(new string[] { photo[1], photo[3] }, new string[] { image.imageTitle, image.imageAuthor });
                Assert.Equal("http://www.panoramio.com/photo/" + photo[0], image.imageURLSpace);
                Assert.Equal("http://mw2.google.com/mw-panoramio/photos/original/" + photo[0] + ".jpg", image.imageLocation);
                Assert.Equal(photo[3], Harness.get<Label>(form, "lblPanImgAuthor").Text);
                Assert.Equal(photo[1], Harness.get<Label>(form, "lblPanImgTitle").Text);
                Assert.Equal(image.imageURLSpace, Harness.get<LinkLabel>(form, "lbllnkPanImgHome").Links[0].LinkData);
                Assert.Equal("Author: " + photo[3], Harness.get<ToolStripMenuItem>(form, "imageAuthorToolStripMenuItem").Text);
                Assert.Equal("Image Area: Paris", Harness.get<ToolStripMenuItem>(form, "imageAreaToolStripMenuItem").Text);
                // The wallpaper's first pixel must equal that of the image fetched again from the
                // same location.
                using (Bitmap served = new Bitmap(new MemoryStream(new WebClient().DownloadData(image.imageLocation))))
                {
                    Assert.Equal(served.GetPixel(0, 0), Harness.pixel(Path.Combine(dir, "currentPaper.img")));
                }
                // Two skips made while network photos are off must not stop the next network turn.
                // The paper is deleted before the tick so the new write can be observed.
                form.chkUsePanImages.Checked = false;
                Harness.click(form, "skipToNextImageToolStripMenuItem_Click");
                Harness.click(form, "skipToNextImageToolStripMenuItem_Click");
                form.chkUsePanImages.Checked = true;
                File.Delete(Path.Combine(dir, "currentPaper.img"));
                Harness.click(form, "masterTimer_Tick");
                Harness.pumpUntil(() => File.Exists(Path.Combine(dir, "currentPaper.img")), 15);
                Assert.True(File.Exists(Path.Combine(dir, "currentPaper.img")));
                form.Dispose();
            }
        }

        [Fact]
        public void areaWithTooFewPhotosSaysSoAndKeepsTheWallpaper()
        {
            using (new StandIn("1.0.0"))
            {
                string dir = Harness.newDir();
                // This area yields too few photos, so the turn ends with a message box instead of
                // a wallpaper.
                mainForm form = panoramioTurn(dir, area("Barra", barra), "");
                Assert.Contains(Harness.boxes, b => b.Contains("Not enough photos in this area!"));
                Assert.False(File.Exists(Path.Combine(dir, "currentPaper.img")));
                // With the StandIn down, a direct fetch must return without throwing; no assertion
                // follows it.
                StandIn.down();
                form.panoramioImages.getImagesFromPanoramio(new object[] { false, barra, false, true });
                form.Dispose();
            }
        }

        [Fact]
        public void trayBlocksTheCurrentPhotoAndItsAuthor()
        {
            using (new StandIn("1.0.0"))
            {
                string dir = Harness.newDir();
                mainForm form = panoramioTurn(dir, area("Paris", paris), "");
                panoramioHandeler.netImageData image = form.panoramioImages.netimgData;
                // Blocking stores the photo as "id|title" and the author as a bare name. The list
                // shows them with "Image ID:" and "Image Author:" labels, and both reach the
                // config at once.
                Harness.click(form, "addPanoramioImageToBlockListToolStripMenuItem_Click");
                Harness.click(form, "addPanoramioAuthorToBlockListToolStripMenuItem_Click");
                Assert.Equal(new object[] { "Image ID: " + image.imageID + " | Image Title: " + image.imageTitle, "Image Author: " + image.imageAuthor }, Harness.get<ListBox>(form, "lstBlockedList").Items.Cast<object>());
                string cfg = File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg"));
                Assert.Contains("blockedItem=\"" + image.imageID + "|" + image.imageTitle + "\"", cfg);
                Assert.Contains("blockedItem=\"" + image.imageAuthor + "\"", cfg);
                form.Dispose();
            }
        }

        [Fact]
        public void blockedPhotosAndAuthorsAreNeverChosen()
        {
            using (new StandIn("1.0.0"))
            {
                Harness.config(Harness.newDir(), useOnlyPanoramio, "", area("Paris", paris), "<BLOCKEDITEM blockedItem=\"463150|Tower from below\" /><BLOCKEDITEM blockedItem=\"Anna Schmidt\" />", "");
                mainForm form = Harness.start();
                // Thirty direct fetches, each checked against three IDs that must never be chosen.
                for (int turn = 0; turn < 30; turn++)
                {
                    form.panoramioImages.getImagesFromPanoramio(new object[] { false, paris, false, true });
                    Assert.DoesNotContain(form.panoramioImages.netimgData.imageID, new string[] { "463150", "462014", "462377" });
                }
                form.Dispose();
            }
        }

        [Fact]
        public void currentPanoramioWallpaperBecomesAFavoriteThatTakesItsTurn()
        {
            using (new StandIn("1.0.0"))
            {
                string dir = Harness.newDir();
                string paper = Path.Combine(dir, "currentPaper.img");
                string red = Harness.image(Path.Combine(dir, "red.bmp"), Color.Red);
                Harness.config(dir, useOnlyPanoramio.Replace("useLocalImages=\"False\"", "useLocalImages=\"True\""), "<LOCALIMAGE localImg=\"red.bmp|" + red + "\" />", area("Paris", paris), "", "");
                // The FAVORITES element is removed entirely, so favoriting must still work and be
                // saved without it.
                File.WriteAllText(Path.Combine(dir, "WorldDisplay.cfg"), File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg")).Replace("<FAVORITES></FAVORITES>", ""));
                mainForm form = Harness.start();
                Harness.click(form, "masterTimer_Tick");
                Harness.pumpUntil(() => File.Exists(paper), 15);
                // This second tick runs without waiting, and adding to favorites after it leaves
                // the favorites list empty.
                Harness.click(form, "masterTimer_Tick");
                Harness.click(form, "addCurrentWallpaperToFavoritesToolStripMenuItem_Click");
                Assert.Empty(Harness.get<ListBox>(form, "lstFavorites").Items);
                // Deleting the paper before the next tick lets pumpUntil detect the new write.
                File.Delete(paper);
                Harness.click(form, "masterTimer_Tick");
                Harness.pumpUntil(() => File.Exists(paper), 15);
                string id = form.panoramioImages.netimgData.imageID;
                Harness.click(form, "addCurrentWallpaperToFavoritesToolStripMenuItem_Click");
                // Adding the same photo twice yields one favorite. Its copy is saved as
                // Favorites/<id>.img.
                Harness.click(form, "addCurrentWallpaperToFavoritesToolStripMenuItem_Click");
                string favorite = "Image ID: " + id + " - Image Title: " + StandIn.photo(id)[1] + " - Image File: " + id + ".img";
                Assert.Equal(new object[] { favorite }, Harness.get<ListBox>(form, "lstFavorites").Items.Cast<object>());
                Assert.Contains("favImg=\"" + favorite + "\"", File.ReadAllText(Path.Combine(dir, "WorldDisplay.cfg")));
                Color photo = Harness.pixel(Path.Combine(dir, "Favorites", id + ".img"));
                File.Delete(paper);
                form.chkUsePanImages.Checked = false;
                form.chkUseLocalImages.Checked = false;
                form.chkUseFavimages.Checked = true;
                // With only favorites enabled, the next tick sets that saved copy as the
                // wallpaper, matched by its first pixel.
                Harness.click(form, "masterTimer_Tick");
                Assert.Equal(photo, Harness.pixel(Path.Combine(dir, "currentPaper.img")));
                form.Dispose();
            }
        }

        [Fact]
        public void checkForUpdatesComparesWithTheWebsitesVersion()
        {
            Harness.config(Harness.newDir(), "", "", "", "", "");
            mainForm form = Harness.start();
            using (new StandIn("1.0.1"))
            {
                Harness.click(form, "checkForUpdatesToolStripMenuItem_Click");
            }
            Harness.newDir();
            using (new StandIn("1.0.0"))
            {
                Harness.click(form, "checkForUpdatesToolStripMenuItem_Click");
            }
            Harness.newDir();
            StandIn.down();
            Harness.click(form, "checkForUpdatesToolStripMenuItem_Click");
            // Each recorded box is split at the first colon to get its caption. The third, empty
            // caption comes from the check made while the StandIn was down.
            Assert.Equal(new string[] { "An update is available!", "No updates.", "" }, Harness.boxes.Select(b => b.Split(':')[0]));
            Assert.Contains("Could not contact website to check for updates", Harness.boxes[2]);
            form.Dispose();
        }
    }
}
