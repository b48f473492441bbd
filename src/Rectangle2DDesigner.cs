using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a Rectangle2D.
    /// </summary>
    public sealed class Rectangle2DDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the rectangle2D
        /// </summary>
        private Rectangle2D m_Rectangle2D;

        /// <summary>
        /// Represents the Rectangle2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Rectangle2D Rectangle2D
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_Rectangle2D;
            }
            set
            {
                AssertIsDisposed();
                m_Rectangle2D = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Rectangle2D";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="Rectangle2DDesigner"/> should be initialized.</param>
        public Rectangle2DDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Rectangle2DDesigner() : this(null)
        { }

        /// <summary>
        /// Save Rectangle2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored rectangle is replaced on OK only; OnFormAccepted is not called for a
            // cancelled dialog, so a cancel leaves it unchanged.
            this.Rectangle2D = converter.ToRectangle2D((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        }

        /// <summary>
        /// Load the Rectangle2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current value on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.Rectangle2D, false), this.Title);
        }

    }
}
