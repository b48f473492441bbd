// Stand-in for the host library's model editors: EditModelWindow holds the settings a matching
// model is built from and, given a template region, builds the plugin's model from them; the four
// PluginDialogEdit*Model plugins wrap it. No matching is done: the model records its settings.
using System;
using BravaRex;

namespace TallaRo.Data.Dialogs
{
    public enum ComplexityLevel
    {
        Normal,
        Expert
    }

    public class EditModelWindow : DataWindow
    {
        readonly Func<TemplateModel> newModel;
        Region templateRegion;
        int? memoryLimit;

        public EditModelWindow(Func<TemplateModel> newModel) : base(new DataView())
        {
            this.newModel = newModel;
        }

        public int MinPyramidLevel { get; set; }
        public int? MaxPyramidLevel { get; set; }
        public float MinAngle { get; set; }
        public float MaxAngle { get; set; }
        public float AnglePrecision { get; set; }
        public float MinScale { get; set; }
        public float MaxScale { get; set; }
        public float ScalePrecision { get; set; }
        public Rectangle2D? ReferenceFrame { get; set; }
        public bool AllowComplexityLevelChange { get; set; }
        public ComplexityLevel ComplexityLevel { get; set; }
        public bool LoadImageButtonVisible { get; set; }
        public float SmoothingStdDev { get; set; }
        public float EdgeMagnitudeThreshold { get; set; }
        public float EdgeHysteresis { get; set; }
        public float EdgeCompleteness { get; set; }
        public bool ShowEdges { get; set; }
        public bool UpdatePreviewsAfterModification { get; set; }

        public Region TemplateRegion
        {
            get { return templateRegion; }
            set
            {
                templateRegion = value;
                BeforeDialogShow();
            }
        }

        /// <summary>
        /// Shows the model that the window would build now.
        /// </summary>
        public void BeforeDialogShow()
        {
            SetData(GetData() as Amr.Data, Text);
        }

        public void ClearBackgroundImages()
        {
            View.RemoveResources<TallaRoStudio.Data.BackgroundImageResource>();
        }

        public void ControlEdgeModelLimits(int? memoryLimit)
        {
            this.memoryLimit = memoryLimit;
        }

        /// <summary>
        /// The model built from the settings and the template region; null without a region.
        /// </summary>
        public override object GetData()
        {
            if (templateRegion == null)
                return null;
            var model = newModel();
            model.Template = templateRegion;
            model.MinPyramidLevel = MinPyramidLevel;
            model.MaxPyramidLevel = MaxPyramidLevel;
            model.MinAngle = MinAngle;
            model.MaxAngle = MaxAngle;
            model.AnglePrecision = AnglePrecision;
            model.MinScale = MinScale;
            model.MaxScale = MaxScale;
            model.ScalePrecision = ScalePrecision;
            model.ReferenceFrame = ReferenceFrame;
            if (model is EdgeTemplateModel edgeModel)
            {
                edgeModel.SmoothingStdDev = SmoothingStdDev;
                edgeModel.EdgeMagnitudeThreshold = EdgeMagnitudeThreshold;
                edgeModel.EdgeHysteresis = EdgeHysteresis;
                edgeModel.EdgeCompleteness = EdgeCompleteness;
                edgeModel.MemoryLimit = memoryLimit;
            }
            return BravaRex.Amr.Convert.ToAmr(model, true);
        }
    }

    public abstract class PluginDialogEditModel : DataPlugin
    {
        protected PluginDialogEditModel(Func<TemplateModel> newModel) : base(new EditModelWindow(newModel))
        {
        }
    }

    public class PluginDialogEditEdgeModel : PluginDialogEditModel
    {
        public PluginDialogEditEdgeModel() : base(() => new EdgeModel())
        {
        }
    }

    public class PluginDialogEditEdgeModel2 : PluginDialogEditModel
    {
        public PluginDialogEditEdgeModel2() : base(() => new EdgeModel2())
        {
        }
    }

    public class PluginDialogEditGrayModel : PluginDialogEditModel
    {
        public PluginDialogEditGrayModel() : base(() => new GrayModel())
        {
        }
    }

    public class PluginDialogEditGrayModel2 : PluginDialogEditModel
    {
        public PluginDialogEditGrayModel2() : base(() => new GrayModel2())
        {
        }
    }
}
