using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using System.Drawing.Design;
using TallaRoStudio.Data;
using TallaRo.Data.Dialogs.OcrEditors;
using System.Collections.Generic;
using System.IO;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for training an OCR model.
    /// </summary>
    public sealed partial class OcrModelDesigner : Designer
    {
        /// <summary>
        /// Represents the plugin trainer.
        /// </summary>
        private readonly PluginOcrTrain plugin;

        /// <summary>
        /// Represents the dialog window.
        /// </summary>
        private readonly Form form;

        /// <summary>
        /// Represents the regions for the plugin.
        /// </summary>
        private IList<Region> regions;

        /// <summary>
        /// Represents a wrapper around <see cref="IList{Region}"/> that can
        /// be embedded into a parameter collection.
        /// </summary>
        private RegionArrayResource regionsResource;

        /// <summary>
        /// Represents a serialized config data.
        /// </summary>
        private byte[] configData;

        /// <summary>
        /// Represents a serialized model data.
        /// </summary>
        private global::Amr.Data model;

        /// <summary>
        /// Gets the <see cref="Form"/> that should be displayed for
        /// this designer.
        /// </summary>
        protected override Form Form => this.form;

        /// <summary>
        /// Gets the plugin dialog associated with this designer.
        /// </summary>
        internal override object Editor => this.plugin;

        /// <summary>
        /// Gets the default dialog title.
        /// </summary>
        protected override string DefaultTitle => "OCR Designer";

        /// <summary>
        /// Sets the regions for the designer.
        /// </summary>
        public IList<Region> Regions
        {
            // Write-only; the list is read only while resources are populated, so changes to it
            // after that are not reflected until the next population.
            set => this.regions = value;
        }

        /// <summary>
        /// Designer class constructor.
        /// </summary>
        static OcrModelDesigner()
        {
            // Registers the assembly loader before the trainer plugin is first created.
            AssemblyLoader.Register();
        }

        /// <summary>
        /// Creates a new <see cref="OcrModelDesigner"/>.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container
        /// for the component.</param>
        public OcrModelDesigner(IContainer container)
            : base(container)
        {
            // The trainer owns the window shown for this designer; both live as long as the
            // designer does.
            this.plugin = new PluginOcrTrain();
            this.form = this.plugin.Window;
            // Seeds size and position from the trainer window's defaults for the first showing.
            this.Size = this.form.Size;
            this.StartPosition = this.form.StartPosition;
            this.StartLocation = this.form.Location;
            // Must come after the window is assigned, since form setup reads it through the Form
            // property.
            this.InitializeForm();
        }

        /// <summary>
        /// Creates a new <see cref="OcrModelDesigner"/>.
        /// </summary>
        public OcrModelDesigner()
            : this(null)
        { }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from a saved configuration.
        /// </summary>
        /// <param name="fileName">The source file.</param>
        public void LoadParameters(string fileName)
        {
            // Read whole as raw bytes and passed to the trainer before the next showing.
            this.configData = File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from an array of bytes
        /// with saved parameters.
        /// </summary>
        /// <param name="bytes">Array of bytes with saved parameters.</param>
        public void LoadParameters(byte[] bytes)
        {
            // Copied so the caller's array stays independent; a null argument throws.
            this.configData = (byte[])bytes.Clone();
        }

        /// <summary>
        /// Save ocr model to configuration file.
        /// </summary>
        /// <param name="fileName">The file to save to.</param>
        public void SaveParameters(string fileName)
        {
            if (this.configData != null)
            {
                // Skipped while no config exists, so no empty file is produced.
                File.WriteAllBytes(fileName, this.configData);
            }
        }

        /// <summary>
        /// Retrieves a copy of the parameter buffer.
        /// </summary>
        /// <param name="bytes">A byte array to save to.</param>
        public void SaveParameters(out byte[] bytes)
        {
            // Gives a copy or null; the stored buffer is never exposed.
            bytes = (byte[])this.configData?.Clone();
        }

        /// <summary>
        /// Save ocr model to configuration stream.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> to save the <see cref="Designer"/> state to.</param>
        public void SaveParameters(Stream stream)
        {
            if (this.configData != null)
            {
                // Writes at the stream's current position without flushing or closing the stream.
                stream.Write(this.configData, 0, this.configData.Length);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by this <see cref="Designer"/>, and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="True"/> to release ther managed and unmanaged
        /// resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The trainer, which also owns the window, is released after the base class disposes.
            if (disposing)
                this.plugin?.Dispose();
        }
    }
}
