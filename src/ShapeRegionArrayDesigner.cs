namespace BravaRex.Designers {
    #region ShapeRegionArrayDesigner
    /// <summary>
    /// [Internal]
    /// <para>*Class: ShapeRegionArrayDesigner.</para>
    /// <para>Derived class for designing a ShapeRegion[] parameter.</para>
    /// </summary>
    public sealed class ShapeRegionArrayDesigner : CustomSystemDesigner {
        #region Internal Fields
        /// <summary>
        /// Null is a valid state meaning no regions yet.
        /// </summary>
        private ShapeRegion[] m_ShapeRegionArray;
        #endregion
        #region Properties
        ///<include file="BravaRex.xdoc" path="docs/members[@name='ShapeRegionArrayDesigner']/ShapeRegionArray/*"/>
        public ShapeRegion[] ShapeRegionArray {
            get {
                // Every access first asserts the designer is not disposed, so reading or writing
                // after disposal goes through that check.
                AssertIsDisposed(); return m_ShapeRegionArray; }
            set {
                AssertIsDisposed(); m_ShapeRegionArray = value; }
        }
        /// <summary>
        /// [Internal]
        /// <para>*Readonly property: DefaultTitle.</para>
        /// <para>Overriden version that returns a title for ShapeRegionArray.</para>
        /// </summary>
        protected override string DefaultTitle {
            get { return "ShapeRegion Array"; }
        }
        #endregion
        #region Constructors
        ///<include file="BravaRex.xdoc" path="docs/members[@name='ShapeRegionArrayDesigner']/ShapeRegionArrayDesigner"/>
        public ShapeRegionArrayDesigner(System.ComponentModel.IContainer container) : base(container) { }
        ///<include file="BravaRex.xdoc" path="docs/members[@name='ShapeRegionArrayDesigner']/ShapeRegionArrayDesigner0"/>
        public ShapeRegionArrayDesigner() : base(null) { }
        #endregion
        #region Overriden Protected Methods
        /// <summary>
        /// [Internal]
        /// <para>*Overriden event: OnFormAccepted.</para>
        /// <para>Event raised in response to user accepting from form.</para>
        /// </summary>
        protected override void OnFormAccepted() {
            // The edited dialog data replaces the whole array rather than merging into it. The
            // converter is called with true here and false when loading, so the flag differs by
            // direction.
            ShapeRegionArray = TallaRo.Interop.BravaRexAmrConverter.ConvertShapeRegionArray((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        } /// <summary>
        /// [Internal]
        /// <para>*Overriden event: OnBeforeShowDialog.</para>
        /// <para>Sets data for IDataDialog using ShapeRegionArray.</para>
        /// </summary>
        protected override void OnBeforeShowDialog() {
            base.OnBeforeShowDialog();
            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(ShapeRegionArray != null ? TallaRo.Interop.BravaRexAmrConverter.ToAmrList(ShapeRegionArray, false) : global::Amr.Type.Env.NewData("ShapeRegionArray"), Title);
        }
        #endregion
    }
    #endregion
}
