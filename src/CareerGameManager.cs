/*
 * Runs the career hub: it builds the job, message and respray panels, offers and tracks delivery
 * jobs, and keeps money, truck colour and the garage purchase in PlayerPrefs. A job is offered
 * when the player truck enters this trigger, which rolls a destination and a trailer. Accepting
 * the offer activates them, and trailerDelivered or trailerDestroyed ends the job and returns the
 * trailer to its spawn point. onMission, randomDestination and randomTrailer carry the job across
 * these calls, so a job must be accepted before either end call. Every money change writes
 * PlayerPrefs, flushes, then rewrites moneyText.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class CareerGameManager : MonoBehaviour
{
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
	/// <summary>
	/// Start picks this toolkit from the screen width, and every panel and button is created from
	/// it, so it must be set before any create call.
	/// </summary>
	UIToolkit uiQualityChanger;
	
	UIText text;

	UIVerticalPanel debriefPanel;

	public Transform trailerSpawnPoint;
	/// <summary>
	/// Shared trailer object; each reset puts it back at trailerSpawnPoint, either before it is
	/// activated or around its deactivation.
	/// </summary>
	public GameObject trailer;
	/// <summary>
	/// Its CharacterJoint is destroyed whenever a job ends, whether by delivery or by destruction.
	/// </summary>
	public GameObject truck;
	
	/// <summary>
	/// The _MainTex of its material gets one of the nine textures below, indexed 0 for blue through
	/// 8 for yellow.
	/// </summary>
	public GameObject truckMaterial;
	
	public Texture blueTex;
	public Texture greenTex;
	public Texture blackTex;
	public Texture cyanTex;
	public Texture grayTex;
	public Texture pinkTex;
	public Texture redTex;
	public Texture whiteTex;
	public Texture yellowTex;
	
	/// <summary>
	/// Random.Range picks indices into these arrays, so both must be non-empty or the lookups after
	/// a trigger entry throw.
	/// </summary>
	public GameObject[] destinations;
	public GameObject[] trailers;
	/// <summary>
	/// Index into trailers for the offered or running job; it is set on trigger entry and read
	/// again when the job ends.
	/// </summary>
	private int randomTrailer;
	
	public GameObject garageDoor1;
	public GameObject garageDoor2;
	public GameObject garageDoor3;
	
	
	
	/// <summary>
	/// True from accept until trailerDelivered or trailerDestroyed; while it is true, new offers
	/// and a second accept are blocked.
	/// </summary>
	public bool onMission;
	
	private int randomDestination;
	private UITextInstance objectiveText;
	private UITextInstance destinationText;
	private UITextInstance moneyText;
	
	//Accept button
	private UIButtonNGUI acceptButton;
	private UITextInstance acceptText;
	
	//Message popup
	private UIVerticalPanel messagePanel;
	private UIButtonNGUI messageButton;
	private UITextInstance messageButtonText;
	private UITextInstance messageText;
	
	//Respray
	private UIVerticalPanel resprayPanel;
	private UIButtonNGUI resprayButton;
	private UITextInstance resprayText;
	private UITextInstance resprayButtonText;

	private UIButtonNGUI resprayAcceptButton;
	private UITextInstance resprayAcceptText;

	/// <summary>
	/// Selection from 0 to 8 in the order blue, green, black, cyan, gray, pink, red, white, yellow;
	/// while the player cycles before paying, it can differ from the saved truckColor.
	/// </summary>
	private int truckColorNum;
	
	
	
	void Start ()
	{
		onMission = false;
		trailer.transform.position = trailerSpawnPoint.position;
		trailer.transform.rotation = trailerSpawnPoint.rotation;
		
		// Screens up to 480 px wide get the SD toolkit and the 1x font; anything wider gets HD
		// with the 2x font.
		if(Screen.width <= 480)
		{
			uiQualityChanger = uiToolkitSD;
			text = new UIText(textToolkit, "arialfont", "arialfont.png");
		}
		else
		{
			uiQualityChanger = uiToolkitHD;
			text = new UIText(textToolkitHD, "arialfont2x", "arialfont.png");
		}
		debriefPanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
		messagePanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
		resprayPanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
		
		// The insets follow the same width split, and the HD values are about twice the SD ones.
		if(Screen.width <= 480)
		{
			debriefPanel.edgeInsets = new UIEdgeInsets(70, 18, 15, 10);
			messagePanel.edgeInsets = new UIEdgeInsets(70, 18, 15, 10);
			resprayPanel.edgeInsets = new UIEdgeInsets(70, 18, 15, 10);
		}
		else if(Screen.width > 480)
		{
			debriefPanel.edgeInsets = new UIEdgeInsets(150, 37, 15, 10);
			messagePanel.edgeInsets = new UIEdgeInsets(150, 37, 15, 10);
			resprayPanel.edgeInsets = new UIEdgeInsets(150, 37, 15, 10);
		}
		debriefPanel.spacing = 10;
		messagePanel.spacing = 10;
		resprayPanel.spacing = 10;

		//ACCEPT BUTTON!
		acceptButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		acceptButton.onTouchUpInside += acceptButtonPressed;
		
		acceptText = text.addTextInstance("Accept!", 0, 0, 0.5f);
		acceptText.parentUIObject = acceptButton;
		acceptText.positionCenter();
		// Text comes from the separate text toolkit, so every show and hide in this class toggles
		// each text instance along with its panel.
		acceptText.hidden = true;

		// Shows the saved balance at load; each later change rewrites this label after its Flush.
		moneyText = text.addTextInstance("Money: $" + PlayerPrefs.GetInt("careerMoney"), 0, 0, 0.5f);
		moneyText.positionFromTopLeft(0.01f, 0.2f);
						
		//Debrief panel
		objectiveText = text.addTextInstance("        JOB INFO", 0, 0, 0.5f);
		objectiveText.parentUIObject = debriefPanel;
		objectiveText.positionFromTop(0.08f);
		objectiveText.hidden = true;
		
		// Stays empty until a trigger entry fills it with the rolled destination.
		destinationText = text.addTextInstance("", 0, 0, 0.5f);
		destinationText.parentUIObject = debriefPanel;
		destinationText.positionFromTop(0.28f);
				
		debriefPanel.addChild(acceptButton);
		debriefPanel.hidden = true;
		debriefPanel.positionCenter();
		
		//Message panel
		messageButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		messageButton.onTouchUpInside += hideMessage;
		
		messageButtonText = text.addTextInstance("Close", 0, 0, 0.5f);
		messageButtonText.parentUIObject = messageButton;
		messageButtonText.positionCenter();
		messageButtonText.hidden = true;
		
		messageText = text.addTextInstance("Mission Failed", 0, 0, 0.5f);
		messageText.parentUIObject = messagePanel;
		messageText.positionFromTop(0.28f);
		messageText.hidden = true;
	
		messagePanel.addChild(messageButton);
		messagePanel.hidden = true;
		messagePanel.positionCenter();

		// Only the presence of the key marks the garage as bought; its value is never read.
		if(PlayerPrefs.HasKey("careerGarageDemo"))
		{
			garageDoor1.SetActive(false);
			garageDoor2.SetActive(false);
			garageDoor3.SetActive(false);
		}

		// With no saved colour, 0 is stored and no texture is set, so the material keeps its own.
		// Otherwise the saved index picks a texture, and a value outside 0..8 sets none.
		if(!PlayerPrefs.HasKey("truckColor"))
		{
			PlayerPrefs.SetInt("truckColor", 0);
			PlayerPrefs.Flush();

			truckColorNum = 0;
		}
		else
		{
			truckColorNum = PlayerPrefs.GetInt("truckColor");

			switch(truckColorNum)
			{
			case 0:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blueTex);
				break;
			case 1:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", greenTex);
				break;
			case 2:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blackTex);
				break;
			case 3:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", cyanTex);
				break;
			case 4:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", grayTex);
				break;
			case 5:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", pinkTex);
				break;
			case 6:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", redTex);
				break;
			case 7:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", whiteTex);
				break;
			case 8:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", yellowTex);
				break;
			}
		}

		//RESPRAY PANEL
		resprayButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		resprayButton.onTouchUpInside += resprayButtonPressed;
		
		// The label starts at the loaded colour, in the order of the respray cycle.
		resprayButtonText = text.addTextInstance("Color: " + new string[] { "Blue", "Green", "Black", "Cyan", "Gray", "Pink", "Red", "White", "Yellow" }[truckColorNum], 0, 0, 0.5f);
		resprayButtonText.parentUIObject = resprayButton;
		resprayButtonText.positionCenter();
		resprayButtonText.hidden = true;

		resprayText = text.addTextInstance("   Respray costs $2.500", 0, 0, 0.5f);
		resprayText.parentUIObject = resprayPanel;
		resprayText.positionFromTop(0.18f);
		resprayText.hidden = true;

		resprayAcceptButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		resprayAcceptButton.onTouchUpInside += resprayAcceptButtonPressed;

		resprayAcceptText = text.addTextInstance("Accept", 0, 0, 0.5f);
		resprayAcceptText.parentUIObject = resprayAcceptButton;
		resprayAcceptText.positionCenter();
		resprayAcceptText.hidden = true;

		
		// Both buttons are children of the panel; displayResprayPanel and hideResprayPanel toggle
		// only the panel and its three labels.
		resprayPanel.addChild(resprayButton);
		resprayPanel.addChild(resprayAcceptButton);

		resprayPanel.hidden = true;
		resprayPanel.positionCenter();
	}
	
	
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Only the object named "Player Truck" gets an offer, and only while no job runs. Each
		// fresh entry re-rolls both picks, so the offer can change until it is accepted.
		if(collider.name == "Player Truck" && !onMission)
		{
			// The int overload excludes the top value, so with 5 destinations the index falls in
			// 0..4.
			randomDestination = Random.Range(0, destinations.Length);
			randomTrailer = Random.Range(0, trailers.Length);

			destinationText.text = "Destination: \n" + destinations[randomDestination].name;
			destinationText.hidden = false;
			acceptText.hidden = false;
			objectiveText.hidden = false;
			debriefPanel.hidden = false;
		}
	}

	/// <summary>
	/// Runs for any collider that leaves, not only the player truck, and regardless of onMission.
	/// </summary>
	void OnTriggerExit(Collider collider)
	{
		destinationText.hidden = true;
		acceptText.hidden = true;
		objectiveText.hidden = true;
		debriefPanel.hidden = true;
	}

	/// <summary>
	/// Uses the indices rolled by the last OnTriggerEnter; the onMission check makes a second press
	/// do nothing while a job runs.
	/// </summary>
	void acceptButtonPressed(UIButtonNGUI button)
	{
		if(!onMission)
		{
			onMission = true;
			objectiveText.hidden = true;
			destinationText.text = "Job in progress!\n1. Drive to destination.\n2. Park the trailer.";
			acceptText.hidden = true;
			acceptButton.hidden = true;
		
			destinations[randomDestination].SetActive(true);
			// The trailer is moved to the spawn point before activation, so it appears there
			// wherever it was left.
			trailer.transform.position = trailerSpawnPoint.position;
			trailer.transform.rotation = trailerSpawnPoint.rotation;
			trailer.SetActive(true);
			trailers[randomTrailer].SetActive(true);
		}
	}
	
	/// <summary>
	/// Ends a job and pays 1500, reusing the destination and trailer indices stored when the job
	/// was offered.
	/// </summary>
	public void trailerDelivered()
	{
		onMission = false;
		
		// The first payout creates the key at 1500; later payouts add 1500, so 3000 becomes 4500.
		if(!PlayerPrefs.HasKey("careerMoney"))
		{
			PlayerPrefs.SetInt("careerMoney", 1500);
			PlayerPrefs.Flush();
			
			moneyText.text = "Money: $"+PlayerPrefs.GetInt("careerMoney");
		}
		else
		{
			PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney")+1500);
			PlayerPrefs.Flush();
			
			moneyText.text = "Money: $"+PlayerPrefs.GetInt("careerMoney");
		}
		
		destinations[randomDestination].SetActive(false);
		
		// Destroying the CharacterJoint on the truck detaches the trailer. The trailer is then
		// made kinematic so physics does not move it while it is reset and deactivated.
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		trailer.GetComponent<Rigidbody>().isKinematic = true;
		trailer.transform.position = trailerSpawnPoint.position;
		trailer.transform.rotation = trailerSpawnPoint.rotation;
		trailers[randomTrailer].SetActive(false);
		trailer.SetActive(false);
	}
	
	/// <summary>
	/// Same teardown as trailerDelivered, with no payment; ColliderBreakController calls it when a
	/// joint breaks.
	/// </summary>
	public void trailerDestroyed()
	{
		onMission = false;
		
		destinations[randomDestination].SetActive(false);
		
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		trailer.GetComponent<Rigidbody>().isKinematic = true;
		trailer.transform.position = trailerSpawnPoint.position;
		trailer.transform.rotation = trailerSpawnPoint.rotation;
		trailers[randomTrailer].SetActive(false);
		trailer.SetActive(false);
	}
	
	/// <summary>
	/// When buy is true, the Close button gets userData "1", which hideMessage treats as a request
	/// to buy the garage when the popup closes; any other call clears the tag to null.
	/// </summary>
	public void displayMessage(string message, string buttonText, bool buy = false)
	{
		messageText.text = message;
		messageButtonText.text = buttonText;
		
		messageText.hidden = false;
		messageButtonText.hidden = false;
		messagePanel.hidden = false;
		
		messageButton.userData = buy ? "1" : null;
	}
	
	void hideMessage(UIButtonNGUI button)
	{
		string buttonChecker = button.userData as string;
		
		// A purchase needs the tag, no earlier purchase and at least 15000. For example, 16000
		// leaves 1000, while 14000 just closes the popup.
		if(buttonChecker == "1" && !PlayerPrefs.HasKey("careerGarageDemo") && PlayerPrefs.GetInt("careerMoney")-15000 >= 0)
		{
			// This key is what Start checks on the next load to keep the doors hidden.
			PlayerPrefs.SetBool("careerGarageDemo", true);
			PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney")-15000);
			PlayerPrefs.Flush();
			
			moneyText.text = "Money: $"+PlayerPrefs.GetInt("careerMoney");
			
			garageDoor1.SetActive(false);
			garageDoor2.SetActive(false);
			garageDoor3.SetActive(false);
		}
		
		messageText.hidden = true;
		messageButtonText.hidden = true;
		messagePanel.hidden = true;
	}
	
	/// <summary>
	/// Closes the popup without the purchase check, whatever tag the button carries.
	/// </summary>
	public void hideMessageOnColliderExit()
	{
		messageText.hidden = true;
		messageButtonText.hidden = true;
		messagePanel.hidden = true;
	}

	/// <summary>
	/// Advances only the in-memory choice and its label, wrapping 8 back to 0; nothing is painted
	/// or saved until the accept button pays. A value outside 0..8 leaves both unchanged.
	/// </summary>
	void resprayButtonPressed(UIButtonNGUI button)
	{
		switch(truckColorNum)
		{
		case 0:
			resprayButtonText.text = "Color: Blue";
			truckColorNum = 1;
			resprayButtonText.text = "Color: Green";
			break;
		case 1:
			resprayButtonText.text = "Color: Green";
			truckColorNum = 2;
			resprayButtonText.text = "Color: Black";
			break;
		case 2:
			resprayButtonText.text = "Color: Black";
			truckColorNum = 3;
			resprayButtonText.text = "Color: Cyan";
			break;
		case 3:
			resprayButtonText.text = "Color: Cyan";
			truckColorNum = 4;
			resprayButtonText.text = "Color: Gray";
			break;
		case 4:
			resprayButtonText.text = "Color: Gray";
			truckColorNum = 5;
			resprayButtonText.text = "Color: Pink";
			break;
		case 5:
			resprayButtonText.text = "Color: Pink";
			truckColorNum = 6;
			resprayButtonText.text = "Color: Red";
			break;
		case 6:
			resprayButtonText.text = "Color: Red";
			truckColorNum = 7;
			resprayButtonText.text = "Color: White";
			break;
		case 7:
			resprayButtonText.text = "Color: White";
			truckColorNum = 8;
			resprayButtonText.text = "Color: Yellow";
			break;
		case 8:
			resprayButtonText.text = "Color: Yellow";
			truckColorNum = 0;
			resprayButtonText.text = "Color: Blue";
			break;
		}
	}

	/// <summary>
	/// Costs 2500 and needs a balance of at least that: 3000 leaves 500, while with 2400 nothing
	/// happens and the panel stays open.
	/// </summary>
	void resprayAcceptButtonPressed(UIButtonNGUI button)
	{
		if(PlayerPrefs.GetInt("careerMoney")-2500 >= 0)
		{
			PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney")-2500);
			// The colour is saved in the same Flush as the charge, so both persist together.
			PlayerPrefs.SetInt("truckColor", truckColorNum);
			PlayerPrefs.Flush();
			
			moneyText.text = "Money: $"+PlayerPrefs.GetInt("careerMoney");

			switch(truckColorNum)
			{
			case 0:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blueTex);
				break;
			case 1:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", greenTex);
				break;
			case 2:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blackTex);
				break;
			case 3:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", cyanTex);
				break;
			case 4:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", grayTex);
				break;
			case 5:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", pinkTex);
				break;
			case 6:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", redTex);
				break;
			case 7:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", whiteTex);
				break;
			case 8:
				truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", yellowTex);
				break;
			}
			// The panel closes only after a successful purchase.
			resprayPanel.hidden = true;
			resprayText.hidden = true;
			resprayButtonText.hidden = true;
			resprayAcceptText.hidden = true;
		}
	}

	public void displayResprayPanel()
	{
		resprayPanel.hidden = false;
		resprayText.hidden = false;
		resprayButtonText.hidden = false;
		resprayAcceptText.hidden = false;
	}

	/// <summary>
	/// Hiding keeps any unpaid selection in truckColorNum, so the cycle and its label resume from
	/// it the next time the panel opens.
	/// </summary>
	public void hideResprayPanel()
	{
		resprayPanel.hidden = true;
		resprayText.hidden = true;
		resprayButtonText.hidden = true;
		resprayAcceptText.hidden = true;
	}
}
