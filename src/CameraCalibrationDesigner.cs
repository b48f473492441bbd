using TallaRo.Data.Dialogs.CalibrationV2;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for configuring a Camera Calibration.
    /// </summary>
    public sealed partial class CameraCalibrationDesigner : Designer
    {
        /// <summary>
        /// Represents the calibration editor plugin.
        /// </summary>
        private readonly Plugin editor;

        /// <summary>
        /// Gets a value indicating if the <see cref="Designer"/> should not draw
        /// an icon.
        /// </summary>
        [DefaultValue(false)]
        public bool HideIcon { get; set; }

        /// <summary>
        /// Gets a reference to the <see cref="Form"/> which is displayed when
        /// the <see cref="Designer"/> is activated.
        /// </summary>
        protected override Form Form => this.editor.Editor.GetView as Form;

        /// <summary>
        /// Gets the editor associated with this <see cref="Designer"/>.
        /// </summary>
        internal override object Editor => this.editor;

        /// <summary>
        /// Designer class constructor.
        /// </summary>
        static CameraCalibrationDesigner()
        {
            // The static constructor registers the assembly loader before any instance is created,
            // so types used by the editor plugin can be resolved when the constructor first builds
            // it.
            AssemblyLoader.Register();
        }

        /// <summary>
        /// Represents a flag indicating if this is the first time
        /// that the designer has been shown. This is used to clone
        /// some initial state from the dialog to the designer.
        /// </summary>
        private bool isFirstShow = true;

        /// <summary>
        /// Creates a new <see cref="CameraCalibrationDesigner"/>.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container
        /// for the component.</param>
        public CameraCalibrationDesigner(IContainer container)
            : base(container)
        {
            // The plugin is created once per designer and owned by it; it is released in Dispose,
            // so the same editor instance is reused across every showing of the dialog.
            this.editor = new Plugin();
        }

        /// <summary>
        /// Creates a new <see cref="CameraCalibrationDesigner"/>.
        /// </summary>
        public CameraCalibrationDesigner()
            : this(null)
        { }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from a given source.
        /// </summary>
        /// <param name="fileName">The file containing the <see cref="Designer"/> state.</param>
        public void LoadParameters(string fileName)
        {
            // The file is read whole and kept as raw bytes; nothing is parsed here, so an
            // unreadable file only shows up when the editor receives it as its config.
            this.cachedConfig = File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from an array of bytes
        /// with saved parameters.
        /// </summary>
        /// <param name="bytes">Array of bytes with saved parameters.</param>
        public void LoadParameters(byte[] bytes)
        {
            // A copy is stored so later changes to the caller's array do not alter the cached
            // config. A null argument throws here rather than clearing the cache.
            this.cachedConfig = (byte[])bytes.Clone();
        }

        /// <summary>
        /// Saves the <see cref="Designer"/> state to a given destination.
        /// </summary>
        /// <param name="fileName">The file to save the <see cref="Designer"/> state to.</param>
        public void SaveParameters(string fileName)
        {
            // Nothing is written while no config has been loaded or accepted, so no empty file is
            // created in that case.
            if (this.cachedConfig != null)
            {
                File.WriteAllBytes(fileName, this.cachedConfig);
            }
        }

        /// <summary>
        /// Provides array of bytes with saved parameters.
        /// </summary>
        /// <param name="bytes">Array of bytes with saved parameters.</param>
        public void SaveParameters(out byte[] bytes)
        {
            // Hands back a copy, or null when no config exists, so callers cannot change the
            // cached buffer through the returned array.
            bytes = (byte[])this.cachedConfig?.Clone();
        }

        /// <summary>
        /// Saves the <see cref="Designer"/> state to a given destination.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> to save the <see cref="Designer"/> state to.</param>
        public void SaveParameters(Stream stream)
        {
            if (this.cachedConfig != null)
            {
                // The whole buffer is written at the stream's current position; the stream is
                // neither flushed nor closed here.
                stream.Write(this.cachedConfig, 0, this.cachedConfig.Length);
            }
        }

        /// <summary>
        /// Displays the <see cref="Designer's"/> user interface modally.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will
        /// own the modal dialog box.</param>
        /// <returns>A <see cref="DialogResult"/> representing the result of the dialog.</returns>
        protected override DialogResult OpenPluginDialog(IWin32Window owner = null)
        {
            // An owner that is not a Control is not passed on, so the dialog then opens without one.
            return this.editor.ShowDialog(owner as Control);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this <see cref="Designer"/>, and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="True"/> to release ther managed and unmanaged
        /// resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The plugin is released after the base class, which still reaches the form through
            // the plugin while disposing.
            base.Dispose(disposing);
            if (disposing)
                this.editor?.Dispose();
        }

        /// <summary>
        /// Gets the default title for the <see cref="Designer"/>.
        /// </summary>
        protected override string DefaultTitle => "Camera Calibration";
    }
}
