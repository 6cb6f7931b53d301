using Foundation;
using UIKit;

namespace Proxy.Mono.IOS.CommonControls
{
    public partial class ProxyAlertView
    {
        /// <summary>
        /// Create the username and password fields in the container view, hidden until the login style shows them.
        /// </summary>
        private void SetUpInputFields()
        {
            usernameInput = new UITextField();
            usernameInput.Placeholder = "Username";
            usernameInput.BackgroundColor = UIColor.White;
            usernameInput.AccessibilityLabel = "LAAUsernameInput";
            usernameInput.AccessibilityIdentifier = "LAAUsernameInput";
            usernameInput.Hidden = true;
            containerView.AddSubview(usernameInput);

            passwordInput = new UITextField();
            passwordInput.Placeholder = "Password";
            passwordInput.SecureTextEntry = true;
            passwordInput.BackgroundColor = UIColor.White;
            passwordInput.AccessibilityLabel = "LAAPasswordInput";
            passwordInput.AccessibilityIdentifier = "LAAPasswordInput";
            passwordInput.Hidden = true;
            containerView.AddSubview(passwordInput);
        }

        private void SubscribeObservableEvents()
        {
            NSNotificationCenter.DefaultCenter.AddObserver(UIKeyboard.DidShowNotification, this.OnUIKeyboardDidShowNotification);
            NSNotificationCenter.DefaultCenter.AddObserver(UIKeyboard.WillHideNotification, this.OnUIKeyboardWillHideNotification);
            NSNotificationCenter.DefaultCenter.AddObserver(UIDevice.OrientationDidChangeNotification, this.OrientationDidChange);
        }

        private void NotifyUIKeyboardDidShow()
        {
            this.UpdateContentInset();
        }

        private void NotifyUIKeyboardWillHide()
        {
            UIView.Animate(0.25, delegate {
                this.ContentInset = new UIEdgeInsets();
            });
        }

        /// <summary>
        /// Lay out again now, unless the alert is hidden: it is laid out when it appears.
        /// </summary>
        private void LayoutSubviews(bool Hidden)
        {
            if (!Hidden)
            {
                this.LayoutSubviews();
            }
        }
    }
}
