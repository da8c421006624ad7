/*
 * Keeps a list of name/storage pairs in the executable's appSettings as two parallel entries,
 * "Names" and "Storages". Each entry is one string of values, and each value has a 4-digit length
 * prefix. SetConfigInfo splits the pairs into the two lists and encodes them. GetConfigInfo
 * decodes both entries and pairs them by index. When either decode gives null or the counts
 * differ, it blanks both entries and returns an empty list. Read and write errors are swallowed.
 */
using System;
using System.Configuration;
using System.Collections.Generic;

namespace MellaRa.RallaLix
{
	public class ConfigInfo
	{
		public string Name { get; set; }
		public string Storage { get; set; }
	}
	
	public static class ConfigHandler
	{
		public static List<ConfigInfo> GetConfigInfo()
		{
			List<string> nameList = ExtractValues(ReadSetting(NameKey));
			List<string> storageList = ExtractValues(ReadSetting(StorageKey));
			// A bad prefix gives an empty list rather than null, so if both entries fail that way
			// no reset happens and an empty list is returned.
			if ((nameList == null) || (storageList == null) || (nameList.Count != storageList.Count))
			{
				WriteSetting(NameKey, "");
				WriteSetting(StorageKey, "");
				return new List<ConfigInfo>();
			}
			
			var retVal = new List<ConfigInfo>();
			for (int i = 0; i < nameList.Count; i++)
			{
				retVal.Add(new ConfigInfo() { Name = nameList[i], Storage = storageList[i] });
			}
			return retVal;
		}

		public static void SetConfigInfo(List<ConfigInfo> infos)
		{
			var nameList = new List<string>();
			var storageList = new List<string>();
			foreach (var info in infos)
			{
				nameList.Add(info.Name);
				storageList.Add(info.Storage);
			}
			WriteSetting(NameKey, BuildValues(nameList));
			WriteSetting(StorageKey, BuildValues(storageList));
		}
		
		#region private
		private static readonly string NameKey = "Names";
		private static readonly string StorageKey = "Storages";
		
		/// <summary>
		/// For "0003abc0002xy" it reads 3 and takes "abc", then reads 2 and takes "xy". Input under
		/// 4 chars, or a value cut short, gives null. A non-numeric prefix gives an empty list, and
		/// a trailing remainder under 4 chars is dropped.
		/// </summary>
		private static List<string> ExtractValues(string configText)
		{
			if ((configText == null) || (configText.Length < 4))
				return null;

			var retVal = new List<string>();
			string currText = configText;
			
			// The length is never negative, so the loop ends only through a return or the break
			// once the text is used up.
			while (currText.Length > -1)
			{
				try
				{
					if (currText.Length < 4)
						return retVal;
					
					var prefix = currText.Substring(0, 4);
					var length = short.Parse(prefix);
					currText = currText.Remove(0, 4);
					if (currText.Length < length)
						return null;
					
					retVal.Add(currText.Substring(0, length));
					currText = currText.Remove(0, length);
				}
				catch (Exception)
				{
					return new List<string>();
				}
				if (String.IsNullOrEmpty(currText))
					break;
			}
			return retVal;
		}
		
		/// <summary>
		/// Pads each length to 4 digits before its value, so "abc" becomes "0003abc". A null, empty
		/// or over-9999-char value makes the whole result empty, which GetConfigInfo later reads as
		/// no entries and resets.
		/// </summary>
		private static string BuildValues(List<string> values)
		{
			const string errorRetVal = "";
			
			string retVal = "";
			foreach (var val in values)
			{
				if ((val == null) || (val.Length == 0) || (val.Length > 9999))
					return errorRetVal;
				
				var prefix = val.Length.ToString();
				if (prefix.Length == 1)
					prefix = "000" + prefix;
				else if (prefix.Length == 2)
					prefix = "00" + prefix;
				else if (prefix.Length == 3)
					prefix = "0" + prefix;

				retVal = retVal + prefix + val;
			}
			return retVal;
		}
		
		private static string ReadSetting(string key)
		{
			try
			{
				var appSettings = ConfigurationManager.AppSettings;
				return appSettings[key];
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static void WriteSetting(string key, string value)
		{
			try
			{
				var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
				var settings = conf.AppSettings.Settings;
				if (settings[key] == null)
					settings.Add(key, value);
				else
					settings[key].Value = value;
				conf.Save(ConfigurationSaveMode.Modified);
				// Refreshing the section makes the next ReadSetting reload the saved value rather
				// than the cached one.
				ConfigurationManager.RefreshSection(conf.AppSettings.SectionInformation.Name);
			}
			catch (Exception) {}
		}
		#endregion
	}
}
