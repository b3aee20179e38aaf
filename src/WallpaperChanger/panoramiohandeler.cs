/*
 * Fetches Panoramio photo listings on a background thread, picks a random photo from the response
 * and passes it to subscribers through the handleImagesFromWeb event. callGetImagesFromPanoramio
 * packs its arguments into an object array and starts getImagesFromPanoramio on a new thread. That
 * method builds a bounding-box query from map coordinates, or uses a given URL when updating the
 * wallpaper. It downloads the response, splits it into blocks, drops blocks that match the main
 * form's blocked list, and sends chosen blocks to parseNetImagesDataFromWeb. Parsed fields land in
 * the shared netimgData field, and a copy of that struct goes to the event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Collections;

namespace WallChanger
{
    /// <summary>
    /// Handles requests for images from Panoramio
    /// </summary>
    public class panoramioHandeler
    {
        /// <summary>
        /// Image data struct
        /// </summary>
        public struct netImageData
        {
            /// <summary>
            /// parseNetImagesDataFromWeb fills the text fields from one photo's block,
            /// panoSearchString holds the URL to query again later, and imgData holds downloaded
            /// photo bytes.
            /// </summary>
            public string imageID;
            public string imageTitle;
            public string imageAuthor;
            public string imageLocation;
            public string imageURLSpace;
            public string panoSearchString;
            public byte[] imgData;
        }
        /// <summary>
        /// This is a shared result buffer that every request overwrites. The parser writes it under
        /// lock(this), and a copy is passed to the event.
        /// </summary>
        public netImageData netimgData = new netImageData();

        /// <summary>
        /// Handles request to get images from the project on a new thread
        /// </summary>
        private Thread callPanoramioThread = null;

        /// <summary>
        /// Default Event handler 
        /// </summary>
        /// <param name="imageDataStruct">Image data</param>
        /// <param name="previewRequested">Preview requested</param>
        /// <param name="adding">Adding requested</param>
        public delegate void handleImages(netImageData imageDataStruct, bool previewRequested, bool adding, bool updating);
        /// <summary>
        /// Raised on the worker thread, once for each of preview, add and updatingWallpaper that is
        /// true, with only the matching flag set in that call.
        /// </summary>
        public event handleImages handleImagesFromWeb;

        /// <summary>
        /// Helper
        /// </summary>
        WebClient client = new WebClient();

        /// <summary>
        /// Starts a Panoramio request on a new thread
        /// </summary>
        /// <param name="preview">Is this a preview request/else it is added</param>
        /// <param name="mapCoords">mapCoordinates expects a string of the current | mapCenter place holder is not supported</param>
        public void callGetImagesFromPanoramio(bool preview, string mapCoords, bool add, bool updatingWallpaper)
        {
            // If an earlier request is still running, a non-add request aborts it. An add request
            // waits for it instead, pumping UI messages so the form keeps responding.
            if (callPanoramioThread != null)
            {
                if (callPanoramioThread.IsAlive && !add)
                {
                    callPanoramioThread.Abort();
                }
                else
                {
                    while (callPanoramioThread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                }
            }
            callPanoramioThread = new Thread(new ParameterizedThreadStart(getImagesFromPanoramio));
            callPanoramioThread.IsBackground = true;
            // The apartment state has to be set before Start, because it cannot be changed once
            // the thread is running.
            callPanoramioThread.ApartmentState = ApartmentState.STA;

            // The order of this array must match the unpacking at the top of
            // getImagesFromPanoramio.
            callPanoramioThread.Start(new object[] { preview, mapCoords, add, updatingWallpaper });
        }

        /// <summary>
        /// Get panoramio stuff from their api
        /// </summary>
        /// <param name="requestArgs">preview, map coordinates or search string, add, updatingWallpaper</param>
        public void getImagesFromPanoramio(object requestArgs)
        {
            object[] objects = (object[])requestArgs;
            bool preview = (bool)objects[0];
            string mapCoordsOrSearch = (string)objects[1];
            bool add = (bool)objects[2];
            bool updatingWallpaper = (bool)objects[3];

            //Create proper search query in panoramio
            byte[] data;
            string panoramioSearch = null;

            // The text from the first '(' on must hold four comma-separated numbers. For example,
            // "((10, 20), (30, 40))" loses its parentheses and splits into 10, 20, 30, 40, giving
            // minx=20, miny=10, maxx=40 and maxy=30.
            if (add || preview)
            {
                //make coords
                string[] parsedStrings;

                mapCoordsOrSearch = mapCoordsOrSearch.Substring(mapCoordsOrSearch.IndexOf('('));
                mapCoordsOrSearch = mapCoordsOrSearch.Replace('(', ' ').Replace(')', ' ');
                parsedStrings = mapCoordsOrSearch.Split(',');

                panoramioSearch = "http://www.panoramio.com/map/get_panoramas.php?order=popularity&set=public&from=0&to=35&minx=" +
                    parsedStrings[1].Trim() + "&miny= " + parsedStrings[0].Trim() + "&maxx=" +
                        parsedStrings[3].Trim() + "&maxy=" + parsedStrings[2].Trim();
            }

            WebClient webClient = new WebClient();
            try
            {
                // When updating, mapCoordsOrSearch is used directly as the URL. If no URL was
                // built, or the download throws a WebException, the method returns without raising
                // the event.
                if (updatingWallpaper)
                {
                    data = webClient.DownloadData(mapCoordsOrSearch);
                }
                else if (panoramioSearch == null)
                {
                    return;
                }
                else
                {
                    //Geting the whole data will receive more images and lets us select images randomly
                    data = webClient.DownloadData(panoramioSearch);
                }
            }
            catch (WebException)
            {
                return;
            }

            //Add Array of images from panoramio to this array
            string imageString = Encoding.ASCII.GetString(data);
            ArrayList tempBlock = new ArrayList();
            // Splitting on '{' gives the text before the first brace, then one piece per object.
            // If there are more than three pieces, the pieces at indices 1 and 2 are removed.
            tempBlock.AddRange(imageString.Split('{'));

            //Filter out responses that arent images
            if (tempBlock.Count > 3)
            {
                tempBlock.RemoveAt(1);
                tempBlock.RemoveAt(1);
            }

            lock (this)
            {
                // For each blocked entry, the text before its first '|' is searched for in every
                // block. After a removal, pos is decremented so the block that shifts into that
                // slot is still checked.
                foreach (string blockedStr in Program.mainFormRef.blockedImagesList)
                {
                    if (blockedStr.Split('|').Length > 0)
                    {
                        for (int pos = 0; pos < tempBlock.Count; pos++)
                        {
                            if (tempBlock[pos].ToString().IndexOf(blockedStr.Split('|')[0]) > -1)
                            {
                                tempBlock.RemoveAt(pos--);
                            }
                        }
                    }
                    else
                    {
                        for (int pos = 0; pos < tempBlock.Count; pos++)
                        {
                            if (tempBlock[pos].ToString().IndexOf(blockedStr) > -1)
                            {
                                tempBlock.RemoveAt(pos);
                            }
                        }
                    }
                }
            }

            string[] resultimages = (string[])tempBlock.ToArray(typeof(string));

            Random random = new Random(Environment.TickCount);

            // With fewer than five blocks, the message box is shown from the worker thread and no
            // event is raised.
            if (resultimages.Length < 5)
            {
                MessageBox.Show("Not enough photos in this area! Try zooming your map out by one step, this provides a larger scope and usually more pictures! TODO: Make this error NOT display when switching items.");
            }
            else
            {
                // Next(2, Length) picks an index from 2 to Length-1, so with 10 blocks it picks
                // from 2 to 9. The second parse overwrites only the fields its block contains, so
                // any field it lacks keeps the value from the first.
                parseNetImagesDataFromWeb(resultimages[random.Next(2, resultimages.Length)]);
                parseNetImagesDataFromWeb(resultimages[random.Next(2, resultimages.Length)]);

                if (add || preview)
                {
                    netimgData.panoSearchString = panoramioSearch;
                }

                try
                {
                    // Image bytes are downloaded only for preview or update. An add request passes
                    // on whatever imgData the buffer already holds.
                    if (preview)
                    {
                        netimgData.imgData = webClient.DownloadData(netimgData.imageLocation);
                    }

                    if (updatingWallpaper)
                    {
                        netimgData.imgData = webClient.DownloadData(netimgData.imageLocation);
                        // Stores the URL this update used, so subscribers can keep it for the next
                        // update.
                        netimgData.panoSearchString = mapCoordsOrSearch;
                    }
                }
                catch (WebException)
                {
                    return;
                }

                if (preview)
                {
                    handleImagesFromWeb(netimgData, true, false, false);
                }

                if (add)
                {
                    handleImagesFromWeb(netimgData, false, true, false);
                }
                if (updatingWallpaper)
                {
                    handleImagesFromWeb(netimgData, false, false, true);
                }
            }
        }

        /// <summary>
        /// Parses the fields of one image from the Panoramio response
        /// </summary>
        /// <param name="webImageData">The image's part of the response</param>
        private void parseNetImagesDataFromWeb(string webImageData)
        {
            string[] stringItems;
            // A block is treated as a photo entry only if it has more than five comma-separated
            // items and contains "ttp:". Each item is matched by its key name.
            stringItems = webImageData.Split(',');
            if (stringItems.Length > 5)
            {
                if (webImageData.IndexOf("ttp:") > -1)
                {
                    lock (this)
                    {
                        foreach (string strimage in stringItems)
                        {
                            if (strimage.IndexOf("photo_id") > -1)
                            {
                                // The key, quotes, backslashes and colons become spaces, and the
                                // result is trimmed. For example, "photo_id":123 becomes 123.
                                netimgData.imageID = strimage.Replace('\\', ' ').Replace('"', ' ').Replace("photo_id", " ").Replace(':', ' ').Trim();
                            }
                            if (strimage.IndexOf("photo_title") > -1)
                            {
                                netimgData.imageTitle = strimage.Replace('\\', ' ').Replace('"', ' ').Replace("photo_title", " ").Replace(':', ' ').Trim();
                            }
                            if (strimage.IndexOf("owner_name") > -1)
                            {
                                netimgData.imageAuthor = strimage.Replace('\\', ' ').Replace('"', ' ').Replace("owner_name", " ").Replace(':', ' ').Trim();
                            }
                            if (strimage.IndexOf("photo_url") > -1)
                            {
                                // Only " :" is removed here, so the colon inside "http:" survives.
                                // "photo_file_url" does not contain "photo_url", so the two
                                // branches never match the same item.
                                netimgData.imageURLSpace = strimage.Replace('\\', ' ').Replace('"', ' ').Replace("photo_url", " ").Replace(" :", " ").Trim();
                            }
                            if (strimage.IndexOf("photo_file_url") > -1)
                            {
                                // Besides cleaning the value, "medium" in the file URL is swapped
                                // for "original" before it is stored as the download location.
                                netimgData.imageLocation = strimage.Replace('\\', ' ').Replace('"', ' ').Replace("photo_file_url", " ").Replace(" :", " ").Replace("medium", "original").Trim();
                            }
                        }
                    }
                }
            }
        }
    }
}
