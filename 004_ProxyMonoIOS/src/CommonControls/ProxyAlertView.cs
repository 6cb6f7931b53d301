using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Foundation;
using UIKit;
using CoreGraphics;

namespace Proxy.Mono.IOS.CommonControls
{
    using AlertImplementations;

    public enum ProxyAlertViewStyle
    {
        Default,
        LoginAndPasswordInput,
    }

    public partial class ProxyAlertView : UIScrollView
    {
        #region "Events"

        public delegate void DismissWithButtonIndexHandler(ProxyAlertView AlertView, int ButtonIndex);

        private DismissWithButtonIndexHandler dismissWithButtonIndexHandlers;

        public event DismissWithButtonIndexHandler DismissWithButtonIndex
        {
            add
            {
                this.dismissWithButtonIndexHandlers = (DismissWithButtonIndexHandler)Delegate.Combine(this.dismissWithButtonIndexHandlers, value);
            }
            remove
            {
                this.dismissWithButtonIndexHandlers = (DismissWithButtonIndexHandler)Delegate.Remove(this.dismissWithButtonIndexHandlers, value);
            }
        }

        #endregion

        #region "Constants"

        private const float containerViewWidth = 300f;
        private const float horizontalMargin = 10f;
        private static readonly nfloat verticalMargin = !TargetDevice.iPhone ? 28f : 11f;
        private static readonly nfloat verticalPadding = !TargetDevice.iPhone ? 12f : 10f;
        private const float maximumTitleHeight = 200f;
        private const int maximumTitleLines = 2;
        private const float maximumMessageHeight = 500f;
        private const int maximumMessageLines = 8;
        private const float buttonHeight = 30f;

        #endregion

        /// <summary>
        /// This is the larger view that contains alert contents such as title and buttons.
        /// </summary>
        private UIView containerView;

        /// <summary>
        /// This is the title label, which may span maximum twe lines and may be QE-ed for its presence.
        /// </summary>
        private UILabel titleLabel;

        /// <summary>
        /// This is the message label below Title, which may span maximum eight lines and may be QE-ed for its presence.
        /// </summary>
        private UILabel messageLabel;

        /// <summary>
        /// This is the username input field, which may be svisible if the style requires it, with QE functionalities to identify its presence.
        /// </summary>
        private UITextField usernameInput;

        /// <summary>
        /// This is the password input field, which may be visible if the style requires it, with QE functionalities to identify its presence.
        /// </summary>
        private UITextField passwordInput;

        /// <summary>
        /// This is the cancel button, which may be hidden when there are one or more other buttons.
        /// </summary>
        private UIButton cancelButton;

        private UISwitch switchButton;

        private UILabel switchLabel;

        /// <summary>
        /// This is an array of other buttons, actual number depends on how many additional buttons
        /// the user would like to show.
        /// </summary>
        private UIButton[] otherButtons;

        /// <summary>
        /// What style should we use to display the containerView?
        /// Style is changeable at run-time, so calling the 'LayoutSubviews()' method again
        /// will give the updated result of how this view should look like.
        /// </summary>
        private ProxyAlertViewStyle style;

        private UIViewController parentViewController;

        /// <summary>
        /// We need this member to constrain the first laying-out.
        /// We need to know whether subviews are being loaded in the loaded and displayed state of us.
        /// If Detail view has been loaded and displayed, don't re-arrange all its containig-views.
        /// </summary>
        private Boolean firstLayout;

        #region "Properties"

        public string Title
        {
            set
            {
                this.titleLabel.Text = value;
                LayoutSubviews(this.Hidden);
            }
        }

        public string Message
        {
            set
            {
                this.messageLabel.Text = value;
                LayoutSubviews(this.Hidden);
            }
        }

        public string CancelButtonTitle
        {
            set
            {
                this.cancelButton.SetTitle(value, UIControlState.Normal);
            }
        }

