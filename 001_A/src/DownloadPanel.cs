using UnityEngine;
using System.Collections;

//Checks whether the expansion file is present and lets the player download it before the main scene is loaded
public class DownloadPanel : MonoBehaviour
{
	public UIButton downloadButton;
	
	private bool downloadNeeded = true;
	private string expansionPath = string.Empty;
	
	void Start()
	{
		expansionPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expansionPath == null)
		{
			Debug.Log("Storage is not available!");
			downloadButton.gameObject.SetActive(false);
			return;
		}
		
		string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionPath);
		if (mainPath == null)
		{
			downloadNeeded = true;
		}
		else
		{
			downloadNeeded = false;
			downloadButton.gameObject.SetActive(false);
		}
	}
	
	public void OnDownload()
	{
		string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionPath);
		if (mainPath == null)
		{
			GooglePlayDownloader.FetchOBB();
			StartCoroutine(WaitForDownload());
		}
		else
		{
			downloadNeeded = false;
		}
	}
	
	//Polls until the main expansion file has arrived
	protected IEnumerator WaitForDownload()
	{
		if (downloadNeeded)
		{
			string mainPath;
			do
			{
				yield return new WaitForSeconds(0.5f);
				mainPath = GooglePlayDownloader.GetMainOBBPath(expansionPath);
			} while (mainPath == null);
		}
		
		downloadButton.gameObject.SetActive(false);
		downloadNeeded = false;
	}
	
	void Update()
	{
		if (!downloadNeeded)
		{
			Application.LoadLevel("Main");
		}
	}
}
