// Edits a point with a Point2DDesigner over a background image drawn here, the way a caller of the
// library does: set the value and the resources, show the dialog, read the value back.
using System;
using System.Drawing;
using BravaRex;
using BravaRex.Designers;

static class Program
{
    [STAThread]
    static void Main()
    {
        using (var background = new Bitmap(320, 240))
        using (var designer = new Point2DDesigner())
        {
            using (var graphics = Graphics.FromImage(background))
            {
                graphics.Clear(Color.Black);
                graphics.FillEllipse(Brushes.White, 110, 70, 100, 100);
            }
            designer.Point2D = new Point2D(160, 120);
            designer.Backgrounds = new Image[] { background };
            designer.CoordinateSystems = new[]
            {
                CoordinateSystem2D.Default,
                new CoordinateSystem2D(new Point2D(160, 120), 45, 1)
            };
            Console.WriteLine(designer.ShowDialog());
            Console.WriteLine("Point2D: {0}, {1}", designer.Point2D.X, designer.Point2D.Y);
        }
    }
}
