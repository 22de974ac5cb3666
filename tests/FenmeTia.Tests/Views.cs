/*
 * Sets up one visible form holding all five wave views on a single controller, so tests can click
 * the views and inspect their drawing. The constructor docks the point-wave strip at the bottom
 * and the analyser on the right. It shows the form before any Init, passes the controller to each
 * view through an object reference, and then makes visible only the centre view that viewType
 * picks. Static helpers read private fields, raise mouse clicks, render a control to a bitmap and
 * count pixels by colour.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FenmeTia.sdtWave;

namespace FenmeTia.Tests
{
    /// <summary>
    /// The wave views on one form, initialised as the main window does after opening a file.
    /// </summary>
    public sealed class Views : IDisposable
    {
        public readonly CSDTController Ctrl;
        public readonly Form Form = new Form { Width = 1400, Height = 900 };
        public readonly SDTMultiWavesView Waves = new SDTMultiWavesView();
        public readonly SDTDataTable Table = new SDTDataTable();
        public readonly SDTMultiImageMapView Map = new SDTMultiImageMapView();
        public readonly SDTMultiPointWavesView Points = new SDTMultiPointWavesView { Dock = DockStyle.Bottom, Height = 250 };
        public readonly SDTAnalyserWave Analyser = new SDTAnalyserWave { Dock = DockStyle.Right, Width = 450 };

        public Views(int viewType = 0)
        {
            Ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            Ctrl.UIParam.ViewType = viewType;
            var center = new Panel { Dock = DockStyle.Fill };
            center.Controls.Add(Waves);
            center.Controls.Add(Table);
            center.Controls.Add(Map);
            Form.Controls.Add(center);
            Form.Controls.Add(Points);
            Form.Controls.Add(Analyser);
            Form.Show();
            object obj = Ctrl;
            // Init takes the controller through a ref object, so all views share the one instance.
            Points.Init(ref obj);
            Waves.Init(ref obj);
            Analyser.Init(ref obj);
            Map.Init(ref obj);
            Table.SummaryDataSourceTable = null;
            Table.Init(ref obj);
            // 0 shows the waves, 1 the table and 2 the map, matching the UIParam.ViewType code set
            // above.
            Waves.Visible = viewType == 0;
            Table.Visible = viewType == 1;
            Map.Visible = viewType == 2;
            // Lets pending layout and paint messages run, so the views are drawn before a test
            // inspects them.
            Application.DoEvents();
        }

        public static T Get<T>(object o, string field)
        {
            // Looks up public or private instance fields. GetField returns null for a missing
            // name, which makes the GetValue call throw.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(Control c, int x, int y)
        {
            // Calls the protected OnMouseClick directly, which raises MouseClick handlers for one
            // left click at (x, y) without real mouse input.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        public static Bitmap Snap(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        /// <summary>Pixels in the bitmap that the predicate picks.</summary>
        public static int Count(Bitmap bmp, Func<Color, bool> pick)
        {
            var n = 0;
            // Visits every pixel with GetPixel, column by column.
            for (var x = 0; x < bmp.Width; x++)
                for (var y = 0; y < bmp.Height; y++)
                    if (pick(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        /// <summary>
        /// Dark means all three channels are under 100; Red needs red above 200 with green and blue
        /// under 80.
        /// </summary>
        public static bool Dark(Color c) => c.R < 100 && c.G < 100 && c.B < 100;
        public static bool Red(Color c) => c.R > 200 && c.G < 80 && c.B < 80;

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
