// Stand-in for the host library's converter between its value types and typed data
// (BravaRex.Amr.Convert, TallaRo.Interop.BravaRexAmrConverter). One generic core converts field by
// field both ways, nested values and lists included; the named methods are one-liners over it. The
// flag asks for a deep copy: with false, arrays of numbers may be shared with the source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using global::Amr;

namespace BravaRex.Amr
{
    public static class Convert
    {
        public static Data ToAmr<T>(this T value, bool copy)
        {
            return (Data)Pack(value, copy);
        }

        public static Point2D ToPoint2D(Data data, bool copy) => To<Point2D>(data, copy);
        public static Segment2D ToSegment2D(Data data, bool copy) => To<Segment2D>(data, copy);
        public static Line2D ToLine2D(Data data, bool copy) => To<Line2D>(data, copy);
        public static Circle2D ToCircle2D(Data data, bool copy) => To<Circle2D>(data, copy);
        public static Arc2D ToArc2D(Data data, bool copy) => To<Arc2D>(data, copy);
        public static Rectangle2D ToRectangle2D(Data data, bool copy) => To<Rectangle2D>(data, copy);
        public static Box ToBox(Data data, bool copy) => To<Box>(data, copy);
        public static Location ToLocation(Data data, bool copy) => To<Location>(data, copy);
        public static Path ToPath(Data data, bool copy) => To<Path>(data, copy);
        public static ArcFittingField ToArcFittingField(Data data, bool copy) => To<ArcFittingField>(data, copy);
        public static CircleFittingField ToCircleFittingField(Data data, bool copy) => To<CircleFittingField>(data, copy);
        public static PathFittingField ToPathFittingField(Data data, bool copy) => To<PathFittingField>(data, copy);
        public static SegmentFittingField ToSegmentFittingField(Data data, bool copy) => To<SegmentFittingField>(data, copy);
        public static SegmentScanField ToSegmentScanField(Data data, bool copy) => To<SegmentScanField>(data, copy);
        public static ShapeRegion ToShapeRegion(Data data, bool copy) => To<ShapeRegion>(data, copy);
        public static ShapeRegionDeprecated ToShapeRegionDeprecated(Data data, bool copy) => To<ShapeRegionDeprecated>(data, copy);
        public static TextSegmentation ToTextSegmentation(Data data, bool copy) => To<TextSegmentation>(data, copy);
        public static EdgeModel ToEdgeModel(Data data, bool copy) => To<EdgeModel>(data, copy);
        public static EdgeModel2 ToEdgeModel2(Data data, bool copy) => To<EdgeModel2>(data, copy);
        public static GrayModel ToGrayModel(Data data, bool copy) => To<GrayModel>(data, copy);
        public static GrayModel2 ToGrayModel2(Data data, bool copy) => To<GrayModel2>(data, copy);
        public static RectificationMap ToRectificationMap(this Data data, bool copy) => To<RectificationMap>(data, copy);
        public static EdgeGoldenTemplate ToEdgeGoldenTemplate(this Data data, bool copy) => To<EdgeGoldenTemplate>(data, copy);
        public static GrayGoldenTemplate ToGrayGoldenTemplate(this Data data, bool copy) => To<GrayGoldenTemplate>(data, copy);
        public static OcrModel ToOcrModel(this Data data, bool copy) => To<OcrModel>(data, copy);
        public static Region ToRegion(Data data) => To<Region>(data, true);

        public static void ToPoint2DList(Data data, bool copy, List<Point2D> list) => Fill(data, copy, list);
        public static void ToSegment2DList(Data data, bool copy, List<Segment2D> list) => Fill(data, copy, list);
        public static void ToLine2DList(Data data, bool copy, List<Line2D> list) => Fill(data, copy, list);
        public static void ToCircle2DList(Data data, bool copy, List<Circle2D> list) => Fill(data, copy, list);
        public static void ToArc2DList(Data data, bool copy, List<Arc2D> list) => Fill(data, copy, list);
        public static void ToRectangle2DList(Data data, bool copy, List<Rectangle2D> list) => Fill(data, copy, list);
        public static void ToBoxList(Data data, bool copy, List<Box> list) => Fill(data, copy, list);
        public static void ToLocationList(Data data, bool copy, List<Location> list) => Fill(data, copy, list);
        public static void ToPathList(Data data, bool copy, List<Path> list) => Fill(data, copy, list);
        public static void ToArcFittingFieldList(Data data, bool copy, List<ArcFittingField> list) => Fill(data, copy, list);
        public static void ToCircleFittingFieldList(Data data, bool copy, List<CircleFittingField> list) => Fill(data, copy, list);
        public static void ToPathFittingFieldList(Data data, bool copy, List<PathFittingField> list) => Fill(data, copy, list);
        public static void ToSegmentFittingFieldList(Data data, bool copy, List<SegmentFittingField> list) => Fill(data, copy, list);
        public static void ToSegmentScanFieldList(Data data, bool copy, List<SegmentScanField> list) => Fill(data, copy, list);
        public static void ToShapeRegionDeprecatedList(Data data, bool copy, List<ShapeRegionDeprecated> list) => Fill(data, copy, list);

