using System;
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;


/// <summary>
/// One uploaded attempt; parse.cs maps these fields to Parse columns.
/// </summary>
public struct Answer{ // this is the data structure for the answer itself
	public string 	p_Id; // playerId, assigned when player clicks "play game"
	public System.Collections.BitArray m_guess;
	public int 		m_score;
	public int		s_Id; // session ID: assigned when player makes first submission at start of level
	public int		a_c; // answer count
	public int		lvl; // level - 1-solo, 2-random, 3-ranked, 4-status, 5-rs
	public	bool	usedHelp; 	// used help
	public int		lookedAtHelp;
	public double	timeSpentLooking;
	
	public Answer( 	string playerId, 
					BitArray answer, 
					int score, 
					int sessionId, 
					int answerCount,
					int level, 
					bool help,
					int looked,
					double time){
		p_Id 		= playerId;
		s_Id		= sessionId;
		m_guess 	= answer;
		m_score 	= score;
		a_c			= answerCount;
		lvl			= level;
		usedHelp	= help;
		lookedAtHelp= looked;
		timeSpentLooking = time;
	}
	
	public void display(){
		Debug.Log( "p_Id: " + p_Id);
		Debug.Log( "s_Id: " + s_Id);
		Debug.Log( "m_guess: " + m_guess.ToBitString() );
		Debug.Log( "m_score: " + m_score);
		Debug.Log( "a_c: " + a_c);
		Debug.Log( "lvl: " + lvl);
		Debug.Log( "usedHelp: " + usedHelp);
		Debug.Log( "lookedAtHelp: " + lookedAtHelp );
		Debug.Log( "timeSpentLooking: " + timeSpentLooking );
	}
}
	
public static class DeviceHelper{
	/// <summary>
	/// Falls back to the literal "error", so every device whose id reads that way shares one player
	/// id.
	/// </summary>
	public static string create_playerId(){
		string error = "error";
		string device_id = SystemInfo.deviceUniqueIdentifier;
		if( device_id != error){
			return device_id;
		}
		return error;
	}
	
	// create_timeStamp make the timestamp for when we submit it to the server
	// not used now - but could be useful in the future
	// takes a DateTime of the current time and converts it to a string
	public static string create_timeStamp( this DateTime value ){
		return value.ToString("yyyyMMddHHmmssfff");
	}
	
	public static string ToBitString( this BitArray bits)
	{
			var sb = new StringBuilder();
			
			for (var i = 0; i < bits.Count; i++)
			{
				// Bit 0 becomes the first character, so the string reads from bit 0 upward.
				char c = bits[i] ? '1' : '0';
				sb.Append(c);
			}
			return sb.ToString();
		}

	// print tool
	public static void printArray(this int[] array ){
		// Each value, including the last, is followed by ", ".
		string a = string.Empty;
		for( int i = 0; i < array.Length; i ++ ){
			a += array[i].ToString();
			a += ", ";
		}
		Debug.Log(a);
	}
}
