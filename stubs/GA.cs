// Stand-in for the analytics SDK: GA.LogWarning prints, and GA_Queue keeps each added event with
// its category for a caller to read. Nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class GA {
	public static void LogWarning(string message) {
		Console.WriteLine("Warning: " + message);
	}
}

public class GA_Submit {
	public enum CategoryType { GA_User }
}

public static class GA_ServerFieldTypes {
	public enum FieldType {
		Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk,
		InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
	}

	/// <summary>The event field name of each field type.</summary>
	public static readonly Dictionary<FieldType, string> Fields =
		Enum.GetValues(typeof(FieldType)).Cast<FieldType>().ToDictionary(f => f, f => f.ToString().ToLowerInvariant());
}

public static class GA_Queue {
	public class Item {
		public Hashtable fields;
		public GA_Submit.CategoryType category;
		public bool stack;
	}

	public static readonly List<Item> Items = new List<Item>();

	public static void AddItem(Hashtable fields, GA_Submit.CategoryType category, bool stack) {
		Items.Add(new Item { fields = fields, category = category, stack = stack });
	}
}
