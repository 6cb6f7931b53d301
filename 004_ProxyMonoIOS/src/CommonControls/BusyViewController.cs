/*
 * Drives a busy screen loaded from a nib: the caption setters put text into labels and mark them
 * for relayout, Start and Stop run the activity spinner, and every layout pass re-centres the view
 * on the main screen. The outlets are connected when the view loads, so the setters and Start or
 * Stop need the view loaded first. Rotation is passed on to the parent controller through
 * ISpinnerHolder.
 */
using System;
using Foundation;
using UIKit;
using Proxy.Mono.IOS.Controller;

namespace Proxy.Mono.IOS.CommonControls
{
    [Register("BusyViewController")]
    public class BusyViewController : UIViewController
    {
        /// <summary>
        /// Outlets are filled by name from the nib; the private setters let ReleaseDesignerOutlets
        /// clear them.
        /// </summary>
        [Outlet]
        private UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        private UILabel ExtraInfoDisplay { get; set; }

        [Outlet]
        private UILabel ProgressTextDisplay { get; set; }

        [Outlet]
        private UILabel SubheaderDisplay { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public String Caption
        {
            set
            {
                // SetNeedsLayout asks for a layout on the next pass, so the label's size can
                // follow the new text.
                ProgressTextDisplay.Text = value;
                ProgressTextDisplay.SetNeedsLayout();
            }
        }

        public String SubCaption
        {
            set
            {
                SubheaderDisplay.Text = value;
                SubheaderDisplay.SetNeedsLayout();
            }
        }

        public String ExtraInfo
        {
            set
            {
                ExtraInfoDisplay.Text = value;
                ExtraInfoDisplay.SetNeedsLayout();
            }
        }

        public void Start()
        {
            this.ActivityIndicator.StartAnimating();
        }

        public void Stop()
        {
            this.ActivityIndicator.StopAnimating();
        }

        /// <summary>
        /// This method gets called before each/every subviews get laid-out.
        /// </summary>
        public override void ViewWillLayoutSubviews()
        {
            // Specified in Interface Builder as per View(Controller),
            // so we override it here.

            this.View.Center = new CoreGraphics.CGPoint(
                UIScreen.MainScreen.Bounds.Width / 2,
                UIScreen.MainScreen.Bounds.Height / 2);
            
            // The centre has just been set to the screen midpoint, for example (160, 284) on a 320
            // by 568 screen, so each layout pass replaces the position given in the nib.
            base.ViewWillLayoutSubviews();
        }

        /// <summary>
        /// This method gets called every when the device is done with hardware rotation,
        /// after the view is all set with the current orientation.
        /// </summary>
        public override void DidRotate(UIInterfaceOrientation fromInterfaceOrientation)
        {
            (this.ParentViewController as ISpinnerHolder).ModifyOrientationChange();
        }

        /// <summary>
        /// Disposes each outlet that is still set and then nulls it, so a second call skips outlets
        /// already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (ExtraInfoDisplay != null)
            {
                ExtraInfoDisplay.Dispose();
                ExtraInfoDisplay = null;
            }

            if (ProgressTextDisplay != null)
            {
                ProgressTextDisplay.Dispose();
                ProgressTextDisplay = null;
            }

            if (SubheaderDisplay != null)
            {
                SubheaderDisplay.Dispose();
                SubheaderDisplay = null;
            }
        }
    }
}
