/*
 * Tests that each shape designer and its array designer open a data dialog holding their current
 * value, and that closing with OK stores the dialog's edited value while Cancel does not. Samples
 * rows feed SingleValues and ArrayValues, and both theories pass each row to
 * AssertEditedThroughDialog. That helper creates the designer by reflection, finds its value
 * property by name and drives the dialog through Dialogs.Close. Further tests cover designers that
 * start without a value and the extra texts that the ShapeRegion and Region designers show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Convert = BravaRex.Amr.Convert;
using TallaRo.Data.Dialogs;
using Xunit;

namespace BravaRex.Designers.Tests
{
    public class ShapeDesignerTests
    {
        /// <summary>
        /// Triangle and Line are the two distinct paths reused by the path, path fitting field and
        /// region rows, so changing one into the other is visible after the dialog closes.
        /// </summary>
        static readonly Path Triangle = new Path(new[] { new Point2D(0, 0), new Point2D(4, 0), new Point2D(4, 3) }, true);
        static readonly Path Line = new Path(new[] { new Point2D(1, 1), new Point2D(2, 5) }, false);

        /// <summary>
        /// Per value type: its designer, its array designer, and two values of it.
        /// </summary>
        static IEnumerable<object[]> Samples()
        {
            // These values are built once and reused, so each pair of fitting fields shares its
            // shape and differs only in its second argument, such as ArcFittingField(arc, 4)
            // against (arc, 9).
            var segment = new Segment2D(new Point2D(1, 2), new Point2D(3, 4));
            var circle = new Circle2D(new Point2D(5, 5), 3);
            var arc = new Arc2D(new Point2D(5, 5), 3, 10, 90);
            yield return new object[] { typeof(Point2DDesigner), typeof(Point2DArrayDesigner), new Point2D(1, 2), new Point2D(3, 4) };
            yield return new object[] { typeof(Segment2DDesigner), typeof(Segment2DArrayDesigner), segment, new Segment2D(new Point2D(0, 0), new Point2D(9, 9)) };
            yield return new object[] { typeof(Line2DDesigner), typeof(Line2DArrayDesigner), new Line2D(1, -1, 5), new Line2D(0, 1, -2) };
            yield return new object[] { typeof(Rectangle2DDesigner), typeof(Rectangle2DArrayDesigner), new Rectangle2D(new Point2D(1, 2), 30, 40, 20), new Rectangle2D(new Point2D(0, 0), 0, 5, 5) };
            yield return new object[] { typeof(Circle2DDesigner), typeof(Circle2DArrayDesigner), circle, new Circle2D(new Point2D(1, 1), 9) };
            yield return new object[] { typeof(Arc2DDesigner), typeof(Arc2DArrayDesigner), arc, new Arc2D(new Point2D(0, 0), 1, 45, 180) };
            yield return new object[] { typeof(BoxDesigner), typeof(BoxArrayDesigner), new Box(1, 2, 30, 40), new Box(0, 0, 8, 8) };
            yield return new object[] { typeof(LocationDesigner), typeof(LocationArrayDesigner), new Location(7, 8), new Location(1, 0) };
            yield return new object[] { typeof(PathDesigner), typeof(PathArrayDesigner), Triangle, Line };
            yield return new object[] { typeof(ArcFittingFieldDesigner), typeof(ArcFittingFieldArrayDesigner), new ArcFittingField(arc, 4), new ArcFittingField(arc, 9) };
            yield return new object[] { typeof(CircleFittingFieldDesigner), typeof(CircleFittingFieldArrayDesigner), new CircleFittingField(circle, 4), new CircleFittingField(circle, 2) };
            yield return new object[] { typeof(PathFittingFieldDesigner), typeof(PathFittingFieldArrayDesigner), new PathFittingField(Triangle, 4), new PathFittingField(Line, 1) };
            yield return new object[] { typeof(SegmentFittingFieldDesigner), typeof(SegmentFittingFieldArrayDesigner), new SegmentFittingField(segment, 4), new SegmentFittingField(segment, 6) };
            yield return new object[] { typeof(SegmentScanFieldDesigner), typeof(SegmentScanFieldArrayDesigner), new SegmentScanField(segment, 3), new SegmentScanField(segment, 5) };
            yield return new object[] { typeof(ShapeRegionDeprecatedDesigner), typeof(ShapeRegionDeprecatedArrayDesigner), new ShapeRegionDeprecated(Triangle), new ShapeRegionDeprecated(Line) };
            // This row has no single-value designer, so SingleValues drops it and only
            // ShapeRegionArrayDesigner runs here; ShapeRegionDesigner has its own test further
            // down.
            yield return new object[] { null, typeof(ShapeRegionArrayDesigner), new ShapeRegion(Triangle), new ShapeRegion(Line) };
        }

        /// <summary>
        /// Rows are reduced to designer type, starting value and edited value, which matches the
        /// theory's parameters.
        /// </summary>
        public static IEnumerable<object[]> SingleValues => Samples().Where(s => s[0] != null).Select(s => new[] { s[0], s[2], s[3] });

        /// <summary>
        /// The start is the two-item array [a, b] and the edit is the three-item array [b, a, b],
        /// so both length and order change. For Point2D this is [(1,2),(3,4)] becoming
        /// [(3,4),(1,2),(3,4)].
        /// </summary>
        public static IEnumerable<object[]> ArrayValues => Samples().Select(s => new[] { s[1], Of(s[2], s[3]), Of(s[3], s[2], s[3]) });

        static Array Of(params object[] items)
        {
            // The element type comes from the first item's runtime type, so the result is typed
            // like Point2D[] rather than object[] and can be assigned to the designer's array
            // property. Calling this with no items fails at items[0].
            var array = Array.CreateInstance(items[0].GetType(), items.Length);
            items.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// The value property of a designer is named as the designer less "Designer".
        /// </summary>
        static System.Reflection.PropertyInfo ValueProperty(Type designerType)
        {
            // For example, Point2DArrayDesigner maps to the property Point2DArray. If no property
            // has that name, GetProperty returns null and the following SetValue or GetValue call
            // throws.
            return designerType.GetProperty(designerType.Name.Substring(0, designerType.Name.Length - "Designer".Length));
        }

        /// <summary>
        /// The dialog opens on the designer's value; the user changes it to another, and OK hands
        /// that one back.
        /// </summary>
        static void AssertEditedThroughDialog(Type designerType, object value, object edited)
        {
            // The using block disposes the designer even when an assertion inside fails.
            using (var designer = (Designer)Activator.CreateInstance(designerType))
            {
                var property = ValueProperty(designerType);
                property.SetValue(designer, value);
                var result = Dialogs.Close(designer.ShowDialog, true, form =>
                {
                    var dialog = (IDataDialog)form;
                    // The dialog must open on the designer's current value; both sides are
                    // compared as the text of their Amr form.
                    Assert.Equal(Convert.ToAmr(value, false).ToString(), dialog.GetData().ToString());
                    // The edited value is placed in the dialog before it closes, and true makes it
                    // close with OK.
                    dialog.SetData(Convert.ToAmr(edited, false), "edited");
                });
                Assert.Equal(DialogResult.OK, result);
                // With strict set, the value read back may not carry members that the edited value
                // lacks.
                Assert.Equivalent(edited, property.GetValue(designer), strict: true);
            }
        }

        [Theory]
        [MemberData(nameof(SingleValues))]
        public void One_value_designer_edits_its_value_through_the_dialog(Type designerType, object value, object edited)
        {
            AssertEditedThroughDialog(designerType, value, edited);
        }

        [Theory]
        [MemberData(nameof(ArrayValues))]
        public void Array_designer_edits_its_items_in_order_through_the_dialog(Type designerType, Array value, Array edited)
        {
            // Arrays go through the same helper because the value property is found by name for
            // both single and array designers.
            AssertEditedThroughDialog(designerType, value, edited);
        }

        [Fact]
        public void Cancel_leaves_the_value_unchanged()
        {
            using (var designer = new Point2DDesigner())
            {
                designer.Point2D = new Point2D(1, 2);
                // False closes the dialog with Cancel even though (5,6) was put into it, so the
                // designer has to keep (1,2).
                var result = Dialogs.Close(designer.ShowDialog, false, form => ((IDataDialog)form).SetData(Convert.ToAmr(new Point2D(5, 6), false), "edited"));
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(new Point2D(1, 2), designer.Point2D);
            }
        }

        [Theory]
        [InlineData(typeof(PathDesigner))]
        [InlineData(typeof(ArcFittingFieldDesigner))]
        [InlineData(typeof(PathFittingFieldDesigner))]
        [InlineData(typeof(ShapeRegionDeprecatedDesigner))]
        [InlineData(typeof(ShapeRegionDesigner))]
        [InlineData(typeof(RegionDesigner))]
        [InlineData(typeof(ShapeRegionArrayDesigner))]
        public void Null_value_opens_an_empty_one_that_OK_gives_back(Type designerType)
        {
            // No value is assigned, so the designer starts with the property's default.
            using (var designer = (Designer)Activator.CreateInstance(designerType))
            {
                var property = ValueProperty(designerType);
                string shown = null;
                // The shown data must be typed after the property, so PathDesigner shows "Path"
                // and ShapeRegionArrayDesigner shows "ShapeRegionArray".
                Dialogs.Close(designer.ShowDialog, true, form => shown = ((global::Amr.Data)((IDataDialog)form).GetData()).TypeName);
                Assert.Equal(property.Name, shown);
                // After OK, the property holds an instance of its declared type rather than its
                // empty default.
                Assert.IsType(property.PropertyType, property.GetValue(designer));
            }
        }

        [Fact]
        public void ShapeRegion_designer_shows_its_systems_message_and_editor_mode_and_edits_the_region()
        {
            using (var designer = new ShapeRegionDesigner())
            {
                designer.ShapeRegion = new ShapeRegion(Triangle);
                // A single system with angle 90 and scale 2 is given, and the assertions below
                // expect it to be listed as the default and an "Absolute" entry to be listed as
                // not the default.
                designer.CoordinateSystems = new[] { new CoordinateSystem2D(new Point2D(5, 5), 90, 2) };
                designer.Message = "Draw the region";
                designer.EnableChangingEditorMode = false;
                List<string> texts = null;
                Dialogs.Close(designer.ShowDialog, true, form =>
                {
                    // The texts are read while the form is still open, before the data changes.
                    texts = Dialogs.Texts(form);
                    var dialog = (IDataDialog)form;
                    Assert.Equal(Convert.ToAmr(new ShapeRegion(Triangle), false).ToString(), dialog.GetData().ToString());
                    dialog.SetData(Convert.ToAmr(new ShapeRegion(Line), false), "edited");
                });
                Assert.Contains("Draw the region", texts);
                Assert.Contains("EnableChangingEditorMode = False", texts);
                Assert.Contains(texts, t => t.StartsWith("Absolute") && !t.EndsWith("(default)"));
                Assert.Contains(texts, t => t.Contains("Angle = 90, Scale = 2 } (default)"));
                Assert.Equivalent(new ShapeRegion(Line), designer.ShapeRegion, strict: true);

                // ShownTexts checks the texts again after the flag changes, without accepting any
                // edit.
                designer.EnableChangingEditorMode = true;
                Assert.Contains("EnableChangingEditorMode = True", Dialogs.ShownTexts(designer, false));
                designer.HideSelectors = true;
                texts = Dialogs.ShownTexts(designer, false);
                // With HideSelectors set, the editor mode text no longer appears, while the
                // message is still shown.
                Assert.DoesNotContain("EnableChangingEditorMode = False", texts);
                Assert.Contains("Draw the region", texts);
            }
        }

        [Fact]
        public void Region_designer_shows_its_message_and_edits_the_region()
        {
            // The start region is 4 by 3 with pixel 5 set, and the edit is 2 by 2 with pixel 3
            // set. The sizes differ, so the result proves the whole region was replaced.
            var region = new Region(4, 3);
            region.Pixels[5] = true;
            var edited = new Region(2, 2);
            edited.Pixels[3] = true;
            // The 4 by 3 bitmap is what the dialog lists as "Image 4x3 (default)".
            using (var background = new System.Drawing.Bitmap(4, 3))
            using (var designer = new RegionDesigner())
            {
                designer.Region = region;
                designer.Message = "Paint the region";
                designer.Backgrounds = new System.Drawing.Image[] { background };
                List<string> texts = null;
                Dialogs.Close(designer.ShowDialog, true, form =>
                {
                    texts = Dialogs.Texts(form);
                    ((IDataDialog)form).SetData(Convert.ToAmr(edited, false), "edited");
                });
                Assert.Contains("Paint the region", texts);
                Assert.Contains("Image 4x3 (default)", texts);
                Assert.Equivalent(edited, designer.Region, strict: true);

                // Hiding the selectors also removes the background image entry from the shown
                // texts.
                designer.HideSelectors = true;
                texts = Dialogs.ShownTexts(designer, false);
                Assert.DoesNotContain("Image 4x3 (default)", texts);
            }
        }
    }
}
