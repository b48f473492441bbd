// Stand-in for the host library's value types (namespace BravaRex) that the designers edit. Each
// holds its data in public fields, which the stand-in converter reads and writes, and has the
// constructor a caller needs to make one.
namespace BravaRex
{
    public struct Point2D
    {
        public float X;
        public float Y;

        public Point2D(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Segment2D
    {
        public Point2D Point1;
        public Point2D Point2;

        public Segment2D(Point2D point1, Point2D point2)
        {
            Point1 = point1;
            Point2 = point2;
        }
    }

    /// <summary>
    /// The line A*x + B*y + C = 0.
    /// </summary>
    public struct Line2D
    {
        public float A;
        public float B;
        public float C;

        public Line2D(float a, float b, float c)
        {
            A = a;
            B = b;
            C = c;
        }
    }

    public struct Circle2D
    {
        public Point2D Center;
        public float Radius;

        public Circle2D(Point2D center, float radius)
        {
            Center = center;
            Radius = radius;
        }
    }

    public struct Arc2D
    {
        public Point2D Center;
        public float Radius;
        public float StartAngle;
        public float SweepAngle;

        public Arc2D(Point2D center, float radius, float startAngle, float sweepAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            SweepAngle = sweepAngle;
        }
    }

    public struct Rectangle2D
    {
        public Point2D Origin;
        public float Angle;
        public float Width;
        public float Height;

        public Rectangle2D(Point2D origin, float angle, float width, float height)
        {
            Origin = origin;
            Angle = angle;
            Width = width;
            Height = height;
        }
    }

    public struct Box
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Box(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public struct Location
    {
        public int X;
        public int Y;

        public Location(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct CircleFittingField
    {
        public Circle2D Axis;
        public float Width;

        public CircleFittingField(Circle2D axis, float width)
        {
            Axis = axis;
            Width = width;
        }
    }

    public struct SegmentFittingField
    {
        public Segment2D Axis;
        public float Width;

        public SegmentFittingField(Segment2D axis, float width)
        {
            Axis = axis;
            Width = width;
        }
    }

    public struct SegmentScanField
    {
        public Segment2D Axis;
        public float Width;

        public SegmentScanField(Segment2D axis, float width)
        {
            Axis = axis;
            Width = width;
        }
    }

    public struct CoordinateSystem2D
    {
        public Point2D Origin;
        public float Angle;
        public float Scale;

        public CoordinateSystem2D(Point2D origin, float angle, float scale)
        {
            Origin = origin;
            Angle = angle;
            Scale = scale;
        }

        /// <summary>
        /// The identity system: origin at zero, no rotation, scale one.
        /// </summary>
        public static CoordinateSystem2D Default => new CoordinateSystem2D(new Point2D(0, 0), 0, 1);

        public bool IsDefault => Origin.X == 0 && Origin.Y == 0 && Angle == 0 && Scale == 1;
    }

    public class Path
    {
        public Point2D[] Points;
        public bool IsClosed;

        public Path(Point2D[] points, bool isClosed)
        {
            Points = points;
            IsClosed = isClosed;
        }
    }

    public class ArcFittingField
    {
        public Arc2D Axis;
        public float Width;

        public ArcFittingField(Arc2D axis, float width)
        {
            Axis = axis;
            Width = width;
        }
    }

    public class PathFittingField
    {
        public Path Axis;
        public float Width;

        public PathFittingField(Path axis, float width)
        {
            Axis = axis;
            Width = width;
        }
    }

    public class ShapeRegion
    {
        public Path Outline;

        public ShapeRegion(Path outline)
        {
            Outline = outline;
        }
    }

    public class ShapeRegionDeprecated
    {
        public Path Outline;

        public ShapeRegionDeprecated(Path outline)
        {
            Outline = outline;
        }
    }

    /// <summary>
    /// A set of pixels in a frame of the given size, row by row.
    /// </summary>
    public class Region
    {
        public int FrameWidth;
        public int FrameHeight;
        public bool[] Pixels;

        public Region(int frameWidth, int frameHeight)
        {
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            Pixels = new bool[frameWidth * frameHeight];
        }
    }

    /// <summary>
    /// The settings and template region a matching model was built from.
    /// </summary>
    public abstract class TemplateModel
    {
        public Region Template;
        public int MinPyramidLevel;
        public int? MaxPyramidLevel;
        public float MinAngle;
        public float MaxAngle;
        public float AnglePrecision;
        public float MinScale;
        public float MaxScale;
        public float ScalePrecision;
        public Rectangle2D? ReferenceFrame;
    }

    public abstract class EdgeTemplateModel : TemplateModel
    {
        public float SmoothingStdDev;
        public float EdgeMagnitudeThreshold;
        public float EdgeHysteresis;
        public float EdgeCompleteness;
        public int? MemoryLimit;
    }

    public class EdgeModel : EdgeTemplateModel
    {
    }

    public class EdgeModel2 : EdgeTemplateModel
    {
    }

    public class GrayModel : TemplateModel
    {
    }

    public class GrayModel2 : TemplateModel
    {
    }

    public class TextSegmentation
    {
        public float CharacterWidth;
        public float CharacterHeight;
    }

    public class OcrModel
    {
        public string[] Characters;
    }

    public class RectificationMap
    {
        public int Width;
        public int Height;
    }

    public class EdgeGoldenTemplate
    {
        public Region Region;
        public float MaxDistance;
    }

    public class GrayGoldenTemplate
    {
        public Region Region;
        public float MaxDifference;
    }
}
