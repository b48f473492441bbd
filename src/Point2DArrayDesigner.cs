using Amr;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning an array of Point2D.
    /// </summary>
    public sealed class Point2DArrayDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the Point2D array
        /// </summary>
        private readonly List<Point2D> m_Point2DArray;

        /// <summary>
        /// Represents the Point2D array used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Point2D[] Point2DArray
#pragma warning restore CS1591
        {
            get
            {
                AssertIsDisposed();
                // Returns a copy; editing the returned array does not change the designer.
                return m_Point2DArray.ToArray();
            }
            set
            {
                AssertIsDisposed();
                // Cleared first, so a null or empty value leaves the designer with no points.
                m_Point2DArray.Clear();
                if (value != null && value.Any())
                {
                    m_Point2DArray.AddRange(value);
                }
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Point2D Array";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which <see cref="Point2DArrayDesigner"/> should be initialized.</param>
        public Point2DArrayDesigner(IContainer container)
            : base(container)
        {
            // Created once and never replaced; the accept handler fills this same list.
            m_Point2DArray = new List<Point2D>();
        }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Point2DArrayDesigner()
            : this(null)
        { }

        /// <summary>
        /// Save Point2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The converter writes into the existing list, so the getter reflects the accepted
            // result.
            converter.ToPoint2DList((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true, m_Point2DArray);
        }

        /// <summary>
        /// Load the Point2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation; the current list contents are sent to the editor.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(m_Point2DArray, false), Title);
        }

    }
}
