/*
 * Holds shared resource lookup and language switching. ChangeLanguage sets the thread cultures and
 * the resource culture, then notifies LanguageChangeEvent subscribers so they can reload text
 * through GetString. InDesignMode works out whether code runs inside a designer once and caches
 * the answer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using IXVEVAN.Properties;

namespace IXVEVAN.MultiLang
{
	internal static class MultiLangGloble
	{
		private static bool? inDesignMode;

		public static EventHandler<EventArgs> LanguageChangeEvent;

		private static Resources Resources = new Resources();

		/// <summary>
		/// Gets a value indicating whether the control is in design mode (running in Blend
		/// or Visual Studio).
		/// </summary>
		public static bool InDesignMode
		{
			get
			{
				if(!inDesignMode.HasValue)
				{
					DependencyProperty prop = DesignerProperties.IsInDesignModeProperty;
					inDesignMode
						= (bool)DependencyPropertyDescriptor
							.FromProperty(prop, typeof(FrameworkElement))
							.Metadata.DefaultValue;

					// When the property default says the code is not in design mode, the process
					// name is checked as a second test.
					if(!inDesignMode.GetValueOrDefault(false)
						   && Process.GetCurrentProcess().ProcessName.StartsWith("devenv", StringComparison.Ordinal))
						inDesignMode = true;
				}
				return inDesignMode.GetValueOrDefault(false);
			}
		}

		public static string GetString(string key)
		{
			try
			{
				return Resources.ResourceManager.GetString(key);
			}
			catch(Exception ex)
			{
				// A failed lookup yields an empty string instead of an exception.
				return "";
			}
		}

		/// <summary>
		/// change language 
		/// </summary>
		/// <param name="language">语言</param>
		public static void ChangeLanguage(string language)
		{
			// An unknown culture name throws here, before anything has changed.
			var culture = new CultureInfo(language);
			// Only the calling thread's cultures change; other threads keep their own.
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
			Resources.Culture = culture;


			//执行事件
			if(LanguageChangeEvent != null) LanguageChangeEvent(null, null);
		}
	}
}
