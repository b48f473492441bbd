using Amr;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a Point2D.
    /// </summary>
    public sealed class Point2DDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the Point2D
        /// </summary>
        private Point2D m_Point2D;

        /// <summary>
        /// Represents the Point2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Point2D Point2D
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_Point2D;
            }
            set
            {
                AssertIsDisposed();
                m_Point2D = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Point2D";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which <see cref="Point2DDesigner"/> should be initialized.</param>
        public Point2DDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Point2DDesigner() : this(null)
        { }

        /// <summary>
        /// Save Point2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored point is replaced on OK only; a cancel leaves it unchanged.
            this.Point2D = converter.ToPoint2D((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true);
        }

        /// <summary>
        /// Load the Point2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current point on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.Point2D, false), Title);
        }
    }
}
