using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a Line2D.
    /// </summary>
    public sealed class Line2DDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the Line2D
        /// </summary>
        private Line2D m_Line2D;

        /// <summary>
        /// Represents the Line2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Line2D Line2D
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_Line2D;
            }
            set
            {
                AssertIsDisposed();
                m_Line2D = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Line2D";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which <see cref="Line2DDesigner"/> should be initialized.</param>
        public Line2DDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Line2DDesigner() : this(null)
        { }

        /// <summary>
        /// Save Line2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored line is replaced on OK only; a cancel leaves it unchanged.
            this.Line2D = converter.ToLine2D((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        }

        /// <summary>
        /// Load the Line2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current line on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.Line2D, false), Title);
        }

    }
}
