using TallaRo.Data.Dialogs;

namespace BravaRex.Designers
{
    /// <summary>
    /// CustomSystemDesigner class used for all shapes defined in coordinate systems
    /// </summary>
    public abstract class CustomSystemDesigner : ShapeDesignerBase
    {

        private CoordinateSystem2D[] coordinateSystems;
        /// <inheritdoc/>
        public CoordinateSystem2D[] CoordinateSystems
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return coordinateSystems;
            }
            set
            {
                AssertIsDisposed();
                // Compares by reference; the same array instance with changed items does not
                // invalidate resources.
                if (coordinateSystems != value)
                {
                    coordinateSystems = value;
                    // Resources are rebuilt only when a different array is assigned.
                    base.InvalidateResources();
                }
            }
        }

        /// <inheritdoc/>
        public CustomSystemDesigner(System.ComponentModel.IContainer container)
            : base(container)
        { }

        /// <summary>
        /// Protected method to pass a list of all the Coordinate Systems
        /// </summary>
        protected override CoordinateSystem2D[] GetCoordinateSystems()
        {
            // May return null when no coordinate systems have been set.
            return CoordinateSystems;
        }
    }
}