        public String[] OtherButtonTitles
        {
            set
            {
                if (this.otherButtons != null)
                {
                    foreach (UIButton b in this.otherButtons)
                    {
                        b.RemoveFromSuperview();
                    }
                }

                this.otherButtons = new UIButton[value.Length];

                UIColor buttonBackgroundColor = UIColor.FromRGB(76, 86, 117);
                CGRect buttonFrame = CGRect.Empty;
                buttonFrame.Width = 230;
                buttonFrame.Height = 45;

                for (int i = 0; i < value.Length; ++i)
                {
                    otherButtons[i] = UIButton.FromType(UIButtonType.RoundedRect);
                    otherButtons[i].SetTitle(value[i], UIControlState.Normal); // The other states fall back to Normal's title.
                    otherButtons[i].BackgroundColor = buttonBackgroundColor;
                    otherButtons[i].Frame = buttonFrame;
                    otherButtons[i].Font = UIFont.BoldSystemFontOfSize(16);

                    otherButtons[i].TouchUpInside += (object sender, EventArgs e) =>
                    {
                        NotifyDismissWithButtonIndex((int) ((UIButton) sender).Tag);
                    };

                    otherButtons[i].Layer.ShadowOffset = new CGSize(-3.0f, 3.0f);
                    otherButtons[i].Layer.ShadowRadius = 4.0f;
                    otherButtons[i].Layer.ShadowOpacity = 1.0f;
                    otherButtons[i].Layer.ShadowColor = UIColor.DarkGray.CGColor;

                    otherButtons[i].Tag = i;
                    containerView.AddSubview(otherButtons[i]);
                }

                LayoutSubviews(this.Hidden);
            }
        }

        public String Username
        {
            get
            {
                return usernameInput.Text;
            }
            set
            {
                usernameInput.Text = value;
            }
        }

        public String Password
        {
            get
            {
                return passwordInput.Text;
            }
            set
            {
                passwordInput.Text = value;
            }
        }

        public String SwitchTitle
        {
            set
            {
                switchLabel.Text = value;
                LayoutSubviews(this.Hidden);    
            }
        }

        public Boolean SwitchState
        {
            get
            {
                return switchButton.On;
            }
        }

        public ProxyAlertViewStyle Style
        {
            set
            {
                ProxyAlertViewStyle oldStyle = style;
                style = value;

                if (style == ProxyAlertViewStyle.Default)
                {
                    this.usernameInput.Hidden = true;
                    this.passwordInput.Hidden = true;

                    // Set as first-responder if we were in editing-credentail-state.
                    if ((oldStyle == ProxyAlertViewStyle.LoginAndPasswordInput)
                    && (this.usernameInput.IsFirstResponder
                    || this.passwordInput.IsFirstResponder))
                    {
                        // Cause emtpy-responder to the point that nothing will be first-responder
                        this.parentViewController.View.BecomeFirstResponder();
                        this.UpdateFirstResponder();
                    }
                }
                else
                {
                    this.usernameInput.Hidden = false;
                    this.passwordInput.Hidden = false;
                    this.usernameInput.BecomeFirstResponder();
                    UpdateFirstResponder();
                }

                this.LayoutSubviews(this.Hidden);
            }
        }

        public int CancelButtonIndex
        {
            get
            {
                return -1;
            }
        }

        #endregion

        #region "Initialisation"