        internal static T To<T>(Data data, bool copy)
        {
            return (T)Unpack(data, typeof(T), copy);
        }

        static void Fill<T>(Data data, bool copy, List<T> list)
        {
            var items = To<T[]>(data, copy);
            list.Clear();
            list.AddRange(items);
        }

        static bool IsPlain(System.Type type)
        {
            return type.IsPrimitive || type == typeof(string);
        }

        static System.Type ElementType(System.Type listType)
        {
            return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0];
        }

        static FieldInfo[] Fields(System.Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// A value as a field of a Struct holds it: plain values as they are, arrays of plain values
        /// as arrays, lists as Amr.List, everything else as an Amr.Struct of its public fields.
        /// </summary>
        static object Pack(object value, bool copy)
        {
            if (value == null || IsPlain(value.GetType()))
                return value;
            if (value is Array array && IsPlain(array.GetType().GetElementType()))
                return copy ? array.Clone() : array;
            if (value is Image image)
                return PackImage(image);
            if (value is IList items)
            {
                var list = new global::Amr.List(ElementType(value.GetType()).Name);
                foreach (var item in items)
                    list.Add((Data)Pack(item, copy));
                return list;
            }
            var data = new Struct(value.GetType().Name);
            foreach (var field in Fields(value.GetType()))
                data[field.Name] = Pack(field.GetValue(value), copy);
            return data;
        }

        static object Unpack(object stored, System.Type type, bool copy)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (stored == null)
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            type = underlying ?? type;
            if (stored is global::Amr.List list)
            {
                var elementType = ElementType(type);
                if (list.ElementTypeName != elementType.Name)
                    throw new InvalidCastException(list.TypeName + " is not an array of " + elementType.Name);
                var items = type.IsArray ? Array.CreateInstance(elementType, list.Items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Items.Count; i++)
                {
                    var item = Unpack(list.Items[i], elementType, copy);
                    if (type.IsArray)
                        items[i] = item;
                    else
                        items.Add(item);
                }
                return items;
            }
            if (stored is Struct data)
            {
                if (data.TypeName != type.Name)
                    throw new InvalidCastException(data.TypeName + " is not " + type.Name);
                var value = FormatterServices.GetUninitializedObject(type);
                foreach (var field in Fields(type))
                    field.SetValue(value, Unpack(data[field.Name], field.FieldType, copy));
                return value;
            }
            return copy && stored is Array array ? array.Clone() : stored;
        }

        /// <summary>
        /// An image as an "Image" struct: its width, height and ARGB pixels, row by row.
        /// </summary>
        static Struct PackImage(Image image)
        {
            using (var bitmap = new Bitmap(image))
            {
                var bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var pixels = new int[bitmap.Width * bitmap.Height];
                for (int y = 0; y < bitmap.Height; y++)
                    Marshal.Copy(bits.Scan0 + y * bits.Stride, pixels, y * bitmap.Width, bitmap.Width);
                bitmap.UnlockBits(bits);
                var data = new Struct("Image");
                data["Width"] = bitmap.Width;
                data["Height"] = bitmap.Height;
                data["Pixels"] = pixels;
                return data;
            }
        }
    }
}

namespace TallaRo.Interop
{
    public static class BravaRexAmrConverter
    {
        public static BravaRex.ShapeRegion[] ConvertShapeRegionArray(global::Amr.Data data, bool copy)
        {
            return BravaRex.Amr.Convert.To<BravaRex.ShapeRegion[]>(data, copy);
        }

        public static global::Amr.Data ToAmrList(BravaRex.ShapeRegion[] regions, bool copy)
        {
            return BravaRex.Amr.Convert.ToAmr(regions, copy);
        }
    }
}
