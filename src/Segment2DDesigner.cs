using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a Segment2D.
    /// </summary>
    public sealed class Segment2DDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the Segment2D
        /// </summary>
        private Segment2D m_Segment2D;

        /// <summary>
        /// Represents the Segment2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Segment2D Segment2D
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_Segment2D;
            }
            set
            {
                AssertIsDisposed();
                m_Segment2D = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Segment2D";
#pragma warning restore CS1591


        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="Segment2DDesigner"/> should be initialized.</param>
        public Segment2DDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Segment2DDesigner() : this(null)
        { }

        /// <summary>
        /// Save Segment2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored segment is replaced on OK only; a cancel leaves it unchanged.
            this.Segment2D = converter.ToSegment2D((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        }

        /// <summary>
        /// Load the Segment2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current segment on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.Segment2D, false), Title);
        }

    }
}
