/*
 * Wraps plugin editor windows as components that a caller configures through properties, shows
 * modally and then reads results from. Every ShowDialog call runs the same order: InitializeView,
 * then BeforeShowDialog (copy start position, location, size, icon and title onto the form, run
 * the OnBeforeShowDialog hook, push resources), then OpenPluginDialog, and OnFormAccepted only on
 * OK. Resources such as background images, coordinate systems and designer-specific entries are
 * rebuilt only while AreResourcesDirty is set, and property setters set it through
 * InvalidateResources. Each subclass supplies its window, its editor object and a default title.
 * The subclasses exchange shape regions, text segmentations or model parameters with that editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.ShapeRegion;
using TallaRo.Data.Dialogs;
using BravaRex.Amr;
using FP.Forms;
using TallaRoStudio.Data;

namespace BravaRex.Designers
{
	/// <summary>
	/// Base component for all designers. Subclasses supply Form, Editor and DefaultTitle, and may
	/// override the hooks that ShowDialog calls.
	/// </summary>
	public abstract class Designer : IComponent
	{
		protected abstract Form Form { get; }
		/// <summary>
		/// SetResources casts this to IDataDialog and pushes resources only if that cast succeeds.
		/// </summary>
		internal abstract object Editor { get; }
		public FormStartPosition StartPosition { get; set; }
		public Point StartLocation { get; set; }
		public Size Size { get; set; }
		public Icon Icon { get; set; }
		/// <summary>
		/// The setter compares array references, so changing elements of the array already assigned
		/// does not mark resources dirty; assign a new array instead.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image[] Backgrounds
		{
			get
			{
				AssertIsDisposed();
				return this._backgrounds;
			}
			set
			{
				AssertIsDisposed();
				if (this._backgrounds != value)
				{
					// Validation runs before assignment, so a rejected array leaves the previous
					// one in place.
					AssertImages(value);
					this._backgrounds = value;
					InvalidateResources();
				}
			}
		}


		Image[] _backgrounds;

		public string Title { get; set; }

		protected abstract string DefaultTitle { get; }
		/// <summary>
		/// Starts true so the first show always builds and pushes resources.
		/// </summary>
		protected bool AreResourcesDirty { get; private set; } = true;

		/// <summary>
		/// Runs once, before the first use of any designer, and registers the loader before the
		/// plugin editor assemblies are read from resources.
		/// </summary>
		static Designer()
		{
			AssemblyLoader.Register();
			LoadControls();
		}

		static void LoadControls()
		{
			TallaRoStudio.Data.DataHandlerManager.Instance.TryLoadEditorsFromAssembly(AssemblyLoader.GetAssemblyFromResources("PluginSliderEditValue"));
			TallaRoStudio.Data.DataHandlerManager.Instance.TryLoadEditorsFromAssembly(AssemblyLoader.GetAssemblyFromResources("PluginEditCombo"));
			TallaRoStudio.Data.DataHandlerManager.Instance.TryLoadEditorsFromAssembly(AssemblyLoader.GetAssemblyFromResources("PluginListSelector"));
		}
		/// <summary>
		/// DefaultTitle is read here, before the subclass constructor body runs. The subclasses
		/// shown return constants, so the value is already available.
		/// </summary>
		internal Designer(IContainer container)
		{
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Title = DefaultTitle;
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// Clears the form icon and copies the form's own size into Size, so a show keeps that size
		/// unless the caller changes Size.
		/// </summary>
		internal void InitializeForm()
		{
			Form.Icon = null;
			Size = Form.Size;
		}

		protected void InvalidateResources()
		{
			AreResourcesDirty = true;
		}

		/// <summary>
		/// A null array passes. A null element throws with the index of the first null, e.g. {img,
		/// null} gives "null at index 1". The null check comes first, so the IsDisposed test never
		/// meets a null element.
		/// </summary>
		void AssertImages(Image[] images)
		{
			if (images != null)
			{
				if (images.Any(im => im == null))
					throw new NullReferenceException(string.Format("null at index {0} is not a valid background image.", images.ToList().FindIndex(im => im == null)));
			}
			if (images != null)
			{
				if (images.Any(im => im.IsDisposed))
					throw new ObjectDisposedException(string.Format("Image at index {0}.", images.ToList().FindIndex(im => im.IsDisposed)));
			}
		}

		/// <summary>
		/// Despite its name, this throws ObjectDisposedException when the designer is already
		/// disposed, e.g. "ShapeRegion Designer".
		/// </summary>
		protected void AssertIsDisposed()
		{
			if (IsDisposed)
				throw new ObjectDisposedException(string.Format("{0} Designer", DefaultTitle));
		}

		/// <summary>
		/// A null result is treated as an empty set by OnPopulateResources.
		/// </summary>
		protected virtual CoordinateSystem2D[] GetCoordinateSystems()
		{
			return null;
		}

		/// <summary>
		/// Appends one resource per background image, then one per coordinate system. Subclasses
		/// call this first and then add their own entries.
		/// </summary>
		internal virtual void OnPopulateResources(List<IDataResource> resources)
		{
			bool hasDefaultImage = false;
			bool hasDefaultCs = false;
			// Checked again here because an image may have been disposed after it was assigned.
			this.AssertImages(this.Backgrounds);
			if (this.Backgrounds != null && this.Backgrounds.Length > 0)
			{
				foreach (Image im in this.Backgrounds)
				{
					BackgroundImageResource imgRes = new BackgroundImageResource
					{
						Image = BravaRex.Amr.Convert.ToAmr(im, false).asStruct(),
						Source = DataResourceSourceType.Unknown,
						Enabled = true,
						IsDefault = !hasDefaultImage
					};

					resources.Add(imgRes);
					hasDefaultImage = true;
				}
				// The list is freshly created by SetResources, so this is the first image added
				// above.
				resources.OfType<BackgroundImageResource>().First().SetDefault();
			}
			// Copied into a new list, so the insertion below never touches the caller's array.
			List<CoordinateSystem2D> coordinateSystems = new List<CoordinateSystem2D>(this.GetCoordinateSystems() ?? new CoordinateSystem2D[0]);
			if (!coordinateSystems.Any((CoordinateSystem2D s) => s.IsDefault))
				coordinateSystems.Insert(0, CoordinateSystem2D.Default);
			foreach (var cs in coordinateSystems)
			{
				// Only one entry gets IsDefault. For [Default, A, B], Default gets false and
				// leaves hasDefaultCs false, A gets true and sets it, and B gets false. The
				// absolute system is the default only when it is the sole entry.
				CoordinateSystemResource csRes = new CoordinateSystemResource
				{
					Transform = BravaRex.Amr.Convert.ToAmr(cs, false) as global::Amr.Struct,
					Source = DataResourceSourceType.Unknown,
					Enabled = true,
					IsDefault = !hasDefaultCs && (!cs.IsDefault || coordinateSystems.Count == 1)
				};
				if(cs.IsDefault)
				{
					csRes.Caption = "Absolute";
				}
				// Uses the same condition as IsDefault above, so the flag turns true exactly when
				// a default entry has been emitted.
				hasDefaultCs |= !cs.IsDefault || coordinateSystems.Count == 1;
				resources.Add(csRes);
			}
		}

		protected virtual void OnFormAccepted()
		{
		}
		protected virtual void OnBeforeShowDialog()
		{
		}

		/// <summary>
		/// Maps Dark to the dark icon theme and anything else to light. Throws if the window does
		/// not implement IThemeSupported.
		/// </summary>
		public virtual void SetTheme(Color foreColor, Color backColor, IconSet iconTypes)
		{
			var dialog = Form as TallaRo.Data.Dialogs.IThemeSupported;
			if(dialog != null)
			{
				dialog.SetTheme(foreColor, backColor, iconTypes == IconSet.Dark ? TallaRo.Data.Dialogs.IconThemeSet.Dark : TallaRo.Data.Dialogs.IconThemeSet.Light);
			}
			else
				throw new NotSupportedException("This designer does not support theme changing");
		}

		/// <summary>
		/// The hook runs before SetResources, so it can still invalidate or add state that the
		/// resource push will include.
		/// </summary>
		private void BeforeShowDialog()
		{
			Form.StartPosition = StartPosition;
			Form.Location = StartLocation;
			// Size is written on every show, so a size the user dragged to is not kept unless Size
			// is updated.
			Form.Size = Size;
			Form.Icon = Icon;
			Form.Text = Title;
			OnBeforeShowDialog();
			SetResources();
		}

		/// <summary>
		/// The dirty flag is cleared only after a successful push. If OnPopulateResources throws,
		/// the flag stays set and the next show rebuilds. A second call in the same show does
		/// nothing.
		/// </summary>
		protected void SetResources()
		{
			var dialog = Editor as TallaRo.Data.Dialogs.IDataDialog;
			if (AreResourcesDirty && dialog != null)
			{
				List<IDataResource> resources = new List<IDataResource>();
				OnPopulateResources(resources);
				dialog.SetResources(resources);
				AreResourcesDirty = false;
			}
		}

		/// <summary>
		/// Handle here dialog opening. Note: InvalidOperationException should be expected if the form 
		/// will be disposed in the dialog.
		/// </summary>
		protected virtual DialogResult OpenPluginDialog(IWin32Window owner = null)
		{
			// Without an owner, the parameterless ShowDialog is used.
			return owner == null ? Form.ShowDialog() : Form.ShowDialog(owner);
		}

		protected virtual void InitializeView()
		{

		}

		public DialogResult ShowDialog()
		{
			AssertIsDisposed();
			InitializeView();
			BeforeShowDialog();
			var result = OpenPluginDialog();
			// Any other result skips OnFormAccepted, so previously stored results stay unchanged.
			if (result == DialogResult.OK)
				OnFormAccepted();
			return result;
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			AssertIsDisposed();
			InitializeView();
			BeforeShowDialog();
			var result = OpenPluginDialog(owner);
			if (result == DialogResult.OK)
				OnFormAccepted();
			return result;
		}


		#region IComponent Members

		public bool IsDisposed
		{
			get { return _disposed; }
		}

		bool _disposed = false;

		/// <summary>
		/// Subclasses set this at the start of Dispose so that a lazily created Form is not rebuilt
		/// during or after disposal.
		/// </summary>
		protected bool IsDisposing
		{
			get;
			set;
		}

		/// <summary>
		/// Disposed is raised before the flag is set, so handlers still see IsDisposed as false.
		/// The finalizer also reaches here, with disposing false.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			OnDisposed();
			_disposed = true;
		}

		/// <summary>
		/// A repeated call returns early. Only the finalizer path skips this check.
		/// </summary>
		public void Dispose()
		{
			if (IsDisposed)
				return;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~Designer()
		{
			Dispose(false);
		}

		public event EventHandler Disposed;

		protected virtual void OnDisposed()
		{
			if (this.Disposed != null)
				Disposed(this, EventArgs.Empty);
		}

		public ISite Site { get; set; }

		#endregion

		public enum IconSet
		{
			Light,
			Dark
		}
	}

	/// <summary>
	/// Creates its dialog lazily on first access to Form, Editor, Message or HideSelectors, and
	/// exchanges the shape region with it on each show.
	/// </summary>
	public sealed class ShapeRegionDesigner : Designer
	{
		ShapeRegion shapeRegion;
		Form pluginForm;
		CoordinateSystem2D[] coordinateSystems;
		bool enableChangingEditorMode = true;

		/// <summary>
		/// Reading this goes through the Form getter, so it may create the dialog.
		/// </summary>
		internal override object Editor
		{
			get { return (Form as DialogPluginForm).View; }
		}

		protected override Form Form
		{
			get
			{
				// After Dispose sets IsDisposing, this returns null instead of creating a new
				// dialog.
				if (pluginForm == null && !IsDisposing)
				{
					pluginForm = DialogPluginForm.GetDialog(new ShapeRegionEditor(), DefaultTitle);
					InitializeForm();
				}
				return pluginForm;
			}
		}

		/// <summary>
		/// Forwarded live to the editor, with no local copy. Reading or writing it creates the
		/// dialog if needed.
		/// </summary>
		public string Message
		{
			get { return (Editor as ShapeRegionEditor).Message; }
			set { (Editor as ShapeRegionEditor).Message = value; }
		}

		public bool HideSelectors
		{
			get { return (Editor as ShapeRegionEditor).HideSelectors; }
			set { (Editor as ShapeRegionEditor).HideSelectors = value; }
		}

		public bool EnableChangingEditorMode
		{
			get { return enableChangingEditorMode; }
			// Invalidates on every assignment, even when the value is unchanged.
			set { enableChangingEditorMode = value; InvalidateResources(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ShapeRegion ShapeRegion
		{
			get
			{
				AssertIsDisposed();
				return shapeRegion;
			}
			// No invalidation is needed, because the region is sent through SetData on every show
			// rather than as a resource.
			set
			{
				AssertIsDisposed();
				shapeRegion = value;
			}
		}
		public CoordinateSystem2D[] CoordinateSystems
		{
			get
			{
				AssertIsDisposed();
				return this.coordinateSystems;
			}
			set
			{
				AssertIsDisposed();
				if (this.coordinateSystems != value)
				{
					this.coordinateSystems = value;
					InvalidateResources();
				}
			}
		}

		protected override CoordinateSystem2D[] GetCoordinateSystems()
		{
			return CoordinateSystems;
		}

		protected override string DefaultTitle
		{
			get { return "ShapeRegion"; }
		}

		public ShapeRegionDesigner(IContainer container) : base(container) { }
		public ShapeRegionDesigner() : this(null) { }
		static ShapeRegionDesigner()
		{
		}

		/// <summary>
		/// Converts the editor's data back and stores it through the ShapeRegion setter, replacing
		/// the caller's value.
		/// </summary>
		protected override void OnFormAccepted()
		{
			var data = (Form as DialogPluginForm).View as ShapeRegionEditor;
			ShapeRegion = BravaRex.Amr.Convert.ToShapeRegion(data.GetData() as global::Amr.Data, true);
		}

		protected override void OnBeforeShowDialog()
		{
			base.OnBeforeShowDialog();
			var dialog = (Form as DialogPluginForm).View as TallaRo.Data.Dialogs.IDataDialog;
			// Without a region, the editor gets new empty ShapeRegion data.
			dialog.SetData(ShapeRegion != null ? BravaRex.Amr.Convert.ToAmr(ShapeRegion, false) : global::Amr.Type.Env.NewData("ShapeRegion"), "ShapeRegion");
		}

		internal override void OnPopulateResources(List<IDataResource> resources)
		{
			base.OnPopulateResources(resources);
			// Added after the base resources, so it is rebuilt only when resources are dirty.
			resources.Add(new CustomResource("EnableChangingEditorMode", this.enableChangingEditorMode));
		}

		/// <summary>
		/// IsDisposing is set first, so the lazy Form getter cannot recreate the dialog after it is
		/// released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.IsDisposing = true;
			if (disposing && pluginForm != null)
			{
				pluginForm.Dispose();
				pluginForm = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Creates the plugin and its window eagerly in the constructor, and keeps configuration bytes
	/// and an input model that are handed to the plugin on each show.
	/// </summary>
	public sealed class TextSegmentationDesigner : Designer
	{
		readonly TallaRo.Data.Dialogs.OcrEditors.PluginTextSegmentation plugin;
		readonly Form form;
		/// <summary>
		/// Opaque configuration passed to the plugin as the PLUGINCONFIG attribute before a show
		/// and read back after an accepted one.
		/// </summary>
		byte[] configData;
		/// <summary>
		/// Set by SetTextSegmentation and sent with SetData on every show.
		/// </summary>
		global::Amr.Data model;

		protected override Form Form => form;
		internal override object Editor => plugin;

		protected override string DefaultTitle => "Text Segmentation Designer";

		/// <summary>
		/// Each assignment marks resources dirty, so the next show rebuilds them with or without
		/// this entry.
		/// </summary>
		public Rectangle2D? Roi { get; set { field = value; InvalidateResources(); } }
		public CoordinateSystem2D? RoiAlignment { get; set { field = value; InvalidateResources(); } }

		public bool ShowQuickSetupOnStartup { get; set { field = value; InvalidateResources(); } }

		static TextSegmentationDesigner()
		{
			AssemblyLoader.Register();
		}

		/// <summary>
		/// Copies position and size from the plugin window, so the window's own start position
		/// replaces the base constructor's CenterScreen default.
		/// </summary>
		public TextSegmentationDesigner(IContainer container)
			: base(container)
		{
			plugin = new TallaRo.Data.Dialogs.OcrEditors.PluginTextSegmentation();
			form = plugin.Window;
			Size = form.Size;
			StartPosition = form.StartPosition;
			StartLocation = form.Location;
			InitializeForm();
		}
		public TextSegmentationDesigner()
			: this(null)
		{
		}

		public void LoadParameters(string fileName)
		{
			configData = System.IO.File.ReadAllBytes(fileName);
		}

		/// <summary>
		/// Cloned, so later changes to the caller's array do not reach the stored configuration.
		/// </summary>
		public void LoadParameters(byte[] bytes)
		{
			configData = (byte[])bytes.Clone();
		}

		/// <summary>
		/// Writes nothing when no configuration is held.
		/// </summary>
		public void SaveParameters(string fileName)
		{
			if (configData != null)
				System.IO.File.WriteAllBytes(fileName, configData);
		}

		/// <summary>
		/// Returns null when no configuration is held.
		/// </summary>
		public void SaveParameters(out byte[] bytes)
		{
			bytes = (byte[])configData?.Clone();
		}

		public void SaveParameters(System.IO.Stream stream)
		{
			if (configData != null)
				stream.Write(configData, 0, configData.Length);
		}

		/// <summary>
		/// Returns null unless the window's last dialog result was OK and the plugin returns data
		/// of the expected type.
		/// </summary>
		public TextSegmentation GetTextSegmentation()
		{
			AssertIsDisposed();
			if (form.DialogResult != DialogResult.OK)
				return null;

			if (plugin.GetData() is global::Amr.Data data)
				return BravaRex.Amr.Convert.ToTextSegmentation(data, true);

			return null;
		}

		/// <summary>
		/// Converted at once; no invalidation, because the model goes through SetData rather than
		/// resources.
		/// </summary>
		public void SetTextSegmentation(TextSegmentation newModel)
		{
			AssertIsDisposed();
			model = BravaRex.Amr.Convert.ToAmr(newModel, true);
		}

		internal override void OnPopulateResources(List<IDataResource> resources)
		{
			base.OnPopulateResources(resources);

			// injecting additional data

			if (Roi != null)
			{
				// Wraps the single rectangle in a list resource captioned inRoi.
				var data = new global::Amr.List("Rectangle2D");
				var resource = new Rectangle2DCollectionResource
				{
					Rectangles = data,
					Caption = "inRoi"
				};
				data.Add(BravaRex.Amr.Convert.ToAmr(Roi.Value, true));
				resources.Add(resource);
			}

			if (RoiAlignment != null)
			{
				var resource = new CoordinateSystemResource
				{
					Transform = BravaRex.Amr.Convert.ToAmr(RoiAlignment.Value, true).asStruct(),
					Caption = "inRoiAlignment"
				};
				resources.Add(resource);
			}

			// The first background image gets caption and identifier inImage.
			var image = resources.OfType<BackgroundImageResource>().FirstOrDefault();
			if (image != null)
			{
				image.Caption = "inImage";
				image.Identifier = "inImage";
			}

			if (!ShowQuickSetupOnStartup)
				resources.Add(new TallaRo.Data.Dialogs.OcrEditors.SkipQuickSetupResource());

			resources.Add(new TallaRo.Data.Dialogs.OcrEditors.DisableUsingStaticRoi());
		}

		protected override void OnBeforeShowDialog()
		{
			base.OnBeforeShowDialog();
			var data = model ?? global::Amr.Type.Env.NewData("TextSegmentation");
			plugin.SetData(data, DefaultTitle);
			// An empty array is treated as no configuration.
			if (configData != null && configData.Length > 0)
				plugin.SetAttribute("PLUGINCONFIG", "", configData);
		}

		protected override void OnFormAccepted()
		{
			base.OnFormAccepted();
			// Reached only on OK, so a cancelled dialog keeps the previous bytes.
			var attribute = plugin.GetAttribute("PLUGINCONFIG");
			configData = attribute.Item2;
		}

		protected override DialogResult OpenPluginDialog(IWin32Window owner = null)
		{
			// An owner that is not a Control is not passed on, so the dialog then opens without one.
			return plugin.ShowDialog(owner as Control);
		}

		/// <summary>
		/// Base disposal raises Disposed and marks the designer disposed before the plugin is
		/// released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
				plugin?.Dispose();
		}
	}

	/// <summary>
	/// Builds one of four plugin editors, chosen by ModelType. Most properties are forwarded live
	/// to its EditModelWindow, so the values exist only in that window.
	/// </summary>
	public abstract class ModelDesignerBase : Designer
	{
		internal enum ModelType
		{
			Gray,
			Edge,
			Edge2,
			Gray2,
		}

		private TallaRo.Data.Dialogs.PluginDialogEditModel Plugin => _plugin as TallaRo.Data.Dialogs.PluginDialogEditModel;
		private IDisposable _plugin;
		internal override object Editor => _plugin;
		internal TallaRo.Data.Dialogs.EditModelWindow ModelWindow => Form as TallaRo.Data.Dialogs.EditModelWindow;
		/// <summary>
		/// Null once the plugin has been disposed.
		/// </summary>
		protected override Form Form => Plugin?.Window;

		public bool HideSelectors
		{
			get
			{
				return Plugin.HideSelectors;
			}
			set
			{
				Plugin.HideSelectors = value;
			}
		}

		/// <summary>
		/// Unlike the text segmentation designer, these write straight into the plugin attribute
		/// instead of holding bytes until the next show.
		/// </summary>
		public void LoadParameters(string fileName)
		{
			ModelParameters = System.IO.File.ReadAllBytes(fileName);
		}
		public void LoadParameters(byte[] bytes)
		{
			ModelParameters = (byte[])bytes.Clone();
		}

		public void SaveParameters(string fileName)
		{
			if (ModelParameters != null)
				System.IO.File.WriteAllBytes(fileName, ModelParameters);
		}
		public void SaveParameters(out byte[] bytes)
		{
			bytes = (byte[])ModelParameters?.Clone();
		}
		public void SaveParameters(System.IO.Stream stream)
		{
			if (ModelParameters != null)
				stream.Write(ModelParameters, 0, ModelParameters.Length);
		}

		public void ClearBackgroundImages()
		{
			ModelWindow.ClearBackgroundImages();
		}

		/// <summary>
		/// Backed by the plugin's PLUGINCONFIG attribute. After disposal the getter returns null
		/// and the setter does nothing.
		/// </summary>
		public byte[] ModelParameters
		{
			get
			{
				if (Plugin != null)
				{
					var attribute = Plugin.GetAttribute("PLUGINCONFIG");
					return attribute.Item2;
				}
				return null;
			}

			set
			{
				if (Plugin != null)
					Plugin.SetAttribute("PLUGINCONFIG", "", value);
			}
		}

		public int MinPyramidLevel
		{
			get => ModelWindow.MinPyramidLevel;
			set => ModelWindow.MinPyramidLevel = value;
		}
		public int? MaxPyramidLevel
		{
			get => ModelWindow.MaxPyramidLevel;
			set => ModelWindow.MaxPyramidLevel = value;
		}

		public float MinAngle
		{
			get => ModelWindow.MinAngle;
			set => ModelWindow.MinAngle = value;
		}
		public float MaxAngle
		{
			get => ModelWindow.MaxAngle;
			set => ModelWindow.MaxAngle = value;
		}
		public float AnglePrecision
		{
			get => ModelWindow.AnglePrecision;
			set => ModelWindow.AnglePrecision = value;
		}

		public float MinScale
		{
			get => ModelWindow.MinScale;
			set => ModelWindow.MinScale = value;
		}
		public float MaxScale
		{
			get => ModelWindow.MaxScale;
			set => ModelWindow.MaxScale = value;
		}
		public float ScalePrecision
		{
			get => ModelWindow.ScalePrecision;
			set => ModelWindow.ScalePrecision = value;
		}

		public Rectangle2D? ReferenceFrame
		{
			get => ModelWindow.ReferenceFrame;
			set => ModelWindow.ReferenceFrame = value;
		}

		/// <summary>
		/// Reference region is used to detect model position and size
		/// inside input image.
		/// </summary>
		public Region TemplateRegion
		{
			// Reads the window's region, not a pending value set below, so a newly assigned region
			// is seen here only after the next show applies it.
			get => ModelWindow.TemplateRegion;
			// Rejects a zero width or height and keeps the region pending until
			// OnBeforeShowDialog.
			set
			{
				if (value.FrameWidth == 0 || value.FrameHeight == 0)
					throw new ArgumentException("Region dimensions should be greater than 0");
				_region = value;
			}
		}

		public bool AllowComplexityLevelChange
		{
			get => ModelWindow.AllowComplexityLevelChange;
			set => ModelWindow.AllowComplexityLevelChange = value;
		}

		public bool ExpertMode
		{
			get => ModelWindow.ComplexityLevel == ComplexityLevel.Expert;
			// Writing false sets Normal, and any level other than Expert reads back as false.
			set => ModelWindow.ComplexityLevel = value ? ComplexityLevel.Expert : ComplexityLevel.Normal;
		}

		public bool LoadImageButtonVisible
		{
			get => ModelWindow.LoadImageButtonVisible;
			set => ModelWindow.LoadImageButtonVisible = value;
		}

		private Region _region { get; set; }

		static ModelDesignerBase()
		{
			AssemblyLoader.Register();
		}
		/// <summary>
		/// The plugin must exist before InitializeForm, which reads its window through Form.
		/// </summary>
		internal ModelDesignerBase(IContainer container, ModelType modelType) : base(container)
		{
			switch (modelType)
			{
				case ModelType.Edge:
					_plugin = new TallaRo.Data.Dialogs.PluginDialogEditEdgeModel();
					break;
				case ModelType.Edge2:
					_plugin = new TallaRo.Data.Dialogs.PluginDialogEditEdgeModel2();
					break;
				case ModelType.Gray:
					_plugin = new TallaRo.Data.Dialogs.PluginDialogEditGrayModel();
					break;
				case ModelType.Gray2:
					_plugin = new TallaRo.Data.Dialogs.PluginDialogEditGrayModel2();
					break;
			}
			InitializeForm();
		}

		/// <summary>
		/// Pushes resources right after BeforeDialogShow, then applies the pending region once and
		/// clears it. The base SetResources call that follows finds nothing dirty.
		/// </summary>
		protected override void OnBeforeShowDialog()
		{
			base.OnBeforeShowDialog();
			if (ModelWindow != null)
			{
				ModelWindow.BeforeDialogShow();
				SetResources();
				if (_region != null)
				{
					ModelWindow.TemplateRegion = _region;
					_region = null;
				}
			}
		}

		/// <summary>
		/// IsDisposing is set, and the plugin, which owns the window, is released before base
		/// disposal raises Disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.IsDisposing = true;
			if (disposing && _plugin != null)
			{
				_plugin.Dispose();
				_plugin = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Adds edge-detection settings, which are forwarded live to the model window like the base
	/// properties.
	/// </summary>
	public abstract class EdgeModelDesignerBase : ModelDesignerBase
	{
		public float SmoothingStdDev
		{
			get => ModelWindow.SmoothingStdDev;
			set => ModelWindow.SmoothingStdDev = value;
		}
		public float EdgeMagnitudeThreshold
		{
			get => ModelWindow.EdgeMagnitudeThreshold;
			set => ModelWindow.EdgeMagnitudeThreshold = value;
		}
		public float EdgeHysteresis
		{
			get => ModelWindow.EdgeHysteresis;
			set => ModelWindow.EdgeHysteresis = value;
		}
		public float EdgeCompleteness
		{
			get => ModelWindow.EdgeCompleteness;
			set => ModelWindow.EdgeCompleteness = value;
		}
		public bool ShowEdges
		{
			get => ModelWindow.ShowEdges;
			set => ModelWindow.ShowEdges = value;
		}
		public bool UpdatePreviewsAfterModification
		{
			get => ModelWindow.UpdatePreviewsAfterModification;
			set => ModelWindow.UpdatePreviewsAfterModification = value;
		}

		static EdgeModelDesignerBase()
		{
			AssemblyLoader.Register();
		}
		internal EdgeModelDesignerBase(IContainer container, ModelType type) : base(container, type) { }

		public void ControlEdgeModelLimits(int? memoryLimit)
		{
			// Does nothing once the window is gone.
			ModelWindow?.ControlEdgeModelLimits(memoryLimit);
		}
	}

	public sealed class EdgeModelDesigner : EdgeModelDesignerBase
	{
		protected override string DefaultTitle => "Edge Model";

		static EdgeModelDesigner()
		{
			AssemblyLoader.Register();
		}
		public EdgeModelDesigner(IContainer container) : base(container, ModelType.Edge) { }
		public EdgeModelDesigner() : this(null) { }

		/// <summary>
		/// Returns null unless the model window's last result was OK and it returns data of the
		/// expected type. The same pattern is used by the other three model getters.
		/// </summary>
		public EdgeModel GetEdgeModel()
		{
			AssertIsDisposed();
			if (ModelWindow.DialogResult != DialogResult.OK)
				return null;

			if (ModelWindow?.GetData() is global::Amr.Data data)
				return BravaRex.Amr.Convert.ToEdgeModel(data, true);

			return null;
		}
	}

	public sealed class EdgeModel2Designer : EdgeModelDesignerBase
	{
		protected override string DefaultTitle => "Edge Model 2";

		static EdgeModel2Designer()
		{
			AssemblyLoader.Register();
		}
		public EdgeModel2Designer(IContainer container) : base(container, ModelType.Edge2) { }
		public EdgeModel2Designer() : this(null) { }

		public EdgeModel2 GetEdgeModel2()
		{
			AssertIsDisposed();
			if (ModelWindow.DialogResult != DialogResult.OK)
				return null;

			if (ModelWindow?.GetData() is global::Amr.Data data)
				return BravaRex.Amr.Convert.ToEdgeModel2(data, true);

			return null;
		}
	}

	public sealed class GrayModelDesigner : ModelDesignerBase
	{
		protected override string DefaultTitle => "Gray Model";

		public GrayModelDesigner(IContainer container) : base(container, ModelType.Gray) { }
		public GrayModelDesigner() : this(null) { }

		public GrayModel GetGrayModel()
		{
			AssertIsDisposed();
			if (ModelWindow.DialogResult != DialogResult.OK)
				return null;

			if (ModelWindow?.GetData() is global::Amr.Data data)
				return BravaRex.Amr.Convert.ToGrayModel(data, true);

			return null;
		}
	}

	public sealed class GrayModel2Designer : ModelDesignerBase
	{
		protected override string DefaultTitle => "Gray Model 2";

		public GrayModel2Designer(IContainer container) : base(container, ModelType.Gray2) { }
		public GrayModel2Designer() : this(null) { }

		public GrayModel2 GetGrayModel2()
		{
			AssertIsDisposed();
			if (ModelWindow.DialogResult != DialogResult.OK)
				return null;

			if (ModelWindow?.GetData() is global::Amr.Data data)
				return BravaRex.Amr.Convert.ToGrayModel2(data, true);

			return null;
		}
	}
}