        /// <summary>
        /// Lay-out the user form.
        /// </summary>
        public override void LayoutSubviews()
        {
            // Set up colors
            switch (style)
            {
                case ProxyAlertViewStyle.LoginAndPasswordInput:
                    containerView.BackgroundColor = UIColor.FromRGBA(84, 84, 84, 211);
                    break;
                default:
                    containerView.BackgroundColor = UIColor.Clear;
                    break;
            }

            // Calculates width of frame
            float internalWidth = this.InternalWidth;
            this.firstLayout = true;

            // Set up position and size of general subview containers
            containerView.Frame = new CGRect(
                    new CGPoint((containerView.Superview.Frame.Width - internalWidth) / 2.0f, verticalMargin),
                    new CGSize(internalWidth, containerView.Superview.Frame.Height)
                );

            this.containerView.Layer.ShadowColor = UIColor.DarkGray.CGColor; // Shadow color must have a value. This value is the closest to the original black shadow.
            this.containerView.Layer.ShadowOpacity = 1.0f;
            this.containerView.Layer.ShadowRadius = 5.0f;

            nfloat currentPosition = verticalMargin;

            // Layout title label
            CGSize maximumTitleSize = new CGSize(containerView.Frame.Width, maximumTitleHeight);
            CGSize titleSize = this.titleLabel.Text.StringSize(this.titleLabel.Font, maximumTitleSize, this.titleLabel.LineBreakMode);

            // The titleLabel takes the height of its text when it is in containerView.
            if (this.containerView.Subviews.Contains(this.titleLabel))
            {
                this.titleLabel.Lines = maximumTitleLines - 1; // Use 'Lines' instead of 'Lines = 0' which doesn't actually work for multiple-lined text...
                this.titleLabel.Frame = new CGRect(
                        horizontalMargin,
                        currentPosition,
                        containerView.Frame.Width - (horizontalMargin * 2), titleSize.Height
                    );
            }
            else
            {
                this.titleLabel.Frame = new CGRect(
                        horizontalMargin,
                        currentPosition,
                        containerView.Frame.Width - (horizontalMargin * 2), 0
                    );
            }

            // Shift the curser!
            currentPosition += containerView.Subviews.Contains(titleLabel) ? titleSize.Height : 0;

            // Layout message label
            CGSize maximumMessageSize = new CGSize(containerView.Frame.Width, maximumMessageHeight);
            CGSize messageSize = messageLabel.Text.StringSize(messageLabel.Font, maximumMessageSize, messageLabel.LineBreakMode);

            currentPosition += containerView.Subviews.Contains(titleLabel) ? verticalPadding : 0;

            if (this.containerView.Subviews.Contains(this.messageLabel))
            {
                this.messageLabel.Lines = maximumMessageLines;
                this.messageLabel.Frame = new CGRect(
                        horizontalMargin,
                        currentPosition,
                        containerView.Frame.Width - (horizontalMargin * 2),
                        messageSize.Height
                    );
            }
            else
            {
                this.messageLabel.Frame = new CGRect(
                        horizontalMargin,
                        currentPosition,
                        containerView.Frame.Width - (horizontalMargin * 2), 0
                    );
            }

            // Shift the curser!
            currentPosition += containerView.Subviews.Contains(messageLabel) ? messageSize.Height : 0;

            if (usernameInput.Hidden == false)
            {
                currentPosition += containerView.Subviews.Contains(messageLabel) ? verticalPadding : 0;
                usernameInput.Frame = new CGRect(horizontalMargin, currentPosition,
                    containerView.Frame.Width - (horizontalMargin * 2), 31);
    
                // Shift the curser!
                currentPosition += 31;
            }

            if (passwordInput.Hidden == false)
            {
                currentPosition += containerView.Subviews.Contains(messageLabel)
                    || containerView.Subviews.Contains(usernameInput)
                    ? verticalPadding : 0;
                
                passwordInput.Frame = new CGRect(horizontalMargin, currentPosition, 
                    containerView.Frame.Width - (horizontalMargin * 2), 31);

                // Shift the curser!
                currentPosition += 31;
            }

            currentPosition += verticalPadding;

            if (otherButtons != null && otherButtons.Length > 0)
            {
                foreach (UIButton b in otherButtons)
                {
                    b.Frame = new CGRect(horizontalMargin, currentPosition, containerView.Frame.Width - (horizontalMargin * 2), buttonHeight);

                    // Animate all existing buttons.
                    UIView.Animate(
                        0.2, 0.0, UIViewAnimationOptions.CurveEaseInOut,
                        delegate
                        {
                            b.Frame = new CGRect(horizontalMargin, currentPosition, containerView.Frame.Width - (horizontalMargin * 2), buttonHeight);
                        }, null
                    );

                    currentPosition += buttonHeight + verticalPadding;
                }
            }

            currentPosition += verticalPadding;

            ContentSize = new CGSize(this.Frame.Width, currentPosition + verticalMargin);
            containerView.Frame = new CGRect(this.containerView.Frame.X, this.containerView.Frame.Y, this.containerView.Frame.Width, currentPosition);
        }

        #endregion

        #region "Constructors"

