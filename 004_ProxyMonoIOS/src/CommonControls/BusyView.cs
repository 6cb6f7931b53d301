using System;

using Foundation;
using UIKit;

namespace Proxy.Mono.IOS.CommonControls
{
    /// <summary>
    /// This view is intended to be instantiated from a nib. It contains UI components for a busy view with some nice animation.
    /// </summary>
    [Register("BusyView")]
    public class BusyView : UIView
    {
        /// <summary>
        /// This constructor is a default constructor that must exist in every UIView so that the nib loading mechanism can instantiate this view automatically.
        /// </summary>
        public BusyView(IntPtr Handle)
            : base(Handle)
        {
        }

        /// <summary>
        /// This is a gaurunteed-called-once method called after the nib has been instantiated with all outlets loaded.
        /// Self-setup code belongs here.
        /// </summary>
        public override void AwakeFromNib()
        {
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
