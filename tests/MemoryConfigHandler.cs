using System.Collections.Generic;
using Proxy.Mono.Utility.PrxConfig;

// The caller's config handler, kept in memory; Save counts its calls.
public class MemoryConfigHandler : IPrxConfigHandler
{
	public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
	public readonly Dictionary<string, string> Preferences = new Dictionary<string, string>();
	public int Saves;

	public void GetValue(string Name, out string Value) => Values.TryGetValue(Name, out Value);
	public void SetValue(string Name, string Value) => Values[Name] = Value;
	public void RemoveValue(string Name) => Values.Remove(Name);
	public void GetUserPreferenceValue(string Name, out string Value) => Preferences.TryGetValue(Name, out Value);
	public void SetUserPreferenceValue(string Name, string Value) => Preferences[Name] = Value;
	public void Save() => Saves++;
	public void GetValue(string Name, out Dictionary<string, string> Value) => Value = null;
	public void SetValue(string Name, Dictionary<string, string> Value) { }
	public void GetValue(string Name, out List<Dictionary<string, string>> Value) => Value = null;
	public void SetValue(string Name, List<Dictionary<string, string>> Value) { }
}
