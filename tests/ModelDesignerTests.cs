/*
 * Checks the four template-model designers built on ModelDesignerBase, with EdgeModelDesignerBase
 * adding the edge settings: each setting and the template region must reach the model that is got
 * after OK. Further tests cover when the template region is checked and handed to the window,
 * getting no model after Cancel or without a region, clearing background images, and the parameter
 * bytes going in and out through files, arrays, streams and the ModelParameters property.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BravaRex.Designers.Tests
{
    public class ModelDesignerTests
    {
        /// <summary>
        /// A 6 by 4 frame holds 24 pixels row by row, so pixel 7 is row 1, column 1 (1 * 6 + 1). A
        /// new region is made on each call so results are compared by content, not by reference.
        /// </summary>
        static Region Template()
        {
            var region = new Region(6, 4);
            region.Pixels[7] = true;
            return region;
        }

        /// <summary>
        /// The model the designer returns after the dialog, through its own Get method.
        /// </summary>
        static object GetModel(ModelDesignerBase designer, string modelName)
        {
            // Finds the public method named "Get" plus the model name, such as GetEdgeModel, and
            // calls it without arguments; a missing method gives null from GetMethod and so a
            // NullReferenceException.
            return designer.GetType().GetMethod("Get" + modelName).Invoke(designer, null);
        }

        [Theory]
        [InlineData(typeof(EdgeModelDesigner), "EdgeModel")]
        [InlineData(typeof(EdgeModel2Designer), "EdgeModel2")]
        [InlineData(typeof(GrayModelDesigner), "GrayModel")]
        [InlineData(typeof(GrayModel2Designer), "GrayModel2")]
        public void Model_is_built_from_the_settings_and_the_template_region(Type designerType, string modelName)
        {
            using (var designer = (ModelDesignerBase)Activator.CreateInstance(designerType))
            {
                var frame = new Rectangle2D(new Point2D(1, 1), 0, 4, 2);
                designer.MinPyramidLevel = 1;
                designer.MaxPyramidLevel = 4;
                // The six float settings all differ from one another, so the ordered comparison of
                // the model's values below catches any two fields that were swapped.
                designer.MinAngle = -30;
                designer.MaxAngle = 30;
                designer.AnglePrecision = 0.5f;
                designer.MinScale = 0.8f;
                designer.MaxScale = 1.2f;
                designer.ScalePrecision = 0.1f;
                designer.ReferenceFrame = frame;
                // These four switches do not go into the model; the test only checks that they
                // keep their values through the dialog.
                designer.AllowComplexityLevelChange = true;
                designer.ExpertMode = true;
                designer.LoadImageButtonVisible = true;
                designer.HideSelectors = true;
                designer.TemplateRegion = Template();
                var edge = designer as EdgeModelDesignerBase;
                if (edge != null)
                {
                    edge.SmoothingStdDev = 1.5f;
                    edge.EdgeMagnitudeThreshold = 12;
                    edge.EdgeHysteresis = 4;
                    edge.EdgeCompleteness = 0.7f;
                    edge.ShowEdges = true;
                    edge.UpdatePreviewsAfterModification = true;
                    // The limit given here is expected to become the model's MemoryLimit.
                    edge.ControlEdgeModelLimits(4096);
                }
                Assert.Equal(DialogResult.OK, Dialogs.Close(designer.ShowDialog, true));

                // dynamic lets one test read the fields of any of the four model types, and the
                // name check makes sure the Get method gave the matching type.
                dynamic model = GetModel(designer, modelName);
                Assert.Equal(modelName, model.GetType().Name);
                // With strict set, Assert.Equivalent compares the members recursively, the Pixels
                // array included, and fails on members present on one side only.
                Assert.Equivalent(Template(), model.Template, true);
                Assert.Equal(1, model.MinPyramidLevel);
                Assert.Equal(4, model.MaxPyramidLevel);
                Assert.Equal(new[] { -30f, 30f, 0.5f, 0.8f, 1.2f, 0.1f }, new float[] { model.MinAngle, model.MaxAngle, model.AnglePrecision, model.MinScale, model.MaxScale, model.ScalePrecision });
                Assert.Equal(frame, model.ReferenceFrame);
                Assert.True(designer.AllowComplexityLevelChange && designer.ExpertMode && designer.LoadImageButtonVisible && designer.HideSelectors);
                if (edge != null)
                {
                    Assert.Equal(new[] { 1.5f, 12f, 4f, 0.7f }, new float[] { model.SmoothingStdDev, model.EdgeMagnitudeThreshold, model.EdgeHysteresis, model.EdgeCompleteness });
                    Assert.Equal(4096, model.MemoryLimit);
                    Assert.True(edge.ShowEdges && edge.UpdatePreviewsAfterModification);
                }
            }
        }

        [Fact]
        public void Template_region_must_have_a_frame_and_reaches_the_window_when_the_dialog_opens()
        {
            using (var designer = new GrayModelDesigner())
            {
                // A frame with zero width or zero height is refused at assignment.
                Assert.Throws<ArgumentException>(() => designer.TemplateRegion = new Region(0, 4));
                Assert.Throws<ArgumentException>(() => designer.TemplateRegion = new Region(4, 0));

                designer.TemplateRegion = Template();
                // Right after assignment the getter gives null, and only after the dialog has
                // opened does it give the region back, so the region is expected to go to the
                // window when ShowDialog runs and to be read back from it.
                Assert.Null(designer.TemplateRegion);
                Dialogs.Close(designer.ShowDialog, false);
                Assert.Equivalent(Template(), designer.TemplateRegion, true);
            }
        }

        [Fact]
        public void No_model_after_Cancel_or_without_a_template_region()
        {
            using (var designer = new EdgeModelDesigner())
            {
                // Accepting without a template region gives no model, and cancelling gives none
                // even with a region set.
                Dialogs.Close(designer.ShowDialog, true);
                Assert.Null(designer.GetEdgeModel());

                designer.TemplateRegion = Template();
                Dialogs.Close(designer.ShowDialog, false);
                Assert.Null(designer.GetEdgeModel());
            }
        }

        [Fact]
        public void Backgrounds_reach_the_window_until_ClearBackgroundImages()
        {
            using (var image = new Bitmap(8, 6))
            using (var designer = new GrayModel2Designer())
            {
                designer.Backgrounds = new Image[] { image };
                Dialogs.Close(designer.ShowDialog, false, form => Assert.Contains("Image 8x6 (default)", Dialogs.Texts(form)));
                // ClearBackgroundImages is expected to take the image out of the next dialog.
                designer.ClearBackgroundImages();
                Dialogs.Close(designer.ShowDialog, false, form => Assert.DoesNotContain("Image 8x6 (default)", Dialogs.Texts(form)));
            }
        }

        [Fact]
        public void Parameters_round_trip_the_plugin_config()
        {
            // GetTempFileName creates an empty file, which is deleted in finally whatever the
            // asserts do.
            var file = System.IO.Path.GetTempFileName();
            try
            {
                using (var designer = new EdgeModel2Designer())
                {
                    // Before anything is loaded, ModelParameters holds the plugin name,
                    // PluginDialogEditEdgeModel2, as UTF-8 bytes.
                    Assert.Equal("PluginDialogEditEdgeModel2", Encoding.UTF8.GetString(designer.ModelParameters));

                    File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
                    designer.LoadParameters(file);
                    designer.SaveParameters(out byte[] saved);
                    Assert.Equal(new byte[] { 1, 2, 3 }, saved);

                    var bytes = new byte[] { 4, 5 };
                    designer.LoadParameters(bytes);
                    // Changing the caller's array after LoadParameters must not change what is
                    // saved, so the designer is expected to keep its own copy.
                    bytes[0] = 9;
                    var stream = new MemoryStream();
                    designer.SaveParameters(stream);
                    Assert.Equal(new byte[] { 4, 5 }, stream.ToArray());

                    // A value set directly through ModelParameters is expected to be what
                    // SaveParameters writes, overwriting the file's earlier contents.
                    designer.ModelParameters = new byte[] { 6 };
                    designer.SaveParameters(file);
                    Assert.Equal(new byte[] { 6 }, File.ReadAllBytes(file));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
