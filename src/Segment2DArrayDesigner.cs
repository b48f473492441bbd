using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using converter = BravaRex.Amr.Convert;
using Amr;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning an array of Segment2D.
    /// </summary>
    public sealed class Segment2DArrayDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the Segment2D
        /// </summary>
        private readonly List<Segment2D> m_Segment2DArray;

        /// <summary>
        /// Represents the Segment2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Segment2D[] Segment2DArray
#pragma warning restore CS1591
        {
            get
            {
                AssertIsDisposed();
                // Returns a copy; editing the returned array does not change the designer.
                return m_Segment2DArray.ToArray();
            }
            set
            {
                AssertIsDisposed();
                // Cleared first, so a null or empty value leaves the designer with no segments.
                m_Segment2DArray.Clear();
                if (value != null && value.Any())
                {
                    m_Segment2DArray.AddRange(value);
                }
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Segment2D Array";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="Segment2DArrayDesigner"/> should be initialized.</param>
        public Segment2DArrayDesigner(IContainer container)
            : base(container)
        {
            // Created once and never replaced; the accept handler fills this same list.
            m_Segment2DArray = new List<Segment2D>();
        }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Segment2DArrayDesigner()
            : this(null)
        { }

        /// <summary>
        /// Save Segment2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The converter writes into the existing list, so the getter reflects the accepted
            // result.
            converter.ToSegment2DList((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true, m_Segment2DArray);
        }

        /// <summary>
        /// Load the Segment2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation; the current list contents are sent to the editor.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(m_Segment2DArray, false), Title);
        }
    }
}
