// Stand-in for iOS's UIKit (this machine has no iOS SDK): only the members 004 and 011 use. Nothing is drawn:
// views keep their frame, hierarchy, hidden state, text and colours; controls raise their events when their
// action is sent; animations run at once; a view controller loads its view, from its .xib when it has one.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public enum UIInterfaceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeRight, LandscapeLeft }
	public enum UIUserInterfaceIdiom { Unspecified = -1, Phone, Pad }
	public enum UITextAlignment { Left, Center, Right }
	public enum UILineBreakMode { WordWrap, CharacterWrap, Clip, HeadTruncation, TailTruncation, MiddleTruncation }
	public enum UIButtonType { Custom, RoundedRect }

	[Flags]
	public enum UIControlState { Normal = 0, Highlighted = 1, Disabled = 2, Selected = 4 }

	[Flags]
	public enum UIControlEvent { TouchUpInside = 1 << 6, ValueChanged = 1 << 12 }

	[Flags]
	public enum UIViewAnimationOptions { CurveEaseInOut = 0 }

	public struct UIEdgeInsets
	{
		public nfloat Top, Left, Bottom, Right;
	}

	public class UIColor : NSObject
	{
		UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha) { CGColor = new CGColor(red, green, blue, alpha); }

		public CGColor CGColor { get; }

		public static UIColor FromRGB(byte red, byte green, byte blue) => FromRGBA(red, green, blue, 255);
		public static UIColor FromRGBA(byte red, byte green, byte blue, byte alpha) => new UIColor(red / 255.0, green / 255.0, blue / 255.0, alpha / 255.0);

		public static UIColor White => new UIColor(1, 1, 1, 1);
		public static UIColor Clear => new UIColor(0, 0, 0, 0);
		public static UIColor DarkGray => new UIColor(1 / 3.0, 1 / 3.0, 1 / 3.0, 1);
	}

	public class UIFont : NSObject
	{
		UIFont(nfloat size) { PointSize = size; }
		public nfloat PointSize { get; }
		public static UIFont BoldSystemFontOfSize(nfloat size) => new UIFont(size);
	}

	public static class UIStringDrawing
	{
		// Plain measure: each character half the font size wide, lines 1.2 times its size high, wrapped to the width.
		public static CGSize StringSize(this string str, UIFont font, CGSize constrainedToSize, UILineBreakMode lineBreakMode)
		{
			nfloat width = (str ?? "").Length * font.PointSize / 2;
			nfloat lines = constrainedToSize.Width > 0 ? Math.Max(1, Math.Ceiling(width / constrainedToSize.Width)) : 1;
			return new CGSize(Math.Min(width, constrainedToSize.Width), Math.Min(lines * font.PointSize * 1.2, constrainedToSize.Height));
		}
	}

	public class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen();
		public CGRect Bounds { get; } = new CGRect(0, 0, 375, 667);
	}

	public class UIDevice : NSObject
	{
		public static UIDevice CurrentDevice { get; } = new UIDevice();
		public static NSString OrientationDidChangeNotification { get; } = new NSString("UIDeviceOrientationDidChangeNotification");
		public UIUserInterfaceIdiom UserInterfaceIdiom => UIUserInterfaceIdiom.Phone;
	}

	public static class UIKeyboard
	{
		public static NSString DidShowNotification { get; } = new NSString("UIKeyboardDidShowNotification");
		public static NSString WillHideNotification { get; } = new NSString("UIKeyboardWillHideNotification");
	}

	public class UIView : NSObject
	{
		static UIView firstResponder;
		readonly List<UIView> subviews = new List<UIView>();

		public UIView() { }
		public UIView(IntPtr handle) : base(handle) { }
		public UIView(CGRect frame) { Frame = frame; }

		public virtual CGRect Frame { get; set; }
		public CGRect Bounds => new CGRect(0, 0, Frame.Width, Frame.Height);
		public CGPoint Center
		{
			get => new CGPoint(Frame.X + Frame.Width / 2, Frame.Y + Frame.Height / 2);
			set => Frame = new CGRect(value.X - Frame.Width / 2, value.Y - Frame.Height / 2, Frame.Width, Frame.Height);
		}
		public bool Hidden { get; set; }
		public UIColor BackgroundColor { get; set; }
		public CALayer Layer { get; } = new CALayer();
		public bool UserInteractionEnabled { get; set; }
		public string AccessibilityLabel { get; set; }
		public string AccessibilityIdentifier { get; set; }
		public nint Tag { get; set; }
		public UIView Superview { get; private set; }
		public UIView[] Subviews => subviews.ToArray();

		public void AddSubview(UIView view)
		{
			view.RemoveFromSuperview();
			subviews.Add(view);
			view.Superview = this;
		}

		public void RemoveFromSuperview()
		{
			Superview?.subviews.Remove(this);
			Superview = null;
		}

		public void SetNeedsLayout() { }
		public virtual void LayoutSubviews() { }
		public virtual void AwakeFromNib() { }

		// One first responder at a time, as in a window.
		public bool IsFirstResponder => firstResponder == this;
		public bool BecomeFirstResponder()
		{
			firstResponder = this;
			return true;
		}

		public static void Animate(double duration, Action animation) => animation();

		public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
		{
			animation();
			completion?.Invoke();
		}
	}

	public class UIScrollView : UIView
	{
		public CGSize ContentSize { get; set; }
		public UIEdgeInsets ContentInset { get; set; }
	}

	public class UILabel : UIView
	{
		public UILabel() { }
		public UILabel(IntPtr handle) : base(handle) { }
		public string Text { get; set; }
		public UIFont Font { get; set; }
		public UIColor TextColor { get; set; }
		public UITextAlignment TextAlignment { get; set; }
		public UILineBreakMode LineBreakMode { get; set; }
		public nint Lines { get; set; }
	}

	public class UIActivityIndicatorView : UIView
	{
		public bool IsAnimating { get; private set; }
		public void StartAnimating() => IsAnimating = true;
		public void StopAnimating() => IsAnimating = false;
	}

	public class UIProgressView : UIView
	{
		public float Progress { get; set; }
		public void SetProgress(float progress, bool animated) => Progress = progress;
	}

	public class UIControl : UIView
	{
		public bool Enabled { get; set; } = true;
		public event EventHandler TouchUpInside;
		public event EventHandler ValueChanged;

		// Raises the events of the given control events, as a touch on the control does.
		public void SendActionForControlEvents(UIControlEvent events)
		{
			if (events.HasFlag(UIControlEvent.TouchUpInside))
				TouchUpInside?.Invoke(this, EventArgs.Empty);
			if (events.HasFlag(UIControlEvent.ValueChanged))
				ValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public class UIButton : UIControl
	{
		readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string>();
		readonly Dictionary<UIControlState, UIColor> titleColors = new Dictionary<UIControlState, UIColor>();

		public static UIButton FromType(UIButtonType type) => new UIButton();

		public UIFont Font { get; set; }
		public void SetTitle(string title, UIControlState forState) => titles[forState] = title;
		public void SetTitleColor(UIColor color, UIControlState forState) => titleColors[forState] = color;
		// A state without a title of its own shows the Normal one.
		public string Title(UIControlState state) => titles.TryGetValue(state, out string title) ? title : titles.GetValueOrDefault(UIControlState.Normal);
	}

	public class UISwitch : UIControl
	{
		public bool On { get; set; }
	}

	public class UITextField : UIControl
	{
		public string Text { get; set; }
		public string Placeholder { get; set; }
		public bool SecureTextEntry { get; set; }
	}

	public class UIViewController : NSObject
	{
		UIView view;
		readonly List<UIViewController> children = new List<UIViewController>();

		public UIViewController() { }
		public UIViewController(IntPtr handle) : base(handle) { }

		// Loaded on first use: LoadView, then ViewDidLoad.
		public UIView View
		{
			get
			{
				if (view == null)
				{
					LoadView();
					ViewDidLoad();
				}
				return view;
			}
			set => view = value;
		}

		public UIViewController ParentViewController { get; private set; }

		// The view from the controller's .xib (an embedded resource named after its registered name), else a plain view.
		public virtual void LoadView()
		{
			if (!NibLoader.Load(this))
				view = new UIView(UIScreen.MainScreen.Bounds);
		}

		public virtual void ViewDidLoad() { }
		public virtual void ViewWillLayoutSubviews() { }
		public virtual void ViewDidLayoutSubviews() { }
		public virtual void ViewDidAppear(bool animated) { }
		public virtual void ViewDidDisappear(bool animated) { }
		public virtual void DidReceiveMemoryWarning() { }
		public virtual void DidRotate(UIInterfaceOrientation fromInterfaceOrientation) { }
		public virtual void DidMoveToParentViewController(UIViewController parent) { }

		public UIViewController PresentingViewController { get; private set; }
		public UIViewController PresentedViewController { get; private set; }

		public void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
		{
			viewControllerToPresent.PresentingViewController = this;
			PresentedViewController = viewControllerToPresent;
			View.AddSubview(viewControllerToPresent.View);
			viewControllerToPresent.ViewDidAppear(animated);
			completionHandler?.Invoke();
		}

		// Dismisses the controller this one presented, or else this one from its presenter.
		public void DismissViewController(bool animated, Action completionHandler)
		{
			UIViewController presented = PresentedViewController ?? this;
			UIViewController presenting = presented.PresentingViewController;
			if (presenting == null)
				return;
			presenting.PresentedViewController = null;
			presented.PresentingViewController = null;
			presented.View.RemoveFromSuperview();
			presented.ViewDidDisappear(animated);
			completionHandler?.Invoke();
		}

		public void AddChildViewController(UIViewController childController)
		{
			childController.RemoveFromParentViewController();
			children.Add(childController);
			childController.ParentViewController = this;
		}

		public void RemoveFromParentViewController()
		{
			ParentViewController?.children.Remove(this);
			ParentViewController = null;
		}
	}
}

namespace UIKit
{
	public class UINavigationBar : UIView { }

	public class UIWebErrorArgs : EventArgs
	{
		public UIWebErrorArgs(NSError error) { Error = error; }
		public NSError Error { get; }
	}

	public class UINavigationItem : NSObject { }

	public class UIBarButtonItem : NSObject
	{
		public bool Enabled { get; set; } = true;
		public event EventHandler Clicked;

		// What a tap on the item does: its action is sent.
		public void SendAction() => Clicked?.Invoke(this, EventArgs.Empty);
	}
}
