using UnityEngine;

public class MusicController : MonoBehaviour
{

	private int count; // music array counter
						   // The music that is played
    public AudioSource[] musicArray = new AudioSource[3];

    // Use this for initialization
    void Start ()
	{
		// Start the music
		nextSong();

	}

	/// <summary>
	/// Plays the music
	/// </summary>

	private void nextSong()
	{
		// Play the music at index
		musicArray[count].Play();
		// Calls this method every the lenth of source clip
		this.Invoke("nextSong", musicArray[count].clip.length);
		// Adds one to counter
		count++;
		// If the counter passes the index bounds then go to 0 
		if (count > musicArray.Length - 1)
		{
			count = 0;
		}
	}
}
