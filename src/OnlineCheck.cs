/*
 * Allows one launch without an internet connection. An online start resets a saved counter, the
 * first offline start increments it, and a later offline start shows a message and quits after ten
 * seconds. Once Time.time passes 3 seconds, Update shows optionObject and removes this object,
 * unless the launch is set to quit.
 */
using System;
using System.Collections;
using System.Net;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class OnlineCheck : MonoBehaviour
{
	private bool connection;
	private GUIText textGui;
	private int isOnlineCounter;
	public GameObject optionObject;
	private int timeCounter;

	public IEnumerator Start ()
	{
		connection = CheckForInternetConnection();
		textGui = GetComponent(typeof(GUIText)) as GUIText;
		textGui.text = "Yükleniyor...";
		isOnlineCounter = PlayerPrefs.GetInt("isOnlineCounter");
		if(!connection)
		{
			if(isOnlineCounter>=1)  
			{
				textGui.text=("Internet Connection : " + connection) + "\nInternet bağlantınız yok çıkılıyor. \nHarcanan Giriş: " + isOnlineCounter;
				yield return new WaitForSeconds(10.0f);
				Application.Quit();
			}else
			{
				PlayerPrefs.SetInt("isOnlineCounter",(isOnlineCounter+1));
				PlayerPrefs.Save();
			}
		}else
		{
			PlayerPrefs.SetInt("isOnlineCounter",0);
			PlayerPrefs.Save();
		}
	}

	public void Update ()
	{
		timeCounter = (int)Mathf.Ceil(Time.time);
		print(timeCounter);
		// Ceil makes this true once Time.time passes 3.0. A launch that is to quit keeps its message.
		if((timeCounter>3) && (connection || isOnlineCounter<1))
		{
			optionObject.gameObject.SetActive(true);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Any exception from opening the stream counts as offline, and the client and the stream are
	/// each disposed if they were created.
	/// </summary>
	public bool CheckForInternetConnection ()
	{
		WebClient client = null;
		System.IO.Stream stream = null;
		try
		{
			client=new WebClient();
			stream=client.OpenRead("http://www.google.com");
			return true;

		}catch(System.Exception )
		{
			return false;
		}
		finally
		{
			if(client!=null)  
				client.Dispose();
			if(stream!=null)  
				stream.Dispose();
		}
	}
}
