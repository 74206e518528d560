/*
 * Builds a new-user analytics event: each public NewUser overload forwards to CreateNewUser,
 * filling any fields it lacks with null. CreateNewUser puts one Hashtable entry per supplied
 * value, keyed by the server field name for its field type, and queues the table under the GA_User
 * category unless it is empty.
 */
using System.Collections;

public class GA_User
{
	/// <summary>
	/// Unknown adds no gender entry to the event.
	/// </summary>
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
	
	public GA_User()
	{

    }
	#region CreateNewUser
	/// <summary>
	/// Sends only gender, birth year and friend count.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		this.CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}
	
	/// <summary>
	/// Leaves the install, campaign and Facebook fields null.
	/// </summary>
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
	{
		this.CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}
	
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		this.CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
	}

	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		Hashtable eventTable = new Hashtable();
		if(gender == Gender.Male)
		{
			// Gender is stored as a char, M or F, while numbers are stored as strings.
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		}
		else if(gender == Gender.Female)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		}
		
		// A birth year of 0 counts as absent; 1990 is sent as "1990".
		if(birth_year != null && birth_year.Value != 0)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}
			
		// A friend count of 0 is still sent, unlike a zero birth year.
		if (friend_count != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}
		
		// Only null is skipped here and below; an empty string is still added.
		if (ios_id != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
		}
		
		if (android_id != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
		}
		
		if (platform != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
		}
		
		if (device != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
		}
		
		if (os != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
		}
		
		if (osVersion != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
		}
		
		if (sdk != null)
		{
			eventTable.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
		}
		
		if (installPublisher != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
		}
		
		if (installSite != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
		}
		
		if (installCampaign != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
		}
		
		if (installAdgroup != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
		}
		
		if (installAd != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
		}
		
		if (installKeyword != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
		}
		
		if (facebookID != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		}
		
		if (android_adID != null)
		{
			eventTable.Add (GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		}
		
		// With Unknown gender, no birth year and every other value null, the table stays empty, so
		// a warning is logged and nothing is queued.
		if(eventTable.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		
		GA_Queue.AddItem(eventTable, GA_Submit.CategoryType.GA_User, false);
	}
	#endregion
}