        public ProxyAlertView(String Title, String Message, String CancelButtonTitle, String[] OtherButtonTitles, ProxyAlertViewStyle Style, UIViewController ParentViewController)
        {
            // Complete general initialisation
            containerView = new UIView();
            AddSubview(containerView);

            titleLabel = new UILabel();
            titleLabel.Text = Title;
            titleLabel.LineBreakMode = UILineBreakMode.TailTruncation;
            titleLabel.Lines = maximumTitleLines;
            titleLabel.TextColor = UIColor.White;
            titleLabel.BackgroundColor = UIColor.Clear;
            titleLabel.Font = UIFont.BoldSystemFontOfSize(16);
            titleLabel.TextAlignment = UITextAlignment.Center;
            titleLabel.AccessibilityLabel = "LAATitleLabel";
            titleLabel.AccessibilityIdentifier = "LAATitleLabel";
            containerView.AddSubview(titleLabel);

            messageLabel = new UILabel();
            messageLabel.Text = Message;
            messageLabel.LineBreakMode = UILineBreakMode.TailTruncation;
            messageLabel.Lines = maximumMessageLines;
            messageLabel.TextColor = UIColor.White;
            messageLabel.BackgroundColor = UIColor.Clear;
            messageLabel.Font = UIFont.BoldSystemFontOfSize(16);
            messageLabel.TextAlignment = UITextAlignment.Center;
            messageLabel.AccessibilityLabel = "LAAMessageLabel";
            messageLabel.AccessibilityIdentifier = "LAAMessageLabel";
            containerView.AddSubview(messageLabel);

            cancelButton = UIButton.FromType(UIButtonType.RoundedRect);
            cancelButton.SetTitle(CancelButtonTitle, UIControlState.Normal);
            cancelButton.SetTitle(CancelButtonTitle, UIControlState.Selected);
            cancelButton.SetTitle(CancelButtonTitle, UIControlState.Disabled);
            cancelButton.BackgroundColor = UIColor.FromRGB(76, 86, 117);
            cancelButton.Font = UIFont.BoldSystemFontOfSize(16);
            cancelButton.SetTitleColor(UIColor.White, UIControlState.Normal);
            cancelButton.SetTitleColor(UIColor.White, UIControlState.Selected);
            cancelButton.SetTitleColor(UIColor.White, UIControlState.Disabled);
            cancelButton.Font = UIFont.BoldSystemFontOfSize(16);
            cancelButton.TouchUpInside += this.OnCancelButtonTouchUpInside;

            // Show shadow around the view
            cancelButton.Layer.ShadowOffset = new CGSize(-3.0f, 3.0f);
            cancelButton.Layer.ShadowRadius = 4.0f;
            cancelButton.Layer.ShadowOpacity = 1.0f;
            cancelButton.Layer.ShadowColor = UIColor.DarkGray.CGColor;

            // Accessibility
            cancelButton.AccessibilityLabel = "LAACancelButton";
            cancelButton.AccessibilityIdentifier = "LAACancelButton";
            cancelButton.UserInteractionEnabled = true;
            cancelButton.Enabled = true;

            containerView.AddSubview(cancelButton);

            // Set up switcher.
            switchButton = new UISwitch();
            switchButton.Frame = new CGRect(10f, 10f, 79f, 27f);
            switchButton.ValueChanged += this.OnSwitchButtonValueChanged;
            switchButton.AccessibilityLabel = "LAASwitchForProxyAPIChoice";
            switchButton.AccessibilityIdentifier = "LAASwitchForProxyAPIChoice";
            switchButton.UserInteractionEnabled = true;
            switchButton.Enabled = true;
            containerView.AddSubview(switchButton);

            // Set up switch label.
            switchLabel = new UILabel();
            switchLabel.LineBreakMode = UILineBreakMode.TailTruncation;
            switchLabel.Lines = maximumTitleLines;
            switchLabel.TextColor = UIColor.White;
            switchLabel.BackgroundColor = UIColor.Clear;
            switchLabel.Font = UIFont.BoldSystemFontOfSize(16);
            switchLabel.AccessibilityLabel = "LAASwitchLabel";
            switchLabel.AccessibilityIdentifier = "LAASwitchLabel";
            switchLabel.TextAlignment = UITextAlignment.Left;

            containerView.AddSubview(switchLabel);

            // Create input fields
            this.SetUpInputFields();

            this.OtherButtonTitles = OtherButtonTitles;

            this.Style = Style; // Let Style containt the instance of UITextField objects defined above.

            // Hide the SwitchButton by default; we might reveal it if the user has set "SwitchTitle".
            switchButton.Hidden = true;
            switchButton.On = true;

            switchLabel.Hidden = true;

            this.Hidden = true;
            this.parentViewController = ParentViewController;
            this.parentViewController.View.AddSubview(this);
            this.Frame = ParentViewController.View.Frame;

            this.SubscribeObservableEvents();
        }
        #endregion

