/*
 * Checks behaviour the designers share, mostly through Point2DDesigner: how background images and
 * coordinate systems become resources, when those resources are rebuilt, which window settings
 * reach the form, theming, and how a designer lives in a container and after Dispose. Most tests
 * open the real modal dialog through Dialogs.Close or Dialogs.ShownTexts, which close it from
 * Application.Idle and hand over the shown form or its visible texts. SystemResources skips the
 * dialog and reads the resources straight from OnPopulateResources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRoStudio.Data;
using Xunit;

namespace BravaRex.Designers.Tests
{
    public class DesignerRuleTests
    {
        /// <summary>
        /// Turned moves the origin to (5, 5) and rotates by 90, and Scaled differs from the
        /// identity only by scale 2, so neither passes CoordinateSystem2D.IsDefault and both can be
        /// told apart from the Absolute entry.
        /// </summary>
        static readonly CoordinateSystem2D Turned = new CoordinateSystem2D(new Point2D(5, 5), 90, 1);
        static readonly CoordinateSystem2D Scaled = new CoordinateSystem2D(new Point2D(0, 0), 0, 2);

        [Fact]
        public void Every_background_reaches_the_dialog_and_the_first_is_default()
        {
            // Each background is expected to appear as "Image" with its width and height, and only
            // the first is marked "(default)": the 64x48 bitmap shows as "Image 64x48 (default)"
            // and the 32x16 one as plain "Image 32x16".
            using (var first = new Bitmap(64, 48))
            using (var second = new Bitmap(32, 16))
            using (var designer = new Point2DDesigner())
            {
                designer.Backgrounds = new Image[] { first, second };
                var texts = Dialogs.ShownTexts(designer, false);
                Assert.Contains("Image 64x48 (default)", texts);
                Assert.Contains("Image 32x16", texts);
            }
        }

        [Fact]
        public void Null_and_disposed_backgrounds_throw_on_assignment_and_when_the_dialog_opens()
        {
            // The image stays usable until later in the test, while the second bitmap is disposed
            // at once and so is already invalid when assigned.
            var image = new Bitmap(8, 8);
            var disposed = new Bitmap(8, 8);
            disposed.Dispose();
            using (var designer = new Point2DDesigner())
            {
                // The setter is expected to check every entry, throw the matching exception type
                // and name the position of the bad entry, index 1 in both the null and the
                // disposed case.
                var nullEntry = Assert.Throws<NullReferenceException>(() => designer.Backgrounds = new Image[] { image, null });
                Assert.Contains("index 1", nullEntry.Message);
                var disposedEntry = Assert.Throws<ObjectDisposedException>(() => designer.Backgrounds = new Image[] { image, disposed });
                Assert.Contains("index 1", disposedEntry.Message);

                // The designer is expected to keep this very array, so disposing the image or
                // nulling its entry after assignment is not caught by the setter but is caught
                // again when ShowDialog opens the dialog.
                var backgrounds = new Image[] { image };
                designer.Backgrounds = backgrounds;
                image.Dispose();
                Assert.Throws<ObjectDisposedException>(() => Dialogs.Close(designer.ShowDialog, false));
                backgrounds[0] = null;
                Assert.Throws<NullReferenceException>(() => Dialogs.Close(designer.ShowDialog, false));
            }
        }

        /// <summary>
        /// Gives only the CoordinateSystemResource entries that OnPopulateResources adds for the
        /// given systems, in the order they were added; a new designer is made on each call so no
        /// earlier setting carries over.
        /// </summary>
        static List<CoordinateSystemResource> SystemResources(CoordinateSystem2D[] systems)
        {
            using (var designer = new Point2DDesigner())
            {
                designer.CoordinateSystems = systems;
                var resources = new List<IDataResource>();
                designer.OnPopulateResources(resources);
                return resources.OfType<CoordinateSystemResource>().ToList();
            }
        }

        [Fact]
        public void Absolute_system_is_offered_first_and_the_first_given_system_is_default()
        {
            // With no systems given, only the Absolute entry is offered, and it is the default.
            var none = SystemResources(null);
            Assert.Equal("Absolute", Assert.Single(none).Caption);
            Assert.True(none[0].IsDefault);

            // Given systems follow Absolute with a null caption, and the first of them takes the
            // default flag away from Absolute.
            var one = SystemResources(new[] { Turned });
            Assert.Equal(new[] { "Absolute", null }, one.Select(r => r.Caption));
            Assert.Equal(new[] { false, true }, one.Select(r => r.IsDefault));

            // A given identity system is not offered a second time: of Default, Turned and Scaled
            // only Turned and Scaled follow Absolute, so Turned becomes the default, as the Angle
            // of 90 in its Transform confirms.
            var withAbsolute = SystemResources(new[] { CoordinateSystem2D.Default, Turned, Scaled });
            Assert.Equal(new[] { "Absolute", null, null }, withAbsolute.Select(r => r.Caption));
            Assert.Equal(new[] { false, true, false }, withAbsolute.Select(r => r.IsDefault));
            Assert.Equal(90f, withAbsolute[1].Transform["Angle"]);
        }

        [Fact]
        public void Resources_are_rebuilt_only_after_Backgrounds_or_CoordinateSystems_change()
        {
            using (var large = new Bitmap(64, 48))
            using (var small = new Bitmap(32, 16))
            using (var designer = new Point2DDesigner())
            {
                // The same array object is reused below, so the test can change its entry without
                // handing the designer a new array.
                var backgrounds = new Image[] { large };
                designer.Backgrounds = backgrounds;
                Assert.Contains("Image 64x48 (default)", Dialogs.ShownTexts(designer, false));

                // Assigning the same array again is expected to count as no change: the dialog
                // still shows the 64x48 image although the entry now holds the 32x16 one.
                backgrounds[0] = small;
                designer.Backgrounds = backgrounds;
                Assert.Contains("Image 64x48 (default)", Dialogs.ShownTexts(designer, false));

                // Setting CoordinateSystems rebuilds the resources, which then read the changed
                // array and show 32x16 as the default.
                designer.CoordinateSystems = new[] { Turned };
                Assert.Contains("Image 32x16 (default)", Dialogs.ShownTexts(designer, false));

                // A new array counts as a change, so the 64x48 image is the default again.
                designer.Backgrounds = new Image[] { large };
                Assert.Contains("Image 64x48 (default)", Dialogs.ShownTexts(designer, false));
            }
        }

        [Fact]
        public void Window_settings_reach_the_form_before_it_shows()
        {
            using (var icon = new Icon(SystemIcons.Information, 32, 32))
            using (var designer = new Point2DDesigner())
            {
                // Keeps the form from the second showing so its properties can be checked after
                // the dialog has closed.
                Form shown = null;
                // Before any Title is set, the window caption is expected to be "Point2D".
                Dialogs.Close(designer.ShowDialog, false, form => Assert.Equal("Point2D", form.Text));

                designer.Title = "Pick the centre";
                designer.Size = new Size(500, 400);
                designer.StartPosition = FormStartPosition.Manual;
                designer.StartLocation = new Point(20, 30);
                designer.Icon = icon;
                designer.Message = "Click the centre";
                // HideSelectors is expected to hide the coordinate-system selector; since
                // Dialogs.Texts collects only visible controls, no text starting with "Absolute"
                // may remain.
                designer.HideSelectors = true;
                List<string> texts = null;
                Dialogs.Close(designer.ShowDialog, false, form =>
                {
                    shown = form;
                    texts = Dialogs.Texts(form);
                    // Size and Location are checked while the form is visible, so they must
                    // already have been applied when it showed.
                    Assert.Equal(new Size(500, 400), form.Size);
                    Assert.Equal(new Point(20, 30), form.Location);
                });
                Assert.Equal("Pick the centre", shown.Text);
                Assert.Equal(FormStartPosition.Manual, shown.StartPosition);
                Assert.Same(icon, shown.Icon);
                Assert.Contains("Click the centre", texts);
                Assert.DoesNotContain(texts, t => t.StartsWith("Absolute"));
            }
        }

        [Fact]
        public void SetTheme_colours_a_themed_form_and_refuses_the_others()
        {
            using (var designer = new Point2DDesigner())
            using (var ocr = new OcrModelDesigner())
            {
                // SetTheme takes the foreground first and the background second: White and Black
                // give a form with ForeColor White and BackColor Black.
                designer.SetTheme(Color.White, Color.Black, Designer.IconSet.Dark);
                Dialogs.Close(designer.ShowDialog, false, form =>
                {
                    Assert.Equal(Color.Black, form.BackColor);
                    Assert.Equal(Color.White, form.ForeColor);
                });
                // OcrModelDesigner is expected to refuse any theme with NotSupportedException.
                Assert.Throws<NotSupportedException>(() => ocr.SetTheme(Color.White, Color.Black, Designer.IconSet.Light));
            }
        }

        [Fact]
        public void Designer_joins_its_container_and_refuses_use_after_Dispose()
        {
            using (var container = new Container())
            {
                // The constructor that takes a container is expected to add the designer to that
                // container's Components.
                var designer = new Point2DDesigner(container);
                Assert.Contains(designer, container.Components.Cast<IComponent>());
                int disposed = 0;
                designer.Disposed += (sender, e) => disposed++;
                // Dispose is expected to raise Disposed exactly once and set IsDisposed; the
                // counter is read before the container disposes its components at the end of the
                // using block.
                designer.Dispose();
                Assert.Equal(1, disposed);
                Assert.True(designer.IsDisposed);
                // After Dispose, both a property getter and ShowDialog are expected to throw
                // ObjectDisposedException.
                Assert.Throws<ObjectDisposedException>(() => designer.Point2D);
                Assert.Throws<ObjectDisposedException>(() => designer.ShowDialog());
            }
        }
    }
}
