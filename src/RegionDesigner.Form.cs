using TallaRoStudio.Data;
using FP.Forms;
using System.Windows.Forms;


namespace BravaRex.Designers
{
    partial class RegionDesigner
    {
        /// <summary>
        /// Releases the unmanaged resources used by this <see cref="Designer"/>, and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="True"/> to release ther managed and unmanaged
        /// resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Set first so the Form getter cannot recreate the window while disposal is under way.
            this.IsDisposing = true;
            if (disposing && this.pluginForm != null)
            {
                this.pluginForm.Dispose();
                // Cleared so the released window is never handed out again.
                this.pluginForm = null;
            }

            base.Dispose(disposing);
        }
    }
}