        public void DismissWithClickedButtonIndex(int Index)
        {
            this.NotifyDismissWithButtonIndex(Index);
            this.Hidden = true;
        }

        public void Show()
        {
            parentViewController.View.BecomeFirstResponder();
            ProxyAlertViewAnimations.Current.ApplyAppearingAnimation(this);
        }

        private void OrientationDidChange(NSNotification Notification)
        {
            UIViewController hostParent = this.parentViewController.ParentViewController;
            this.parentViewController.RemoveFromParentViewController();
            hostParent?.AddChildViewController(this.parentViewController);
            this.parentViewController.DidMoveToParentViewController(hostParent);

            // We need this!!!!! Sometimes even if number of buttons don't change, bubbles are bunched up on top of each other. so we need to call this.
            this.LayoutSubviews();
        }

        /// <summary>
        /// Notify a 'dismiss with a clicked button' event to anyone who's attached it.
        /// </summary>
        private void NotifyDismissWithButtonIndex(int Index)
        {
            // Updating credentails here would be a bit too late for AlertView's visitor, 
            // which is most likely the owner of this widget,
            // so we should notify the visitor first, which would monitor the change from
            // the alert-view, and update credential for AlertView.
            DismissWithButtonIndexHandler handler = this.dismissWithButtonIndexHandlers; // The owner would monitor this closely.

            if (handler != null)
            {
                handler(this, Index);
            }

            if (!this.Hidden)
            {
                // Perform restoration to the original UI
                ProxyAlertViewAnimations.Current.ApplyDisappearingAnimation(this);
                this.Style = ProxyAlertViewStyle.Default;
            }
        }

        /// <summary>
        /// This method decides whether the total frame should be doubled depending on the style and the
        /// responder state of subviews.
        /// </summary>
        private void UpdateFirstResponder()
        {
            if (this.style == ProxyAlertViewStyle.LoginAndPasswordInput
            && (this.usernameInput.IsFirstResponder || this.passwordInput.IsFirstResponder))
            {
                CGRect frame = this.Frame;
                frame.Inflate(containerViewWidth, 0); // Width should be doubled to make it easier to deal with keyboard hide/show
                this.Frame = frame;
            }
            else
            {
                this.Frame.Inflate(0, 0);
            }
        }

        private float InternalWidth
        {
            get
            {
                if (firstLayout == false)
                {
                    return containerViewWidth;
                }
                else if (usernameInput.IsFirstResponder || passwordInput.IsFirstResponder)
                {
                    return (float) (this.containerView.Frame.Width / 2.0f);
                }
                else
                {
                    return containerViewWidth * 2.0f; // Inflated by the keyboard showing
                }
            }
        }

        private void OnUIKeyboardDidShowNotification(NSNotification Notification)
        {
            CGRect beginFrame = this.containerView.Frame;
            this.LayoutSubviews();
			UIView.Animate(0.25, delegate {
				this.containerView.Frame = beginFrame;
			});

            // For some reason UIKit lays out ProxyAlertView again **AFTER** this delegate is invoked.
            // This implicit 'LayoutSubviews' requires that we set the original frame once again after the completion.
            this.NotifyUIKeyboardDidShow();
        }

        private void OnUIKeyboardWillHideNotification(NSNotification Notification)
        {
            this.LayoutSubviews();
            this.NotifyUIKeyboardWillHide();
        }

        /// <summary>
        /// This method gets called every keyboard state update, for the internal ContentSize to be updated.
        /// </summary>
        private void UpdateContentInset()
        {
            this.ContentSize = new CGSize(this.Frame.Width, this.usernameInput.Frame.Y + (this.usernameInput.Frame.Y + this.usernameInput.Frame.Height - this.containerView.Frame.Height) / 2);
            // .Height set for more-visible space

            UIEdgeInsets newContentInset = new UIEdgeInsets();
            newContentInset.Bottom = this.ContentSize.Height;
			UIView.Animate(0.25, delegate {
				this.ContentInset = newContentInset;
			});
        }

        private void OnCancelButtonTouchUpInside(object sender, EventArgs e)
        {
            this.NotifyDismissWithButtonIndex(-1);
        }

        private void OnSwitchButtonValueChanged(object sender, EventArgs e)
        {
            switchButton.On = ((UISwitch) sender).On;
        }
    }
}
