/*
 * Keeps the player's progress in one static PlayerProgress, stored with BinaryFormatter in a file
 * under Application.persistentDataPath. SaveDataLoad must run first: it sets the path and either
 * writes a fresh default file or reads the existing one, and each later save overwrites the whole
 * file. Completed levels are keyed by Id together with Dimension, each stamped with a UTC time
 * that LastLevelCompleted compares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveData{

	private static string savePath;
	private static string saveFileName = "rookfall.save";
	public static PlayerProgress PlayersProgress;
	public static List<CompletedLevel> SavedData{ 
		get{ 
			return PlayersProgress.CompletedLevels;
		}
	}
	public static int Count { 
		get{ 
			return PlayersProgress.CompletedLevels.Count;
		} 
	}

	public static void SaveDataLoad(){
		savePath = Path.Combine (Application.persistentDataPath, saveFileName);
		BinaryFormatter formatter = new BinaryFormatter ();
		if (!File.Exists (savePath)) {
			FileStream fileStream = File.Create (savePath);
			PlayersProgress = new PlayerProgress ();
			formatter.Serialize (fileStream, PlayersProgress);
			fileStream.Close ();
		}else{
			using FileStream fileStream = File.OpenRead (savePath);
			// SaveDataBinder limits reading to the four progress types; anything else in the file
			// makes Deserialize throw instead of loading.
			formatter.Binder = new SaveDataBinder ();
			PlayersProgress = (PlayerProgress)formatter.Deserialize (fileStream);
			fileStream.Close ();
		}

	}
	public static void SavePlayerData(){
		BinaryFormatter formatter = new BinaryFormatter ();
		FileStream fileStream = File.Create (savePath);
		formatter.Serialize (fileStream, PlayersProgress);
		fileStream.Close ();
	}
	public static void DeletePlayerSaveData(){
		BinaryFormatter formatter = new BinaryFormatter ();
		FileStream fileStream = File.Create (savePath);

		formatter.Serialize (fileStream, PlayersProgress);
		fileStream.Close ();
	}
	/// <summary>
	/// Returns the Id of the newest completion, optionally only within one dimension, or 0 when
	/// none matches. &amp;&amp; binds before ||, so an empty filter accepts every entry. On equal
	/// dates the later entry in the list wins, since latestCompletion is kept only when strictly
	/// newer.
	/// </summary>
	public static int LastLevelCompleted( string dimension = ""){
		CompletedLevel latestCompletion = null;
		if (SavedData.Count > 0) {
			foreach (CompletedLevel levelCompleted in PlayersProgress.CompletedLevels) {
				if (dimension != string.Empty && levelCompleted.Dimension == dimension || dimension == string.Empty) {
					if (latestCompletion == null) {
						latestCompletion = levelCompleted;
					} else {
						latestCompletion = latestCompletion.Date.CompareTo (levelCompleted.Date) > 0 ? latestCompletion : levelCompleted;
					}
				}
			}
		}
		return latestCompletion == null ? 0 : latestCompletion.Id;
	}

	/// <summary>
	/// Adds the level once and saves straight away; an already recorded level is left alone.
	/// </summary>
	public static void LevelCompletion(Level levelCompleted){
		if (!isCompleted (levelCompleted)) {
			PlayersProgress.NewCompletedLevel (new CompletedLevel (levelCompleted.Id, levelCompleted.Dimension));
			SavePlayerData ();
		}
	}
	public static bool isCompleted(Level level){
		foreach (CompletedLevel completed in PlayersProgress.CompletedLevels) {
			if (level.Dimension == completed.Dimension && level.Id == completed.Id) {
				return true;
			}
		}
		return false;
	}

	sealed class SaveDataBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName){
			// Resolves the type from its assembly-qualified name; an unlisted or unresolved name
			// throws SerializationException.
			Type type = Type.GetType (typeName + ", " + assemblyName);
			if (type == typeof(PlayerProgress) || type == typeof(CompletedLevel) || type == typeof(List<CompletedLevel>) || type == typeof(CompletedLevel[])) {
				return type;
			}
			throw new SerializationException ("Unexpected type in save file: " + typeName);
		}
	}

}

[Serializable]
public class CompletedLevel{
	/// <summary>
	/// Date is the completion time, refreshed only by the first platinum completion.
	/// </summary>
	public CompletedLevel(int id, string dimension){
		Date = DateTime.UtcNow;
		Id = id;
		Dimension = dimension;
	}
	public int Id { get; private set; }
	public string Dimension { get; private set; }
	public DateTime Date { get; private set; }
	public bool Platinum { get; private set; }
	public void PlatinumCompletion() {
		if (!Platinum) {
			Platinum = true;
			Date = DateTime.UtcNow;
		}
	}
}
[Serializable]
public class PlayerProgress{

	/// <summary>
	/// TotalHearts of 1000 is the upper bound UpdateHeartsEarned clamps to; the lower bound is 0,
	/// so a negative increment cannot push the count below zero.
	/// </summary>
	public PlayerProgress(){
		CompletedLevels = new List<CompletedLevel> ();
		TotalHearts = 1000;
	}
	public List<CompletedLevel> CompletedLevels { get; private set; }
	public int HeartsEarned { get; private set; }
	public float HeartsTimer { get; private set; }
	public int TotalHearts { get; private set; }

	public void SetCompletedLevels(List<CompletedLevel> levels) {
		CompletedLevels = levels;
	}

	public void NewCompletedLevel(CompletedLevel level) {
		CompletedLevels.Add (level);
	}

	public void UpdateHeartsEarned(int increment) {
		HeartsEarned += increment;
		HeartsEarned = Mathf.Clamp (HeartsEarned, 0, TotalHearts);
	}

	/// <summary>
	/// Negative times are ignored and the old value kept.
	/// </summary>
	public void UpdateHeartsTimer(float time) {
		if (time >= 0)
			HeartsTimer = time;
	}
		
	public int heartsEarned;
	public float heartsTimer;

	public void ResetDemoProgress(){
		CompletedLevels.Clear ();
		HeartsEarned = 0;
	}
}
