using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Cloud save: sends the player's saved string to the server under a key and reads it back.
/// lastIsOk tells whether the last request got an answer; with no network it stays false.
/// </summary>
public class DataPersistence : SingletonBehaviour<DataPersistence>
{
	private const string PostSecretKey = "request";

	[System.NonSerialized]
	public bool lastIsOk;

	[System.NonSerialized]
	public string lastError = string.Empty;

	[System.NonSerialized]
	public string lastData = string.Empty;

	[System.NonSerialized]
	public bool isWorking;

	/// <summary>
	/// Starts reading the player's cloud copy; the result is left in lastIsOk, lastData and lastError.
	/// </summary>
	public void StartWork()
	{
		if (isWorking)
		{
			return;
		}
		StartCoroutine(LoadFromServer("UP_" + GetPlayerAccount()));
	}

	public string GetPlayerAccount()
	{
		if (DataPool.Instance == null)
		{
			return string.Empty;
		}
		return DataPool.GetUniqueIdentifier();
	}

	public IEnumerator SaveToServer(string key, string data)
	{
		isWorking = true;
		lastIsOk = false;
		JsonData json = new JsonData();
		json["key"] = key;
		json["data"] = data;
		WWWForm form = new WWWForm();
		form.AddField(PostSecretKey, json.ToJson());
		WWW www = new WWW(DataPool.Instance.urlDataSave, form);
		yield return www;

		Finish(www);
	}

	public IEnumerator LoadFromServer(string key)
	{
		isWorking = true;
		lastIsOk = false;
		JsonData json = new JsonData();
		json["key"] = key;
		WWWForm form = new WWWForm();
		form.AddField(PostSecretKey, json.ToJson());
		WWW www = new WWW(DataPool.Instance.urlDataGet, form);
		yield return www;

		Finish(www);
		if (lastIsOk)
		{
			lastData = www.text;
		}
	}

	private void Finish(WWW www)
	{
		isWorking = false;
		if (www.error != null)
		{
			lastIsOk = false;
			lastError = www.error;
			DebugConsole.Log("DataPersistence: " + www.error);
		}
		else
		{
			lastIsOk = true;
			lastError = string.Empty;
		}
	}
}
