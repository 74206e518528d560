using System;
using System.Collections.Generic;
using UnityEngine;
using Parse;

/// <summary>
/// Lazily created singleton; it is not thread-safe, and the Parse callbacks run off the main
/// thread.
/// </summary>
public class ParseMan
{	// encapsulates the Parse.Com API and how we use it in our game.

	// singleton pattern gives Parse public access
	private static ParseMan _instance;
	ParseObject answer;
	
	private const string version = "0.2.3";

	private ParseMan(){
	}

	public static ParseMan Instance 
	{
		get 
		{
			if(_instance == null)
			{
				_instance = new ParseMan();
			}
			
			return _instance;
		}
	}

//	 getSessionId sets the session_id variable in gameLogic called 
//	 in the Start function. If nothing comes back from the query then 
//	 the player is new, and the session_id is set to one
	public void getSessionId( string playerId, GameLogic gl ){
		int last_session = 0;
		
		// The newest answer by this player carries the last session number used.
		ParseQuery<ParseObject> query = ParseObject.GetQuery("Answer")
		  .WhereEqualTo("playerId", playerId)
		  .OrderByDescending("createdAt") ;
		
		query.FirstAsync().ContinueWith(t => 
		{ 
			// if fault, means there hasn't been a session, start one
			if( t.IsFaulted ){
				foreach (var e in t.Exception.InnerExceptions) 
				{
					// This cast throws if the inner exception is not a ParseException.
					ParseException parseException = (ParseException)e;
					Debug.Log(parseException.Message);
					break;
				}
				gl.setWaitingOnParse(false);
				return;
			}
			// make another session
			ParseObject last_answer_submitted = t.Result;
			last_session = last_answer_submitted.Get<int>("session"); // looks up the most recent session played
			gl.setSessionId( last_session + 1 ); // set it to one more than the session played
			gl.setWaitingOnParse(false);
			return;
		} );
	}
	
//	 getRankedAnswer looks up the latest answer of another player at the same submission order
	public void getRankedAnswer(int answerCount, string playerId, RankedHelp rh) {
		// Newest answer first; score only decides between answers with the same createdAt.
		ParseQuery<ParseObject> query = ParseObject.GetQuery("Answer")
		  .WhereEqualTo("submissionOrder", answerCount)
		  .WhereNotEqualTo("playerId", playerId)
		  .OrderByDescending( "createdAt" )
		  .ThenByDescending( "score" ) ;
		query.FirstAsync().ContinueWith(t => 
		{ 
		
			// if fault, then it's null
			if(t.IsFaulted){
				
				foreach (var e in t.Exception.InnerExceptions) 
				{
					ParseException parseException = (ParseException)e;
					Debug.Log(parseException.Message);
					break;
				}
				rh.setWaitingOnParse( false );
				return;
			}
			
			ParseObject last_answer_submitted = t.Result;
			
			var response = last_answer_submitted.Get<IList<int>>("guess");
			int[] resp = new int[ response.Count];
			response.CopyTo( resp, 0);

			rh.setRankedAnswer( resp );
			rh.setWaitingOnParse( false );
			
		} );
	}
	
	// take care of creating the Parse object and calling the API to set it in the database
	public void uploadAnswer(Answer r){		
		answer = new ParseObject("Answer");
		answer["playerId"] = r.p_Id;
		answer["session"] = r.s_Id;
		// The guess is stored as an int array; getRankedAnswer reads it back as IList<int>.
		answer["guess"] = BiasedXOR.Instance.bitToIntArray( r.m_guess );
		answer["score"] = r.m_score;
		answer["submissionOrder"] = r.a_c;
		answer["level"] = r.lvl;
		answer["usedHelp"] = r.usedHelp;
		answer["lookedAtHelp"] = r.lookedAtHelp;
		answer["timeLookingAtHelp"] = r.timeSpentLooking;
		answer["version"] = version;
		// Fire-and-forget; an upload failure is not reported.
		answer.SaveAsync();
	}
	
}
