/*
 * Talks to a remote game service from coroutines. QueryPlayerId posts escaped credentials to the
 * authenticateplayer endpoint and keeps the returned playerId; SubmitScore and QueryGetProgress
 * then post data for that id. All three use the one lazily created instance from GetInstance,
 * which holds PlayerId. Results end up in the static LoginDetails and score fields and in
 * response.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Xml;
using System;
using System.Collections.Generic;

public class GameWebSerivces  {
	
	/// <summary>
	/// Copy of PlayerId after each login attempt that gets past the early exit. It stays -1 when no
	/// id came back.
	/// </summary>
	static public int LoginDetails=0;

	/// <summary>
	/// Last scores text read by QueryGetProgress. It keeps its old value when a reply has no scores
	/// element.
	/// </summary>
	static public String score = string.Empty;
	
	//Instance
	static GameWebSerivces m_StGameWebservices = null;
	// Response for the requested xml query 
	public string response;
	private string finalurl;
	// Static methods.
	public static GameWebSerivces GetInstance()
	{
		if (m_StGameWebservices == null)
		{
			m_StGameWebservices = new GameWebSerivces();
		}
		return m_StGameWebservices;
	}
	
	private GameWebSerivces()
	{
		finalurl = null;
		PlayerId=-1;
		
	}
	
	/// <summary>
	/// -1 means not logged in. While it holds -1, SubmitScore and QueryGetProgress exit without
	/// sending a request.
	/// </summary>
	private int PlayerId = -1;
	
	// Authenticates the player and stores the returned player id
    public IEnumerator QueryPlayerId(string userName,string Password)
	{
		// if already player id is set then return so that same person is not added repeatedly
		if( PlayerId != -1 )
		{
			yield break;
		}

        // SecurityElement.Escape turns characters such as < and & into entities, so user values
        // can't break the XML body.
        string body_string = "<xml> <userId>"+System.Security.SecurityElement.Escape(userName)+"</userId> <password>"+System.Security.SecurityElement.Escape(Password)+"</password> </xml>";
        UTF8Encoding encoding = new UTF8Encoding();
        
		Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/xml");
        postHeader.Add("Content-Length", body_string.Length);
        
		finalurl = AndroidPlugin._GetSubmitScoreURL();
		
		finalurl = finalurl+"authenticateplayer";
		WWW w = new WWW(finalurl, encoding.GetBytes(body_string), postHeader);
        
        // Loops until isDone, so the request finishes within the coroutine's first step, before it
        // yields the WWW object.
        do
        {
            //wait for the web connection
        } while (!w.isDone);
        
		// On failure response keeps the error text; on success the reply body replaces it.
		response=w.error;
        if (w.error == null)
        {
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external resources that the reply refers
			// to.
			xmlDoc.XmlResolver = null;
            response = w.text;
            xmlDoc.LoadXml(w.text);
			
			if (xmlDoc.GetElementsByTagName("playerId").Count > 0)
			{	 		
				
				// Only the first playerId element is used, and int.Parse throws if its text is not
				// an integer.
				PlayerId = int.Parse(xmlDoc.GetElementsByTagName("playerId")[0].InnerText);
			}
			
        }
		LoginDetails=PlayerId;
		
		yield return w;
	}
	
	public int GetPlayerID()
	{
		return PlayerId;	
	}
	// Saves the scores of the given world for the logged in player
    public IEnumerator SubmitScore( string scores , string world)
    {
		if( PlayerId == -1 )
		{
			yield break;
		}
        string body_string = "<xml> <playerId>"+PlayerId+"</playerId><scores>"+System.Security.SecurityElement.Escape(scores)+"</scores><worldId>"+System.Security.SecurityElement.Escape(world)+"</worldId></xml>";
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/xml");
        postHeader.Add("Content-Length", body_string.Length);
        finalurl = AndroidPlugin._GetSubmitScoreURL();
		
		finalurl = finalurl+"saveprogress";

		WWW w = new WWW(finalurl, encoding.GetBytes(body_string), postHeader);
        
        do
        {
            //wait for the web connection
        } while (!w.isDone);
        if (w.error == null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(w.text);
			Debug.Log(w.text);
			// A reply without a success element is only logged.
			if (xmlDoc.GetElementsByTagName("success").Count > 0)
			{	 		
				
				
			}
			else
			{
				Debug.Log("PLEASE CHECK DATA");
			}
        }
        yield return w;
    }
	
	
	public IEnumerator QueryGetProgress(string world)
	{
		if( PlayerId == -1 )
		{
			yield break;
		}
		
		string body_string = "<xml> <playerId>"+PlayerId+"</playerId><worldId>"+System.Security.SecurityElement.Escape(world)+"</worldId></xml>";
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "text/xml");
        postHeader.Add("Content-Length", body_string.Length);
		
		// Unlike the other two calls, this request uses a fixed URL and not the plugin's base URL.
		string GameService_URLID="http://game-service.example/webservices/gameservice.svc/getprogress";

		WWW w = new WWW(GameService_URLID, encoding.GetBytes(body_string), postHeader);
        
        do
        {
            //wait for the web connection
        } while (!w.isDone);
        if (w.error == null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(w.text);
			if (xmlDoc.GetElementsByTagName("scores").Count > 0)
			{
				score = xmlDoc.GetElementsByTagName("scores")[0].InnerText;
			
			}
        }

        yield return w;
	
	}
	
	
}
