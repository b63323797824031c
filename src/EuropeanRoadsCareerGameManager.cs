/*
 * Runs the career-mode jobs and garage menus for a truck. Start builds three hidden panels (job
 * debrief, message and respray), picks SD or HD UI assets by screen width, and loads saved money
 * and truck colour from PlayerPrefs. Entering the trigger offers a random job. Accepting it
 * activates a chosen destination and trailer, and trailerDelivered or trailerDestroyed later ends
 * it through the same indices. Money lives only in the "careerMoney" key: jobs add to it, and the
 * garage purchase and respray subtract from it, each write flushed and mirrored into moneyText.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class EuropeanRoadsCareerGameManager : MonoBehaviour 
{
	public UIToolkit		uiToolkitSD, uiToolkitHD;
	public UIToolkit 		textToolkit, textToolkitHD;
	private UIToolkit		uiQualityChanger;
	private UIText			text;
	private UIVerticalPanel	debriefPanel;
	
	public Transform 		trailerSpawnPoint;
	public GameObject 		trailer;								// Drag trailer into inspector
	
	public GameObject		truck;
	
	public GameObject 		truckMaterial;
	
	public Texture 			blueTex, greenTex, blackTex, cyanTex, grayTex, pinkTex, redTex, whiteTex, yellowTex;
	
	public GameObject[]		destinations;							// Drag trailer destinations into inspector
	public GameObject[]		trailers;								// Drag trailer objects into inspector
	/// <summary>
	/// Index into trailers, rolled in OnTriggerEnter; it must stay fixed until trailerDelivered or
	/// trailerDestroyed deactivates the same trailer.
	/// </summary>
	private int				randomTrailer;
	
	/// <summary>
	/// Guards the job cycle: while true, OnTriggerEnter rolls no new indices and the accept button
	/// does nothing.
	/// </summary>
	public bool				onMission;
	
	/// <summary>
	/// Index into destinations, kept alongside randomTrailer for the life of one job.
	/// </summary>
	private int				randomDestination;
	
	private UITextInstance 	objectiveText, destinationText, moneyText, acceptText, messageText, messageButtonText, resprayText, resprayButtonText, resprayAcceptText;
	private UIButtonNGUI 	acceptButton, messageButton, resprayButton, resprayAcceptButton;
	
	private UIVerticalPanel	messagePanel, resprayPanel;
	
	/// <summary>
	/// Colour index 0–8 in the order blue, green, black, cyan, gray, pink, red, white, yellow; the
	/// respray button changes it as a preview, and only a paid respray saves it.
	/// </summary>
	private int 			truckColorNum;
	
	void Start () 
	{
		// The trailer starts parked at the spawn point, matching where a finished job returns it.
		onMission = 				false;
		
		trailer.transform.position = 		trailerSpawnPoint.position;
		trailer.transform.rotation = 		trailerSpawnPoint.rotation;
		
		// Screens 480 pixels wide or narrower use the SD toolkit and font; for example 480 takes
		// this branch and 481 takes the HD one.
		if(Screen.width <= 480){
			uiQualityChanger = 		uiToolkitSD;
			text = 					new UIText(textToolkit,"arialfont","arialfont.png");
		}
		else{
			uiQualityChanger = 		uiToolkitHD;
			text = 					new UIText(textToolkitHD,"arialfont2x","arialfont.png");
		}
		
		debriefPanel = 				UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
		messagePanel = 				UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
		resprayPanel = 				UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
		
		// The insets follow the same width test, so the larger HD assets get roughly double the
		// top and left padding.
		if(Screen.width <= 480){
			debriefPanel.edgeInsets = 	new UIEdgeInsets( 70, 18, 15, 10 );
			messagePanel.edgeInsets = 	new UIEdgeInsets( 70, 18, 15, 10 );
			resprayPanel.edgeInsets = 	new UIEdgeInsets( 70, 18, 15, 10 );
		}
		else{
			debriefPanel.edgeInsets = 	new UIEdgeInsets( 150, 37, 15, 10 );
			messagePanel.edgeInsets = 	new UIEdgeInsets( 150, 37, 15, 10 );
			resprayPanel.edgeInsets = 	new UIEdgeInsets( 150, 37, 15, 10 );
		}
		debriefPanel.spacing = 			10;
		messagePanel.spacing = 			10;
		resprayPanel.spacing =			10;
		
		// Debrief Panel			************************************
		acceptButton = 				UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		acceptButton.onTouchUpInside += acceptButtonPressed;
		
		acceptText = 		 		text.addTextInstance( "Accept!", 0, 0, 0.5f);
		acceptText.parentUIObject =	acceptButton;
		acceptText.positionCenter();
		acceptText.hidden = 		true;
		
		// With no saved money yet, the label shows $0 rather than reading a missing key.
		if(!PlayerPrefs.HasKey("careerMoney")){
			moneyText = 		 		text.addTextInstance( "Money: $0", 0, 0, 0.5f);
			moneyText.positionFromTopLeft( 0.01f, 0.2f );
		}
		else{
			moneyText = 		 		text.addTextInstance( "Money: $" + PlayerPrefs.GetInt( "careerMoney" ), 0, 0, 0.5f);
			moneyText.positionFromTopLeft( 0.01f, 0.2f );
		}
		
		objectiveText = 		 	text.addTextInstance( "        JOB INFO", 0, 0, 0.5f);					
		objectiveText.parentUIObject =	debriefPanel;
		objectiveText.positionFromTop( 0.08f );
		objectiveText.hidden = 		true;
		
		destinationText = 		 	text.addTextInstance( string.Empty, 0, 0, 0.5f);			
		destinationText.parentUIObject =	debriefPanel;
		destinationText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( acceptButton );
		
		debriefPanel.hidden = 		true;
		debriefPanel.positionCenter();
		
		// Message Panel
		messageButton = 				UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		messageButton.onTouchUpInside += hideMessage;
		
		messageButtonText = 		 	text.addTextInstance( "Close", 0, 0, 0.5f);
		messageButtonText.parentUIObject =	messageButton;
		messageButtonText.positionCenter();
		messageButtonText.hidden = 		true;
		
		messageText = 		 	text.addTextInstance( "Mission Failed", 0, 0, 0.5f);					
		messageText.parentUIObject =	messagePanel;
		messageText.positionFromTop( 0.28f );
		messageText.hidden = 		true;
		
		messagePanel.addChild( messageButton );
		
		messagePanel.hidden = 		true;
		messagePanel.positionCenter();
		
		// Respray Panel
		if(!PlayerPrefs.HasKey("truckColor")){
			PlayerPrefs.SetInt("truckColor", 0);
			PlayerPrefs.Flush();
			truckColorNum = 0;
		}
		else{
			// Stored values are expected in 0–8: the switch has no default, and the label lookup
			// below indexes by the same number.
			truckColorNum = PlayerPrefs.GetInt("truckColor");
			switch(truckColorNum){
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
		resprayButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		resprayButton.onTouchUpInside += resprayButtonPressed;
		
		// The label starts at the loaded colour, in the order of the respray cycle.
		resprayButtonText = text.addTextInstance( "Color: " + new string[] { "Blue", "Green", "Black", "Cyan", "Gray", "Pink", "Red", "White", "Yellow" }[truckColorNum], 0, 0, 0.5f);
		resprayButtonText.parentUIObject =	resprayButton;
		resprayButtonText.positionCenter();
		resprayButtonText.hidden = 		true;
		
		resprayText = 			 	text.addTextInstance( "   Respray costs $2.500", 0, 0, 0.5f);					
		resprayText.parentUIObject =	resprayPanel;
		resprayText.positionFromTop( 0.18f );
		resprayText.hidden = 		true;

		resprayAcceptButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		resprayAcceptButton.onTouchUpInside += resprayAcceptButtonPressed;
		
		resprayAcceptText = text.addTextInstance( "Accept", 0, 0, 0.5f);
		resprayAcceptText.parentUIObject =	resprayAcceptButton;
		resprayAcceptText.positionCenter();
		resprayAcceptText.hidden = 		true;
		
		resprayPanel.addChild( resprayButton );
		resprayPanel.addChild( resprayAcceptButton );
		
		resprayPanel.hidden = 		true;
		resprayPanel.positionCenter();
	}
	
	void Update () 
	{
	
	}
	
	void OnTriggerEnter( Collider collider )
	{
		// Only the player's truck opens the offer, and only between jobs, so a running job's
		// indices are never re-rolled.
		if( collider.name == "Player Truck" && !onMission ){
			// Random.Range with ints excludes the upper bound, giving 0 to Length−1; both arrays
			// must be non-empty for the lookups below.
			randomDestination = 		Random.Range(0, destinations.Length);
			randomTrailer = 			Random.Range(0, trailers.Length);
		
			destinationText.text =		"Destination: \n" + destinations[randomDestination].name;
			
			destinationText.hidden = 	false;
			acceptText.hidden = 		false;
			objectiveText.hidden = 		false;
			debriefPanel.hidden = 		false;
		}
	}
	
	void OnTriggerExit( Collider collider )
	{
		// Leaving the trigger hides the offer without checking which collider left or whether a
		// job was accepted.
		destinationText.hidden = 	true;
		acceptText.hidden = 		true;
		objectiveText.hidden = 		true;
		debriefPanel.hidden = 		true;
	}
	
	/// <summary>
	/// Turns the offer rolled in OnTriggerEnter into a running job, using the same
	/// randomDestination and randomTrailer values.
	/// </summary>
	void acceptButtonPressed( UIButtonNGUI button )
	{
		if(!onMission){
			onMission = 				true;
		
			objectiveText.hidden = 		true;
			
			destinationText.text =		"Job in progress!\n1. Drive to destination.\n2. Park the trailer.";
			
			acceptText.hidden = 		true;
			
			acceptButton.hidden = 		true;
		
			destinations[randomDestination].SetActive(true);
		
			// The trailer is reset to the spawn point before it is activated, so it appears in
			// place rather than where it was last left.
			trailer.transform.position = trailerSpawnPoint.position;
			trailer.transform.rotation = trailerSpawnPoint.rotation;
			
			trailer.SetActive(true);
			trailers[randomTrailer].SetActive(true);
		}
	}
	
	/// <summary>
	/// Pays for a job and returns everything to the idle state; it shares its reset steps with
	/// trailerDestroyed.
	/// </summary>
	public void trailerDelivered()
	{
		onMission = 				false;
		
		// Each delivery pays 1500: with no key the balance becomes 1500, otherwise it is
		// incremented, so 3000 becomes 4500.
		if(!PlayerPrefs.HasKey("careerMoney")){
			PlayerPrefs.SetInt("careerMoney", 1500);
			PlayerPrefs.Flush();
			moneyText.text =		"Money: $" + PlayerPrefs.GetInt("careerMoney");			
		}
		else{
			PlayerPrefs.SetInt("careerMoney", (PlayerPrefs.GetInt("careerMoney") + 1500));
			PlayerPrefs.Flush();
			moneyText.text =		"Money: $" + PlayerPrefs.GetInt("careerMoney");	
		}
		
		destinations[randomDestination].SetActive(false);
		
		// Removing the truck's CharacterJoint detaches the trailer before it is moved.
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		
		// Making the rigidbody kinematic stops physics acting on the trailer, so the teleport
		// below is not fought by leftover velocity.
		trailer.GetComponent<Rigidbody>().isKinematic = true;
		
		trailer.transform.position = 		trailerSpawnPoint.position;
		trailer.transform.rotation = 		trailerSpawnPoint.rotation;
		
		trailers[randomTrailer].SetActive(false);
		
		trailer.SetActive(false);
	}
	
	/// <summary>
	/// Ends a job the same way as a delivery, but pays nothing.
	/// </summary>
	public void trailerDestroyed()
	{
		onMission = 				false;
		
		destinations[randomDestination].SetActive(false);
		
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		
		trailer.GetComponent<Rigidbody>().isKinematic = true;
		
		trailer.transform.position = 		trailerSpawnPoint.position;
		trailer.transform.rotation = 		trailerSpawnPoint.rotation;
		
		trailers[randomTrailer].SetActive(false);
		
		trailer.SetActive(false);
	}
	
	/// <summary>
	/// Shows a message with custom text; passing buy as true turns the close button into the garage
	/// purchase.
	/// </summary>
	public void displayMessage( string message, string buttonText, bool buy = false )
	{
		messageText.text = 				message;
		messageButtonText.text = 		buttonText;
		
		messageText.hidden = 			false;
		messageButtonText.hidden = 		false;
		messagePanel.hidden = 			false;
		
		// The tag is cleared for ordinary messages, so a later plain message cannot charge for a
		// purchase left over from an earlier one.
		messageButton.userData = buy ? "1" : null;
	}
	
	void hideMessage( UIButtonNGUI button )
	{
		// Only a message shown with buy tags the button with "1".
		if((button.userData as string) == "1"){
			// The garage can be bought only once: after the flag key exists, pressing the button
			// just closes the message.
			if(!PlayerPrefs.HasKey("careerGarageDemo"))
			{
				// Costs 15000 and never lets money go negative; for example 16000 leaves 1000,
				// while 14000 buys nothing but still closes the panel.
				if(PlayerPrefs.GetInt("careerMoney") - 15000 >= 0){
					PlayerPrefs.SetBool("careerGarageDemo", true);
					PlayerPrefs.SetInt("careerMoney", (PlayerPrefs.GetInt("careerMoney") - 15000));
					PlayerPrefs.Flush();
					
					moneyText.text =		"Money: $" + PlayerPrefs.GetInt("careerMoney");
				}
			}
		}
		
		messageText.hidden = 			true;
		messageButtonText.hidden = 		true;
		messagePanel.hidden = 			true;
	}
	
	/// <summary>
	/// Same hiding as hideMessage, but with no purchase check, so walking away never charges.
	/// </summary>
	public void hideMessageOnColliderExit()
	{
		messageText.hidden = 			true;
		messageButtonText.hidden = 		true;
		messagePanel.hidden = 			true;
	}
	
	/// <summary>
	/// Steps the preview colour forward one place and wraps from yellow (8) back to blue (0);
	/// nothing is saved or painted until accept is pressed.
	/// </summary>
	void resprayButtonPressed( UIButtonNGUI button )
	{
		switch(truckColorNum){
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
	/// Charges 2500 for the previewed colour; for example 3000 leaves 500 and stores truckColorNum
	/// as the new saved colour.
	/// </summary>
	void resprayAcceptButtonPressed( UIButtonNGUI button )
	{
		if(PlayerPrefs.GetInt("careerMoney") - 2500 >= 0){
			PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") - 2500);
			PlayerPrefs.SetInt("truckColor", truckColorNum);
			PlayerPrefs.Flush();
			moneyText.text =		"Money: $" + PlayerPrefs.GetInt("careerMoney");	
			
			// The texture mapping must match the one in Start, or a respray would look different
			// after a reload.
			switch(truckColorNum){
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
				
			// The panel closes only after a successful purchase; with too little money nothing
			// changes and the panel stays open.
			resprayPanel.hidden = 				true;
			
			resprayText.hidden = 				true;

			resprayButtonText.hidden = 			true;
		
			resprayAcceptText.hidden = 			true;
		}
	}
	
	/// <summary>
	/// Opens the respray menu showing whatever preview colour is in truckColorNum, which keeps its
	/// value after the panel was last hidden.
	/// </summary>
	public void displayResprayPanel()
	{
		resprayPanel.hidden = 				false;
		
		resprayText.hidden = 				false;

		resprayButtonText.hidden = 			false;
		
		resprayAcceptText.hidden = 			false;
	}
	
	/// <summary>
	/// Closes the respray menu without paying or saving, leaving the stored colour and the applied
	/// texture as they were.
	/// </summary>
	public void hideResprayPanel()
	{
		resprayPanel.hidden = 				true;
		
		resprayText.hidden = 				true;

		resprayButtonText.hidden = 			true;
		
		resprayAcceptText.hidden = 			true;
	}
}
