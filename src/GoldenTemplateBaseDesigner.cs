using TallaRo.Data.Dialogs;
using Amr;
using BravaRex.Amr;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using type = Amr.Type;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for configuring a golden
    /// template.
    /// </summary>
    public abstract class GoldenTemplateBaseDesigner : Designer
    {
        /// <summary>
        /// Represents an editor dialog capable of training golden templates.
        /// </summary>
        protected readonly CreateGoldenTemplateWindow editor;

        /// <summary>
        /// Represents the model used by the dialog.
        /// </summary>
        protected Data cachedModel;

        /// <summary>
        /// Represents an arbitrary plugin config stored as a byte buffer.
        /// </summary>
        protected byte[] cachedConfig;

        /// <summary>
        /// Gets a reference to the <see cref="Form"/> which is displayed when
        /// the <see cref="Designer"/> is activated.
        /// </summary>
        protected override Form Form => this.editor;

        /// <summary>
        /// Gets the editor associated with this <see cref="Designer"/>.
        /// </summary>
        internal override object Editor => this.editor;

        /// <summary>
        /// Designer class constructor.
        /// </summary>
        static GoldenTemplateBaseDesigner()
        {
            // Registers the assembly loader before the shared editor window is created by any
            // subclass constructor.
            AssemblyLoader.Register();
        }

        /// <summary>
        /// Creates a new <see cref="GoldenTemplateBaseDesigner"/>.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container
        /// for the component.</param>
        public GoldenTemplateBaseDesigner(IContainer container)
            : base(container)
        {
            // One editor window per designer, reused across showings and disposed with the
            // designer.
            this.editor = new CreateGoldenTemplateWindow();
            // Seeds the designer's size and position from the window's defaults, so the first
            // showing matches the window layout.
            this.Size = this.editor.Size;
            this.StartPosition = this.editor.StartPosition;
            this.StartLocation = this.editor.Location;
        }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from a saved configuration.
        /// </summary>
        /// <param name="fileName">The source file.</param>
        public void LoadParameters(string fileName)
        {
            // The config is kept as raw bytes and is handed to the editor only before the next
            // showing.
            this.cachedConfig = File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Restores the <see cref="Designer"/> state from an array of bytes
        /// with saved parameters.
        /// </summary>
        /// <param name="bytes">Array of bytes with saved parameters.</param>
        public void LoadParameters(byte[] bytes)
        {
            // Copied so the caller's array stays independent; a null argument throws.
            this.cachedConfig = (byte[])bytes.Clone();
        }

        /// <summary>
        /// Saves the <see cref="Designer"/> state to a configuration file.
        /// </summary>
        /// <param name="fileName">The file to save to.</param>
        public void SaveParameters(string fileName)
        {
            if (this.cachedConfig != null)
            {
                // Skipped while no config exists, so no empty file is produced.
                File.WriteAllBytes(fileName, this.cachedConfig);
            }
        }

        /// <summary>
        /// Retrieves a copy of the parameter buffer.
        /// </summary>
        /// <param name="bytes">A byte array to save to.</param>
        public void SaveParameters(out byte[] bytes)
        {
            // Gives a copy or null; the cached buffer itself is never exposed.
            bytes = (byte[])this.cachedConfig?.Clone();
        }

        /// <summary>
        /// Saves the <see cref="Designer"/> state to a configuration stream.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> to save the <see cref="Designer"/> state to.</param>
        public void SaveParameters(Stream stream)
        {
            if (this.cachedConfig != null)
            {
                // Writes the buffer at the stream's current position without flushing or closing
                // the stream.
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
            base.Dispose(disposing);
            // The editor window is released after the base class finishes its own disposal.
            if (disposing)
                this.editor?.Dispose();
        }
    }
}
