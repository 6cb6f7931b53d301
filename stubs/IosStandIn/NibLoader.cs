// Stand-in for iOS's nib loading (this machine has no iOS SDK): reads a controller's .xib, makes its objects,
// builds the view hierarchy, fills the File's Owner outlets, wires the actions and wakes the views.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	internal static class NibLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<string, Type> ElementTypes = new Dictionary<string, Type> {
			["view"] = typeof(UIView),
			["label"] = typeof(UILabel),
			["activityIndicatorView"] = typeof(UIActivityIndicatorView),
			["progressView"] = typeof(UIProgressView),
			["button"] = typeof(UIButton),
			["switch"] = typeof(UISwitch),
			["textField"] = typeof(UITextField),
			["navigationBar"] = typeof(UINavigationBar),
			["navigationItem"] = typeof(UINavigationItem),
			["barButtonItem"] = typeof(UIBarButtonItem),
			["wkWebView"] = typeof(WebKit.WKWebView),
		};

		// Loads the .xib of the controller's class (or a base class): an embedded resource named "<registered name>.xib".
		public static bool Load(UIViewController owner)
		{
			for (Type type = owner.GetType(); type != typeof(UIViewController); type = type.BaseType)
			{
				string name = type.GetCustomAttribute<RegisterAttribute>()?.Name ?? type.Name;
				using (Stream stream = type.Assembly.GetManifestResourceStream(name + ".xib"))
				{
					if (stream != null)
					{
						Load(XDocument.Load(stream), owner);
						return true;
					}
				}
			}
			return false;
		}

		static void Load(XDocument nib, UIViewController owner)
		{
			var objects = new Dictionary<string, object> { ["-1"] = owner };
			foreach (XElement element in nib.Descendants())
			{
				string id = (string)element.Attribute("id");
				if (id == null || !ElementTypes.TryGetValue(element.Name.LocalName, out Type type))
					continue;
				string customClass = (string)element.Attribute("customClass");
				object item = customClass == null ? Activator.CreateInstance(type) : Activator.CreateInstance(RegisteredType(customClass), IntPtr.Zero);
				objects[id] = item;
				if (item is UIView view)
				{
					XElement frame = element.Elements("rect").FirstOrDefault(r => (string)r.Attribute("key") == "frame");
					if (frame != null)
						view.Frame = new CGRect(Number(frame, "x"), Number(frame, "y"), Number(frame, "width"), Number(frame, "height"));
					view.Hidden = (string)element.Attribute("hidden") == "YES";
					if (element.Parent.Name.LocalName == "subviews")
						((UIView)objects[(string)element.Parent.Parent.Attribute("id")]).AddSubview(view);
				}
				if (item is UILabel label)
					label.Text = (string)element.Attribute("text");
			}

			foreach (XElement outlet in nib.Descendants("outlet"))
			{
				object source = objects[(string)outlet.Parent.Parent.Attribute("id")];
				string property = (string)outlet.Attribute("property");
				object destination = objects[(string)outlet.Attribute("destination")];
				if (source is UIViewController controller && property == "view")
					controller.View = (UIView)destination;
				else
					Property(source.GetType(), property).SetValue(source, destination);
			}

			foreach (XElement action in nib.Descendants("action"))
			{
				object sender = objects[(string)action.Parent.Parent.Attribute("id")];
				object target = objects[(string)action.Attribute("destination")];
				MethodInfo method = Action(target.GetType(), (string)action.Attribute("selector"));
				EventHandler send = (s, e) => method.Invoke(target, new[] { sender });
				if (sender is UIBarButtonItem item)
					item.Clicked += send;
				else if ((string)action.Attribute("eventType") == "valueChanged")
					((UIControl)sender).ValueChanged += send;
				else
					((UIControl)sender).TouchUpInside += send;
			}

			foreach (UIView view in objects.Values.OfType<UIView>())
				view.AwakeFromNib();
		}

		static nfloat Number(XElement element, string name) => double.Parse((string)element.Attribute(name), CultureInfo.InvariantCulture);

		static Type RegisteredType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.GetCustomAttribute<RegisterAttribute>()?.Name == name);

		static PropertyInfo Property(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
				if (type.GetProperty(name, Members) is PropertyInfo property)
					return property;
			throw new InvalidOperationException("No outlet " + name);
		}

		static MethodInfo Action(Type type, string selector)
		{
			for (; type != null; type = type.BaseType)
				foreach (MethodInfo method in type.GetMethods(Members))
					if (method.GetCustomAttribute<ActionAttribute>()?.Selector == selector)
						return method;
			throw new InvalidOperationException("No action " + selector);
		}
	}
}
