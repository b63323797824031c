/*
 * Saves, lists, loads and uploads obstacle-course levels made of objects tagged
 * Challenge_Maker_Prefab, storing each as a name, a position and Euler angles in JSON.
 * GenerateLevelText writes a CM_<name>.txt file to the persistent data folder. ListFilesPersistent
 * fills the level table with one button per such file, and OpenLevel clears the scene and respawns
 * prefabs from the file named by the pressed button. UploadButtonPressed builds the same JSON in
 * memory and posts it with a name and description, reporting the outcome in the message window.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Globalization;

public class ChallengeMakerLevelGenerator : MonoBehaviour
{
	public GameObject greenBox;
	public GameObject redBox;
	public GameObject grayBox;
	public GameObject woodenBox;
	public GameObject redBarrier;
	
	public GameObject greenTruck;
	public GameObject redTruck;
	public GameObject container;
	public GameObject containerGroup;

	public UIInput levelSaveName;
	
	public GameObject table;
	public GameObject filenameForTablePrefab;
	
	public GameObject fileSaveMenu;
	public GameObject levelSelectMenu;
	public GameObject pauseMenu;
	public GameObject runMenu;
	public GameObject uploadMenu;
	
	public UIInput levelUploadName;
	public UIInput levelUploadDescription;
	public UIButton uploadButton;
	
	/// <summary>
	/// Refilled by a tag search on every save or upload.
	/// </summary>
	private GameObject[] spawnedGameObjects;
	private StreamWriter fileWriter;
	
	
	string randomLevelName;
	
	public GameObject messageWindow;
	public UILabel messageTitle;
	public UILabel messageBody;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Rebuilds the file list each time the menu opens, so levels saved since the last opening
	/// appear.
	/// </summary>
	public void DisplayLevelSelectMenu()
	{
		pauseMenu.SetActive(false);
		levelSelectMenu.SetActive(true);
		ListFilesPersistent();
	}
	
	public void CloseLevelSelectMenu()
	{
		levelSelectMenu.SetActive(false);
	}
	
	public void DisplayRunMenu()
	{
		runMenu.SetActive(true);
	}
	
	public void CloseRunMenu()
	{
		runMenu.SetActive(false);
	}
	
	void ListFilesPersistent()
	{
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath+"/");
		
		// Clears the old rows first so reopening the menu does not duplicate entries.
		while(table.transform.childCount > 0)
		{
			NGUITools.Destroy(table.transform.GetChild(0).gameObject);
		}
		
		FileInfo[] info = dir.GetFiles("CM_*.txt");
		
		foreach (FileInfo f in info) 
		{
			GameObject newChild = NGUITools.AddChild(table, filenameForTablePrefab);
			
			// Strips the prefix and the extension. "CM_My_Level.txt" has length 15; Remove(0, 3)
			// gives "My_Level.txt", and Remove(15 - 7 = 8) cuts it to "My_Level".
			newChild.GetComponentInChildren<UILabel>().text = f.Name.Remove(0, 3).Remove(f.Name.Length-7);
			// Every row calls OpenLevel, which reads the clicked label through UIButton.current.
			newChild.GetComponentInChildren<UIButton>().onClick.Add(new EventDelegate(this, "OpenLevel"));
		}
		
		table.GetComponent<UIGrid>().Reposition();
	}
	
	public void GenerateLevelText()
	{
		spawnedGameObjects = GameObject.FindGameObjectsWithTag("Challenge_Maker_Prefab");
		
		Debug.Log(levelSaveName.value);
		
		// Nothing is written if no tagged object exists or the name is empty, but the save menu
		// still closes and the run menu opens.
		if(spawnedGameObjects.Length != 0 && levelSaveName.value.Length != 0)
		{
			Debug.Log(Application.persistentDataPath);
			
			// Spaces become underscores, so "My Level" is saved as CM_My_Level.txt; an existing
			// file with that name is overwritten.
			string fullDirectory = Application.persistentDataPath + "/CM_" + levelSaveName.value.Replace(" ", "_") + ".txt";
			
			fileWriter = File.CreateText(fullDirectory);
			fileWriter.WriteLine("{ \"leveldata\":[");
			
			for(int i=0; i<spawnedGameObjects.Length; i++)
			{
				// Floats are written in the invariant culture, so a comma decimal separator never
				// reaches the JSON. Object names are written without escaping.
				fileWriter.WriteLine("{ \"name\": \"" + spawnedGameObjects[i].name + "\", \"x\":" + spawnedGameObjects[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + ", \"y\":" + spawnedGameObjects[i].transform.position.y.ToString(CultureInfo.InvariantCulture) +", \"z\":" + spawnedGameObjects[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + ", \"rotx\":" + spawnedGameObjects[i].transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture) +", \"roty\":" + spawnedGameObjects[i].transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture) +", \"rotz\":" + spawnedGameObjects[i].transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture)+"}");
			
				// A comma follows every entry but the last and lands at the start of the next
				// line, which JSON accepts.
				if(i != spawnedGameObjects.Length-1)
				{
					fileWriter.Write(",");
				}
			}
			fileWriter.WriteLine("]}");
			fileWriter.Close();
		}
		
		fileSaveMenu.SetActive(false);
		DisplayRunMenu();
	}
	
	/// <summary>
	/// Must run from a level-table button click, because it takes the file name from the label of
	/// UIButton.current.
	/// </summary>
	public void OpenLevel()
	{
		GameObject[] deleteableObjects;
		deleteableObjects = GameObject.FindGameObjectsWithTag("Challenge_Maker_Prefab");
		
		if(deleteableObjects.Length != 0)
		{
			for(int i=0; i<deleteableObjects.Length; i++)
			{
				Destroy(deleteableObjects[i]);
			}
		}
		
		// Rebuilds the path from the label: "My_Level" and "My Level" both lead to
		// CM_My_Level.txt.
		string filepath = Application.persistentDataPath + "/CM_" + UIButton.current.GetComponentInChildren<UILabel>().text.Replace(" ", "_") + ".txt";
		
		levelSelectMenu.SetActive(false);
		
		StreamReader reader = new StreamReader(filepath);
		
		string jsonText = reader.ReadToEnd();
		reader.Close();
		
		JSONObject jsonObject = new JSONObject(jsonText);
		// jsonObject[0] is the "leveldata" array. Each entry is matched by substring.
		for(int i=0; i<jsonObject[0].list.Count; i++)
		{
			// Saved names may carry extra text such as a "(Clone)" suffix, which substring
			// matching still accepts; entries that match none of the checks are skipped.
			if(jsonObject[0][i]["name"].str.Contains("Green Box"))
			{
				Instantiate(greenBox, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			if(jsonObject[0][i]["name"].str.Contains("Red Box"))
			{
				Instantiate(redBox, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			if(jsonObject[0][i]["name"].str.Contains("Gray Box"))
			{
				Instantiate(grayBox, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			if(jsonObject[0][i]["name"].str.Contains("Wooden Box"))
			{
				Instantiate(woodenBox, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			if(jsonObject[0][i]["name"].str.Contains("Red Barrier"))
			{
				Instantiate(redBarrier, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			
			//VEHICLES
			if(jsonObject[0][i]["name"].str.Contains("Green Truck"))
			{
				Instantiate(greenTruck, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			if(jsonObject[0][i]["name"].str.Contains("Red Truck"))
			{
				Instantiate(redTruck, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			
			// "Container Group" also contains "Container", so groups are excluded here and spawned
			// only by the next check.
			if(jsonObject[0][i]["name"].str.Contains("Container") && !jsonObject[0][i]["name"].str.Contains("Container Group"))
			{
				Instantiate(container, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
			
			if(jsonObject[0][i]["name"].str.Contains("Container Group"))
			{
				Instantiate(containerGroup, new Vector3(jsonObject[0][i]["x"].f, jsonObject[0][i]["y"].f, jsonObject[0][i]["z"].f), Quaternion.Euler(jsonObject[0][i]["rotx"].f, jsonObject[0][i]["roty"].f, jsonObject[0][i]["rotz"].f));
			}
		}
	}
	
	void DisplayMessageWindow(string title, string body)
	{
		messageWindow.SetActive(true);
		messageTitle.text = title;
		messageBody.text = body;
	}
	
	public void UploadButtonPressed()
	{
		// Both fields must be non-empty. The button is disabled for the duration of the request,
		// so a second press cannot send another.
		if(levelUploadName.value != string.Empty && levelUploadDescription.value != string.Empty)
		{
			uploadButton.isEnabled = false;
			
			string url = "http://levels.example/truckerz/ul.php";
			
			string levelData = "{ \"leveldata\":[";
			
			spawnedGameObjects = GameObject.FindGameObjectsWithTag("Challenge_Maker_Prefab");
			
			// Builds the same JSON as GenerateLevelText without line breaks; with no tagged
			// objects, it sends an empty leveldata array.
			for(int i=0; i<spawnedGameObjects.Length; i++)
			{
				levelData += "{ \"name\": \"" + spawnedGameObjects[i].name + "\", \"x\":" + spawnedGameObjects[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + ", \"y\":" + spawnedGameObjects[i].transform.position.y.ToString(CultureInfo.InvariantCulture) +", \"z\":" + spawnedGameObjects[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + ", \"rotx\":" + spawnedGameObjects[i].transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture) +", \"roty\":" + spawnedGameObjects[i].transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture) +", \"rotz\":" + spawnedGameObjects[i].transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture)+"}";
				
				if(i != spawnedGameObjects.Length-1)
				{
					levelData += ",";
				}
			}
			levelData += "]}";
			
			WWWForm form = new WWWForm();
			
			form.AddField("name", levelUploadName.value);
			form.AddField("description", levelUploadDescription.value);
			form.AddField("leveldata", levelData);
			
			// Creating the WWW starts the POST, and the coroutine only waits for it to finish.
			WWW www = new WWW(url, form);
			
			StartCoroutine(UploadLevelData(www));
		}
	}
	
	/// <summary>
	/// Yields until the request completes. On a non-empty error, the button is re-enabled for a
	/// retry; on success, the upload menu closes and the button stays disabled.
	/// </summary>
	IEnumerator UploadLevelData(WWW www)
	{
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error))
		{
			DisplayMessageWindow("Check the internet connection", www.error);
			uploadButton.isEnabled = true;
		}
		else
		{
			uploadMenu.SetActive(false);
			DisplayMessageWindow("Level successfully uploaded!", "Your obstacle course will become visible in the online list.");
		}
	}
	
	public void OpenMessageWindow()
	{
		messageWindow.SetActive(true);
	}
	
	public void CloseMessageWindow()
	{
		messageWindow.SetActive(false);
	}
	
	
	/// <summary>
	/// Walks a parsed JSON tree depth-first and logs every object key and every leaf value; for one
	/// level entry, that logs "name", its string, "x", its number and so on.
	/// </summary>
	void accessData(JSONObject obj){
		switch(obj.type){
		case JSONObject.Type.OBJECT:
			for(int i = 0; i < obj.list.Count; i++){
				string key = obj.keys[i];
				JSONObject j = obj.list[i];
				Debug.Log(key);
				accessData(j);
			}
			break;
		case JSONObject.Type.ARRAY:
			foreach(JSONObject j in obj.list){
				accessData(j);
			}
			break;
		case JSONObject.Type.STRING:
			Debug.Log(obj.str);
			break;
		case JSONObject.Type.NUMBER:
			Debug.Log(obj.n);
			break;
		case JSONObject.Type.BOOL:
			Debug.Log(obj.b);
			break;
		case JSONObject.Type.NULL:
			Debug.Log("NULL");
			break;
		}
	}
}
