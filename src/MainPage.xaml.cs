/*
 * Draws a spiral polyline one point per click. InitializeComponent loads MainPage.xaml and looks
 * up the named elements, and the constructor then seeds Poly1 with the centre (400,150). Each
 * button1 click increments count, shows it, and appends a point at radius 50+count and angle
 * 0.5*count radians. button2 adds 100 such points, and button3 clears the points and resets count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace SilverlightApplication1
{
    public class MainPage : UserControl
    {
        internal Grid LayoutRoot;
        internal TextBlock textBlock1;
        internal Button button1;
        internal Button button2;
        internal Button button3;
        internal Canvas Canvas1;
        internal System.Windows.Shapes.Polyline Poly1;

        private bool _contentLoaded;
        /// <summary>
        /// This is static, so it is shared by every MainPage instance and is not reset when a new
        /// page is built.
        /// </summary>
        private static int count = 0;
        public MainPage()
        {
            // This must run before Poly1 is used, because it assigns the field from the loaded
            // XAML.
            InitializeComponent();
            Point p0 = new Point();
            p0.X = 400;
            p0.Y = 150;
            Poly1.Points.Add(p0);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            count++;
            string msg = "button clicked " + count + " times";
            textBlock1.Text = msg;
            Point p = new Point();
            // Sin drives X and Cos drives Y. For count=1 the radius is 51 and the angle 0.5,
            // giving roughly (424.4, 194.8).
            p.X = 400 + (50 + count) * Math.Sin(0.5 * count);
            p.Y = 150 + (50 + count) * Math.Cos(0.5 * count);
            Poly1.Points.Add(p);
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 100; i++)
                button1_Click(sender, e);
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // This also removes the seeded centre point, so after a reset the line starts at the
            // first computed point.
            Poly1.Points.Clear();
            count = 0;
        }



        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/SilverlightApplication1;component/MainPage.xaml", UriKind.Relative));
                this.LayoutRoot = (Grid)base.FindName("LayoutRoot");
                this.textBlock1 = (TextBlock)base.FindName("textBlock1");
                this.button1 = (Button)base.FindName("button1");
                this.button2 = (Button)base.FindName("button2");
                this.button3 = (Button)base.FindName("button3");
                this.Canvas1 = (Canvas)base.FindName("Canvas1");
                this.Poly1 = (System.Windows.Shapes.Polyline)base.FindName("Poly1");
            }
        }
    }
}
