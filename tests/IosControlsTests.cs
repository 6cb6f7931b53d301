using System.Collections.Generic;
using System.Linq;
using Foundation;
using Proxy.Mono.IOS.CommonControls;
using Proxy.Mono.IOS.Controller;
using Proxy.Mono.IOS.Master;
using UIKit;
using Xunit;

public class IosControlsTests
{
	readonly UIViewController parent = new UIViewController();
	readonly List<int> dismissed = new List<int>();

	ProxyAlertView Alert(ProxyAlertViewStyle style)
	{
		var alert = new ProxyAlertView("Connect", "Choose a host", "Cancel", new[] { "First", "Second" }, style, parent);
		alert.DismissWithButtonIndex += (view, index) => dismissed.Add(index);
		return alert;
	}

	static T[] Controls<T>(ProxyAlertView alert) => alert.Subviews[0].Subviews.OfType<T>().ToArray();

	[Fact]
	public void AlertShownOverItsParentReportsTheTappedButtonAndHides()
	{
		var alert = Alert(ProxyAlertViewStyle.Default);
		Assert.Same(parent.View, alert.Superview);
		Assert.True(alert.Hidden);

		alert.Show();
		Assert.False(alert.Hidden);
		var buttons = Controls<UIButton>(alert);
		Assert.Equal(new[] { "Cancel", "First", "Second" }, buttons.Select(b => b.Title(UIControlState.Selected)));
		Assert.True(buttons[2].Frame.Y > buttons[1].Frame.Y);

		buttons[2].SendActionForControlEvents(UIControlEvent.TouchUpInside);

		Assert.Equal(new[] { 1 }, dismissed);
		Assert.True(alert.Hidden);
	}

	[Fact]
	public void AlertLaysOutTheMessageBelowTheTitle()
	{
		var alert = Alert(ProxyAlertViewStyle.Default);
		alert.Show();

		var labels = Controls<UILabel>(alert);
		Assert.True(labels[0].Frame.Height > 0);
		Assert.True(labels[1].Frame.Height > 0);
		Assert.True(labels[1].Frame.Y >= labels[0].Frame.Y + labels[0].Frame.Height);
	}

	[Fact]
	public void RotationKeepsTheHostControllerInItsParent()
	{
		var root = new UIViewController();
		root.AddChildViewController(parent);
		Alert(ProxyAlertViewStyle.Default).Show();

		NSNotificationCenter.DefaultCenter.PostNotificationName(UIDevice.OrientationDidChangeNotification, null);

		Assert.Same(root, parent.ParentViewController);
	}

	[Fact]
	public void FocusOnTheLoginFieldsWidensTheAlertForTheKeyboard()
	{
		var alert = Alert(ProxyAlertViewStyle.Default);
		double width = alert.Frame.Width;

		alert.Style = ProxyAlertViewStyle.LoginAndPasswordInput;

		Assert.Equal(width + 600, alert.Frame.Width);
	}

	[Fact]
	public void CancelGivesMinusOne()
	{
		var alert = Alert(ProxyAlertViewStyle.Default);
		alert.Show();
		Controls<UIButton>(alert).Single(b => b.AccessibilityIdentifier == "LAACancelButton").SendActionForControlEvents(UIControlEvent.TouchUpInside);

		Assert.Equal(new[] { alert.CancelButtonIndex }, dismissed);
		Assert.Equal(-1, dismissed[0]);
	}

	[Fact]
	public void LoginStyleHandlerReadsWhatWasTypedAndTheSwitch()
	{
		var alert = Alert(ProxyAlertViewStyle.LoginAndPasswordInput);
		var read = new List<object>();
		alert.DismissWithButtonIndex += (view, index) => read.AddRange(new object[] { view.Username, view.Password, view.SwitchState });
		alert.SwitchTitle = "Remember me";
		alert.Show();

		var fields = Controls<UITextField>(alert);
		Assert.All(fields, f => Assert.False(f.Hidden));
		Assert.True(fields[1].SecureTextEntry);
		fields[0].Text = "alice";
		fields[1].Text = "s3cret";
		var remember = Controls<UISwitch>(alert).Single();
		remember.On = false;
		remember.SendActionForControlEvents(UIControlEvent.ValueChanged);
		Controls<UIButton>(alert)[1].SendActionForControlEvents(UIControlEvent.TouchUpInside);

		Assert.Equal(new object[] { "alice", "s3cret", false }, read);
		Assert.Equal(new[] { 0 }, dismissed);
		Assert.All(fields, f => Assert.True(f.Hidden));
	}

	[Fact]
	public void DefaultStyleKeepsTheInputFieldsHidden()
	{
		var alert = Alert(ProxyAlertViewStyle.Default);
		alert.Show();
		Assert.All(Controls<UITextField>(alert), f => Assert.True(f.Hidden));
	}

	class SpinnerHolder : UIViewController, ISpinnerHolder
	{
		public int Changes;
		public void ModifyOrientationChange() => Changes++;
	}

	[Fact]
	public void BusyViewControllerFromItsNibShowsCaptionsSpinsCentresAndTellsItsHolderOfRotation()
	{
		var holder = new SpinnerHolder();
		var busy = new BusyViewController();
		holder.AddChildViewController(busy);

		Assert.IsType<BusyView>(busy.View);
		busy.Caption = "Connecting";
		busy.SubCaption = "host-1";
		busy.ExtraInfo = "attempt 2";
		busy.Start();
		var labels = busy.View.Subviews.OfType<UILabel>().Select(l => l.Text);
		Assert.Equal(new[] { "Connecting", "host-1", "attempt 2" }, labels);
		var spinner = busy.View.Subviews.OfType<UIActivityIndicatorView>().Single();
		Assert.True(spinner.IsAnimating);
		busy.Stop();
		Assert.False(spinner.IsAnimating);

		busy.ViewWillLayoutSubviews();
		Assert.Equal(UIScreen.MainScreen.Bounds.Width / 2, busy.View.Center.X);
		Assert.Equal(UIScreen.MainScreen.Bounds.Height / 2, busy.View.Center.Y);

		busy.DidRotate(UIInterfaceOrientation.Portrait);
		Assert.Equal(1, holder.Changes);
	}

	[Fact]
	public void GeneralSettingsGiveDefaultsUntilAValueIsSavedAndThenReadItBack()
	{
		foreach (var key in new[] { "AppPreference_MaxRecentItems", "AppPreference_ManageVisualEffects", "AppPreference_SuppressHostInput", "AppPreference_BlankHostScreen", "AppPreference_FormsAuthAutoLogon" })
			NSUserDefaults.StandardUserDefaults.RemoveObject(key);
		var settings = GeneralSettings.Instance;

		Assert.Equal(20, settings.MaximumListSize);
		Assert.True(settings.ManageVisualEffects);
		Assert.False(settings.SuppressHostInput);
		Assert.False(settings.BlankHostScreen);
		Assert.True(settings.FormsAuthAutoLogon);

		settings.MaximumListSize = 5;
		settings.ManageVisualEffects = false;
		settings.BlankHostScreen = true;
		Assert.Equal(5, settings.MaximumListSize);
		Assert.False(settings.ManageVisualEffects);
		Assert.True(settings.BlankHostScreen);
		Assert.Equal("1", NSUserDefaults.StandardUserDefaults.StringForKey("AppPreference_BlankHostScreen"));
	}
}
