using UIKit;

namespace Proxy.Mono.IOS.CommonControls.AlertImplementations
{
    public static class TargetDevice
    {
        public static bool iPhone
        {
            get
            {
                return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone;
            }
        }
    }

    /// <summary>
    /// How a ProxyAlertView appears over its parent and disappears again.
    /// </summary>
    public class ProxyAlertViewAnimations
    {
        public static ProxyAlertViewAnimations Current = new ProxyAlertViewAnimations();

        public void ApplyAppearingAnimation(ProxyAlertView AlertView)
        {
            AlertView.Hidden = false;
            AlertView.LayoutSubviews();
        }

        public void ApplyDisappearingAnimation(ProxyAlertView AlertView)
        {
            AlertView.Hidden = true;
        }
    }
}
