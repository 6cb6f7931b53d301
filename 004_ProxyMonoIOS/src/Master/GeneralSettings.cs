using UIKit;
using Foundation;
using System;

namespace Proxy.Mono.IOS.Master
{
    public class GeneralSettings
    {
        // Maximum number of servers that are displayed in the "Recent" tab list
        private const String MaximumListSizeConfigKey = "AppPreference_MaxRecentItems";
        private const String DefaultMaximumListSize = "20";

        public int MaximumListSize
        {
            get
            {
                return int.Parse(NSUserDefaults.StandardUserDefaults.StringForKey(MaximumListSizeConfigKey) ?? DefaultMaximumListSize);
            }
            set
            {
                NSUserDefaults.StandardUserDefaults.SetString(value.ToString(), MaximumListSizeConfigKey);
            }
        }

        // Should we remove decals/gibs/etc to speed up client rendering? (i.e. smooth out game)
        private const String ManageVisualEffectsConfigKey = "AppPreference_ManageVisualEffects";
        private const Boolean DefaultManageVisualEffects = true;

        public Boolean ManageVisualEffects
        {
            get
            {
                return GetBool(ManageVisualEffectsConfigKey, DefaultManageVisualEffects);
            }
            set
            {
                NSUserDefaults.StandardUserDefaults.SetBool(value, ManageVisualEffectsConfigKey);
            }
        }

        // Should we disable host input to slaves?
        private const String SuppressHostInputConfigKey = "AppPreference_SuppressHostInput";
        private const Boolean DefaultSuppressHostInput = false;

        public Boolean SuppressHostInput
        {
            get
            {
                return GetBool(SuppressHostInputConfigKey, DefaultSuppressHostInput);
            }
            set
            {
                NSUserDefaults.StandardUserDefaults.SetBool(value, SuppressHostInputConfigKey);
            }
        }

        // Should we display a blank black screen to save system resources?
        private const String BlankHostScreenConfigKey = "AppPreference_BlankHostScreen";
        private const Boolean DefaultBlankHostScreen = false;
		
		public Boolean BlankHostScreen
		{
			get
			{
				return GetBool(BlankHostScreenConfigKey, DefaultBlankHostScreen);
			}
			set
			{
                NSUserDefaults.StandardUserDefaults.SetBool(value, BlankHostScreenConfigKey);
			}
		}

        // Should we do a forms authentication if we're connecting to a host with Spawn32
        private const String FormsAuthAutoLogonConfigKey = "AppPreference_FormsAuthAutoLogon";
        private const Boolean DefaultFormsAuthAutoLogon = true;

        public Boolean FormsAuthAutoLogon
        {
            get
            {
                return GetBool(FormsAuthAutoLogonConfigKey, DefaultFormsAuthAutoLogon);
            }
            set
            {
                NSUserDefaults.StandardUserDefaults.SetBool(value, FormsAuthAutoLogonConfigKey);
            }
        }

        // The saved preference, or its default when it was never saved.
        private static Boolean GetBool(String key, Boolean defaultValue)
        {
            return NSUserDefaults.StandardUserDefaults.StringForKey(key) == null
                ? defaultValue
                : NSUserDefaults.StandardUserDefaults.BoolForKey(key);
        }

        public static GeneralSettings Instance = new GeneralSettings();
    }
}
