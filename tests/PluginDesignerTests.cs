/*
 * Checks the designers that host a plugin window: the two golden template designers, OCR training,
 * text segmentation and camera calibration. The tests reach into the shown window through
 * IDataDialog and DataWindow, or read the resources from OnPopulateResources, and use dynamic
 * where designers share method names but no common type. They cover the model going in and out on
 * OK and Cancel, which resources the window receives, window geometry and icon, a finalizer that
 * leaves the window undisposed, and plugin config bytes that are kept on Cancel and read back on
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.OcrEditors;
using TallaRoStudio.Data;
using Xunit;
using Convert = BravaRex.Amr.Convert;

namespace BravaRex.Designers.Tests
{
    public class PluginDesignerTests
    {
        /// <summary>
        /// Pixel 1 is set so the region is not empty, and callers give each region its own size so
        /// the regions can be told apart.
        /// </summary>
        static Region Region(int width, int height)
        {
            var region = new Region(width, height);
            region.Pixels[1] = true;
            return region;
        }

        [Theory]
        [InlineData(typeof(GoldenTemplateEdgesDesigner), "EdgeGoldenTemplate")]
        [InlineData(typeof(GoldenTemplateGrayDesigner), "GrayGoldenTemplate")]
        public void Golden_template_designer_gives_back_the_model_after_OK(Type designerType, string modelName)
        {
            using (var designer = (Designer)Activator.CreateInstance(designerType))
            {
                // Both golden template designers have GetGoldenTemplateModel and
                // SetGoldenTemplateModel but share no type that declares them, so they are called
                // through dynamic.
                dynamic golden = designer;
                string shown = null;
                // The Amr.Data from the shown window carries a TypeName that is expected to name
                // the model type the designer edits, such as EdgeGoldenTemplate, and even with no
                // model set, OK still gives a model of that type.
                Dialogs.Close(designer.ShowDialog, true, form => shown = ((global::Amr.Data)((IDataDialog)form).GetData()).TypeName);
                Assert.Equal(modelName, shown);
                Assert.Equal(modelName, golden.GetGoldenTemplateModel().GetType().Name);

                // The model type is found by name in the assembly that defines Region, such as
                // BravaRex.GrayGoldenTemplate, and made with its parameterless constructor.
                dynamic model = Activator.CreateInstance(typeof(Region).Assembly.GetType("BravaRex." + modelName));
                model.Region = Region(3, 3);
                golden.SetGoldenTemplateModel(model);
                // Cancel makes the getter give null without dropping the model that was set, since
                // the next OK gives it back unchanged.
                Dialogs.Close(designer.ShowDialog, false);
                Assert.Null(golden.GetGoldenTemplateModel());
                Dialogs.Close(designer.ShowDialog, true);
                Assert.Equivalent(model, golden.GetGoldenTemplateModel(), true);
            }
        }

        [Fact]
        public void Ocr_designer_hands_its_regions_in_order_and_gives_back_the_model()
        {
            var model = new OcrModel { Characters = new[] { "A", "B" } };
            using (var designer = new OcrModelDesigner())
            {
                designer.SetOcrModel(model);
                // The regions are expected to reach the window as one RegionArray text that lists
                // them in the given order, the 4x3 region with its 12 pixels before the 6x2 one.
                designer.Regions = new[] { Region(4, 3), Region(6, 2) };
                var texts = Dialogs.ShownTexts(designer, true);
                Assert.Single(texts, t => t.StartsWith("Regions RegionArray ["));
                Assert.Contains(texts, t => t.Contains("[Region { FrameWidth = 4, FrameHeight = 3, Pixels = Boolean[12] }, Region { FrameWidth = 6, FrameHeight = 2,"));
                // The model set before showing comes back equal in content after OK.
                Assert.Equivalent(model, designer.GetOcrModel(), true);
            }
        }

        /// <summary>
        /// A new list is filled on each call, so each call shows the resources for the settings at
        /// that moment.
        /// </summary>
        static List<IDataResource> Resources(TextSegmentationDesigner designer)
        {
            var resources = new List<IDataResource>();
            designer.OnPopulateResources(resources);
            return resources;
        }

        [Fact]
        public void Text_segmentation_designer_hands_its_roi_image_and_setup_resources()
        {
            var roi = new Rectangle2D(new Point2D(1, 2), 0, 30, 10);
            var alignment = new CoordinateSystem2D(new Point2D(3, 4), 10, 1);
            var segmentation = new TextSegmentation { CharacterWidth = 8, CharacterHeight = 12 };
            using (var first = new Bitmap(16, 8))
            using (var second = new Bitmap(8, 8))
            using (var designer = new TextSegmentationDesigner())
            {
                // Before any setting, there is a SkipQuickSetupResource and a
                // DisableUsingStaticRoi but no rectangle resource, so no ROI is passed.
                Assert.Single(Resources(designer).OfType<SkipQuickSetupResource>());
                Assert.Single(Resources(designer).OfType<DisableUsingStaticRoi>());
                Assert.Empty(Resources(designer).OfType<Rectangle2DCollectionResource>());

                designer.Roi = roi;
                designer.RoiAlignment = alignment;
                designer.Backgrounds = new Image[] { first, second };
                designer.ShowQuickSetupOnStartup = true;
                var resources = Resources(designer);
                // The ROI becomes the single rectangle of a collection captioned "inRoi", equal in
                // text form to what Convert.ToAmr(roi, false) gives.
                var rectangles = Assert.Single(resources.OfType<Rectangle2DCollectionResource>());
                Assert.Equal("inRoi", rectangles.Caption);
                Assert.Equal(Convert.ToAmr(roi, false).ToString(), Assert.Single(rectangles.Rectangles.Items).ToString());
                // RoiAlignment becomes a coordinate system captioned "inRoiAlignment", and its
                // Angle of 10 shows that the given system, not the identity, was handed over.
                Assert.Equal(10f, resources.OfType<CoordinateSystemResource>().Single(r => r.Caption == "inRoiAlignment").Transform["Angle"]);
                var images = resources.OfType<BackgroundImageResource>().ToList();
                // Only the first background gets the "inImage" caption and identifier; the second
                // has null for both.
                Assert.Equal(new[] { "inImage", null }, images.Select(r => r.Caption));
                Assert.Equal(new[] { "inImage", null }, images.Select(r => r.Identifier));
                // Setting ShowQuickSetupOnStartup to true removes the SkipQuickSetupResource,
                // while DisableUsingStaticRoi stays in both cases.
                Assert.Empty(resources.OfType<SkipQuickSetupResource>());
                Assert.Single(resources.OfType<DisableUsingStaticRoi>());

                designer.SetTextSegmentation(segmentation);
                var texts = Dialogs.ShownTexts(designer, true);
                Assert.Contains(texts, t => t.StartsWith("inRoi Rectangle2DArray"));
                // The first background shows in the window as "inImage 16x8 (default)".
                Assert.Contains("inImage 16x8 (default)", texts);
                Assert.Equivalent(segmentation, designer.GetTextSegmentation(), true);

                // With Roi set back to null, the next dialog gets no rectangle array.
                designer.Roi = null;
                Assert.DoesNotContain(Dialogs.ShownTexts(designer, false), t => t.StartsWith("inRoi Rectangle2DArray"));
            }
        }

        [Fact]
        public void Camera_calibration_designer_takes_the_window_geometry_once_and_hides_the_icon()
        {
            var map = new RectificationMap { Width = 320, Height = 240 };
            using (var designer = new CameraCalibrationDesigner())
            {
                designer.SetRectificationMap(map);
                // HideIcon is expected to turn off the form's ShowIcon.
                designer.HideIcon = true;
                Form shown = null;
                Dialogs.Close(designer.ShowDialog, true, form =>
                {
                    shown = form;
                    Assert.False(form.ShowIcon);
                    Assert.Equal(designer.Size, form.Size);
                });
                // On the first showing the designer takes the window's size, so afterwards Size is
                // no longer empty and matches the form.
                Assert.NotEqual(Size.Empty, designer.Size);
                Assert.Equivalent(map, designer.GetRectificationMap(), true);

                // Once set, Size is expected to stay as set and to be applied to the window, which
                // is the same form as in the first showing, since that earlier reference now
                // reports 300x200.
                designer.Size = new Size(300, 200);
                designer.HideIcon = false;
                Dialogs.Close(designer.ShowDialog, false, form => Assert.True(form.ShowIcon));
                Assert.Equal(new Size(300, 200), designer.Size);
                Assert.Equal(new Size(300, 200), shown.Size);
                // Cancel gives no rectification map, though one was set before.
                Assert.Null(designer.GetRectificationMap());
            }
        }

        [Theory]
        [InlineData(typeof(GoldenTemplateGrayDesigner))]
        [InlineData(typeof(OcrModelDesigner))]
        [InlineData(typeof(TextSegmentationDesigner))]
        [InlineData(typeof(CameraCalibrationDesigner))]
        public void Finalizer_leaves_the_plugin_window_alone(Type designerType)
        {
            // The designer is made and dropped on a thread of its own, so no live stack holds it.
            Form window = null;
            var thread = new System.Threading.Thread(() =>
            {
                // The editor is either a DataPlugin that owns a Window or a Form itself, and
                // anything else fails the cast.
                var editor = ((Designer)Activator.CreateInstance(designerType)).Editor;
                window = (editor as DataPlugin)?.Window ?? (Form)editor;
            });
            thread.Start();
            thread.Join();
            // Collecting and then waiting for finalizers runs the dropped designer's finalizer
            // before the check, and the test disposes the window itself afterwards.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(window.IsDisposed);
            window.Dispose();
        }

        [Theory]
        [InlineData(typeof(GoldenTemplateEdgesDesigner), "CreateGoldenTemplateWindow")]
        [InlineData(typeof(GoldenTemplateGrayDesigner), "CreateGoldenTemplateWindow")]
        [InlineData(typeof(OcrModelDesigner), "PluginOcrTrain")]
        [InlineData(typeof(TextSegmentationDesigner), "PluginTextSegmentation")]
        [InlineData(typeof(CameraCalibrationDesigner), "Plugin")]
        public void Accepted_dialog_reads_the_plugin_config_back_and_a_cancelled_one_keeps_it(Type designerType, string pluginName)
        {
            var file = System.IO.Path.GetTempFileName();
            // Writes the config bytes { 7 } into the window's PLUGINCONFIG attribute, as a change
            // of the plugin's settings would.
            Action<Form> reconfigure = form => ((DataWindow)form).SetAttribute("PLUGINCONFIG", "", new byte[] { 7 });
            try
            {
                using (var designer = (Designer)Activator.CreateInstance(designerType))
                {
                    dynamic parameters = designer;
                    byte[] saved;
                    // A new designer has no config to save, so the out value is null.
                    parameters.SaveParameters(out saved);
                    Assert.Null(saved);

                    // With an empty config loaded and the dialog accepted, the saved bytes are
                    // expected to be the plugin name as UTF-8, such as "Plugin" for camera
                    // calibration, read back from the window.
                    parameters.LoadParameters(new byte[0]);
                    Dialogs.Close(designer.ShowDialog, true);
                    parameters.SaveParameters(out saved);
                    Assert.Equal(pluginName, Encoding.UTF8.GetString(saved));

                    File.WriteAllBytes(file, new byte[] { 1, 2 });
                    parameters.LoadParameters(file);
                    // Cancel keeps the loaded bytes { 1, 2 } although the window's config was
                    // changed to { 7 }.
                    Dialogs.Close(designer.ShowDialog, false, reconfigure);
                    var stream = new MemoryStream();
                    parameters.SaveParameters(stream);
                    Assert.Equal(new byte[] { 1, 2 }, stream.ToArray());

                    // OK reads the changed { 7 } back, and SaveParameters writes it over the file.
                    Dialogs.Close(designer.ShowDialog, true, reconfigure);
                    parameters.SaveParameters(file);
                    Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(file));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
