/*
 * Captures the screen or loads an image, then passes the PNG bytes, a caption with the current
 * level count and a subject to ActivityView.Share. ShareScreenshot is the public entry point. It
 * grabs the frame, saves it under persistentDataPath, reloads it through WWW and shares it. The
 * private coroutines either share an in-memory capture directly or load an image from a URL. All
 * of them write the shared fields imgBytes, imgLength, score and textForSharing, so runs that
 * overlap overwrite each other's data.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using IndieYP;

public class IOSShare : MonoBehaviour
{
	ActivityView.UIActivityType[] excludedActivities;
	int score;
	byte[] imgBytes;
	uint imgLength;
	string streamingImg = string.Empty;
	string textForSharing = "Dribble Hero";
	string subjectTitle = "Dribble Hero";
    string destination;

    public IEnumerator ShareScreenshot()
    {
        yield return new WaitForEndOfFrame();
        // Waiting for the end of the frame means ReadPixels copies the finished frame. RGB24 drops
        // alpha, and the full-screen rect starts at the lower-left corner.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);
        // The timestamp has one-second resolution, so two shares in the same second write to the
        // same file.
        string destination = Path.Combine( Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(destination, dataToSave);

        // The PNG is read back from disk through WWW so the shared bytes are exactly what was
        // saved; WWW takes a file URL, not a plain path.
        WWW www = new WWW("file://" + destination);

        yield return www;

        if (www.error == null)
        {
            imgBytes = www.bytes;
            imgLength = (uint)imgBytes.Length;

            // An empty download counts as a failure, and nothing is shared.
            if (imgLength == 0)
            {
                Debug.Log("Image bytes array is null");
                yield break;
            }
            score = AppSettings.Level;
			textForSharing = "Just scored " + score + " goals in Dribble Hero! Try to beat that!";
			ActivityView.Share(textForSharing, subjectTitle, imgBytes, imgLength, null);
        }
        else
        {
            Debug.Log("Error load image : " + www.error);
        }
    }

    IEnumerator loadFromFile2(string imagePath)
    {
        WWW www = new WWW(imagePath);
        yield return www;
        if (www.error == null)
        {
            imgBytes = www.bytes;
            imgLength = (uint)imgBytes.Length;

            if (imgLength == 0)
            {
                Debug.Log("Image bytes array is null");
                yield break;
            }
            score = AppSettings.Level;
			textForSharing = "Just scored " + score + " goals in Dribble Hero! Try to beat that!";
			ActivityView.Share(textForSharing, subjectTitle, imgBytes, imgLength, null);
        }
        else
        {
            Debug.Log("Error load image : " + www.error);
        }
    }

	IEnumerator takeCapture ()
	{
		yield return new WaitForEndOfFrame ();
		Texture2D screenshot = new Texture2D (Screen.width, Screen.height);
		screenshot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenshot.Apply ();

		imgBytes = screenshot.EncodeToPNG ();
		Destroy (screenshot);
		imgLength = (uint)imgBytes.Length;
		Debug.Log("take capture completed!");
		Debug.Log ("StreamingIMG = " + streamingImg);
		score = AppSettings.Level;
		textForSharing = "Just scored " + score + " goals in Dribble Hero! Try to beat that!";
		// Only this path passes excludedActivities to the share sheet; the others pass null.
		ActivityView.Share(textForSharing, subjectTitle, imgBytes, imgLength, excludedActivities);
	}

	IEnumerator loadFromFile(string imagePath){
		Debug.Log("load from file!");
		Debug.Log ("StreamingIMG = " + streamingImg);
		WWW www = new WWW (imagePath);
		yield return www;
		if (www.error == null) {
			imgBytes = www.bytes;
			imgLength = (uint)imgBytes.Length;

			if (imgLength == 0) {
				Debug.Log ("Image bytes array is null");
				yield break;
			}
			// Unlike the other paths, score is not reread here, so the caption uses whatever value
			// an earlier coroutine stored.
			textForSharing = "Just scored " + score + " goals in Dribble Hero! Try to beat that!";
			ActivityView.Share (textForSharing, subjectTitle, imgBytes, imgLength, null);
			Debug.Log("share screenshot completed!");
		} else {
			Debug.Log ("Error load image : " + www.error);
		}
	}
}
