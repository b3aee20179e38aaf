/*
 * Hosts mainForm in a unique temporary working directory and keeps its modal dialogs from blocking
 * the tests. A WinForms timer created by start ticks every 200 ms, even inside the nested loop a
 * modal box runs. On each tick it records every modal form, hands it to onDialog, then closes it.
 * Reflection helpers read private fields and invoke private handlers. Tests run one at a time
 * because the working directory and these static fields are shared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WallChanger;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WallChanger.Tests
{
    // Runs mainForm as Program does, in a fresh current directory; closes every modal box it opens.
    public static class Harness
    {
        /// <summary>
        /// Each entry is the box's title, ": ", then its msgbox_text field, or nothing when the
        /// form has no such field. start clears the list.
        /// </summary>
        public static List<string> boxes = new List<string>();
        /// <summary>
        /// Called on the UI thread with each modal form before it is closed. start resets it to
        /// null.
        /// </summary>
        public static Action<Form> onDialog;
        static Timer closer;

        public static string newDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            return dir;
        }

        public static mainForm start()
        {
            boxes.Clear();
            onDialog = null;
            // Only one closer may tick, so the previous test's timer is disposed before a new one
            // starts.
            if (closer != null)
            {
                closer.Dispose();
            }
            closer = new Timer();
            closer.Interval = 200;
            closer.Tick += new EventHandler(closeDialogs);
            closer.Start();
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            mainForm form = new mainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        static void closeDialogs(object sender, EventArgs e)
        {
            // The loop works on a snapshot taken with ToList, since closing a form removes it from
            // OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!(f is mainForm) && f.Visible && f.Modal)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    boxes.Add(f.Text + ": " + (text != null ? text.GetValue(f) : ""));
                    if (onDialog != null)
                    {
                        onDialog(f);
                    }
                    // A form owned by another thread is closed on that thread through BeginInvoke.
                    // Otherwise it is closed only if onDialog has not already hidden it.
                    if (f.InvokeRequired)
                    {
                        f.BeginInvoke(new MethodInvoker(f.Close));
                    }
                    else if (f.Visible)
                    {
                        f.Close();
                    }
                }
            }
        }

        public static void config(string dir, string options, string localImages, string areas, string blocked, string favorites)
        {
            File.WriteAllText(Path.Combine(dir, "WorldDisplay.cfg"), "<ROOT><OPTIONS>" + options + "</OPTIONS><LOCALIMAGES>" + localImages + "</LOCALIMAGES><AREAS>" + areas +
                "</AREAS><BLOCKED>" + blocked + "</BLOCKED><USEDIMAGES></USEDIMAGES><FAVORITES>" + favorites + "</FAVORITES></ROOT>");
        }

        public static string image(string path)
        {
            return image(path, Color.White);
        }

        public static string image(string path, Color color)
        {
            // One colour covers all 8 × 8 pixels, so pixel(0,0) later tells which image was used.
            using (Bitmap bmp = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(color);
                }
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return path;
        }

        public static Color pixel(string path)
        {
            // Reading the bytes first leaves the Bitmap no handle on the file, so a test can
            // delete the file, or the form overwrite it, afterwards.
            using (Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
            {
                return bmp.GetPixel(0, 0);
            }
        }

        public static T get<T>(object o, string name)
        {
            Type type = o.GetType();
            // Walks up the base types until one declares the field. A name found nowhere ends in a
            // NullReferenceException once BaseType yields null.
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void click(object o, string handler)
        {
            // A private handler is found only when it is declared on the object's own runtime
            // type. Each call gets a null sender and EventArgs.Empty.
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        // Runs the form's message loop as Program does; false when it had not ended after 15 seconds.
        public static bool runUntilEnd(mainForm form, Action act)
        {
            bool ended = true;
            Timer once = new Timer();
            once.Interval = 300;
            // The action runs once, 300 ms into the loop, so it executes inside Application.Run
            // like a real menu click.
            once.Tick += delegate { once.Stop(); act(); };
            Timer watchdog = new Timer();
            watchdog.Interval = 15000;
            watchdog.Tick += delegate { watchdog.Stop(); ended = false; Application.ExitThread(); };
            once.Start();
            watchdog.Start();
            Application.Run(form);
            once.Dispose();
            watchdog.Dispose();
            return ended;
        }

        public static void pumpUntil(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
