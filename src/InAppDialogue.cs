/*
 * Draws an immediate-mode purchase dialogue whenever AppController.showPurchaseDialogue is set;
 * the static inApp sets that flag and also plays a sound. The dialogue has two screens, switched
 * by purchaseItem. The first says how many hearts or coins are still needed, and the second lists
 * three coin packs with prices. Each buy button calls InAppBtn.PurchaseCall with the matching SKU
 * on the object named OpenIAB, and the close button clears showPurchaseDialogue. Every element is
 * placed through AppController.getMWidth and getMHeight and styled from newSkin, and
 * customStyles[2] is changed in place while drawing.
 */
using UnityEngine;

public class InAppDialogue : MonoBehaviour
{

		public GUISkin newSkin;
		string inAppText;
		/// <summary>
		/// When true, the shortfall message talks about hearts and unlocking a cake; otherwise it
		/// talks about coins and buying an item.
		/// </summary>
		public static bool IsHeart;	
		/// <summary>
		/// This is static so the static inApp can play it. It is filled in Start, so inApp needs an
		/// InAppDialogue to have started first.
		/// </summary>
		static AudioSource _audio;

		/// <summary>
		/// False shows the shortfall message and true shows the coin-pack list. The shortfall
		/// button opens the list; its close button and every buy button set it back to false.
		/// </summary>
		bool purchaseItem;
		public Texture2D coin;
		void Start ()
		{
				_audio = GetComponent<AudioSource> ();
				// The dialogue survives scene loads, so showPurchaseDialogue can open it from any
				// scene.
				DontDestroyOnLoad(gameObject);

				purchaseItem = false;
				
				
		
		}

		void UnlockDialogue ()
		{
				
				if (!purchaseItem) {

						
						if (IsHeart) {
								// toPlay picks the singular or plural word: 3 gives "3 more
								// Hearts" and 1 gives "1 more Heart". A count of 0 or below also
								// takes the singular branch.
								if (AppController.toPlay > 1)
										inAppText = "You need " + AppController.toPlay + " more\n        \"Hearts\"\n to unlock this cake.";
								else
										inAppText = "You need " + AppController.toPlay + " more\n         \"Heart\"\n to unlock this cake.";
						} else {
								if (AppController.toPlay > 1)
										inAppText = "You need " + AppController.toPlay + " more\n        \"Coins\"\n to buy this item.";
								else
										inAppText = "You need " + AppController.toPlay + " more \n       \"Coin\"\n to buy this item.";
						}
							
		
						// The group is sized from the label style's background texture plus 300 by
						// 100 before scaling, and its left offset adds 150, half of the extra
						// width. Texture sizes are ints, so a width of 501 halves to 250 and the
						// value passed is 400.
						Rect r = new Rect (Screen.width / 2 - AppController.getMWidth (newSkin.GetStyle ("label").normal.background.width / 2+150), Screen.height / 2 - AppController.getMHeight (newSkin.GetStyle ("label").normal.background.height / 2), AppController.getMWidth (newSkin.GetStyle ("label").normal.background.width+300), AppController.getMHeight (newSkin.GetStyle ("label").normal.background.height+100));
						GUI.BeginGroup (r, string.Empty, newSkin.GetStyle ("label"));				
						
						
			
						// customStyles[2] is one style object shared by every label on both
						// screens, so each screen sets the size and colour it needs before
						// drawing.
						newSkin.customStyles [2].fontSize = Mathf.CeilToInt (AppController.getMWidth (45));
						newSkin.customStyles [2].normal.textColor = Color.white;
						GUI.Label (new Rect (AppController.getMWidth (570), AppController.getMHeight (450), 0, 0), inAppText, newSkin.customStyles [2]);				
			
		
						// Positions inside a group are relative to the group's rectangle r, not to
						// the screen.
						if (GUI.Button (new Rect (AppController.getMWidth (685), AppController.getMHeight (600), AppController.getMWidth (newSkin.customStyles [1].normal.background.width + 10), AppController.getMHeight (newSkin.customStyles [1].normal.background.height + 10)), string.Empty, newSkin.customStyles [1])) {
								
								Utility.SoundPollInitCall();
								// Opens the coin-pack list from the next OnGUI event on.
								purchaseItem = true;
				
						}		
						GUI.EndGroup ();
				} else {


						// 130 is subtracted from the texture height before halving, which lowers
						// the panel. For example, a height of 730 gives (730-130)/2 = 300 instead
						// of 365.
						Rect r = new Rect (Screen.width / 2 - AppController.getMWidth (newSkin.customStyles [4].normal.background.width / 2), Screen.height / 2 - AppController.getMHeight ((newSkin.customStyles [4].normal.background.height-130) / 2), AppController.getMWidth (newSkin.customStyles [4].normal.background.width), AppController.getMHeight (newSkin.customStyles [4].normal.background.height));
						GUI.BeginGroup (r, string.Empty, newSkin.customStyles [4]);
						// Three empty groups drawn only for their customStyles[6] backgrounds form
						// the rows, at 170, 290 and 410, each 120 apart.
						GUI.BeginGroup (new Rect (AppController.getMWidth (55), AppController.getMHeight (170), AppController.getMWidth (newSkin.customStyles [6].normal.background.width+70), AppController.getMHeight (newSkin.customStyles [6].normal.background.height-210)), string.Empty, newSkin.customStyles [6]);
						
						GUI.EndGroup ();

						GUI.BeginGroup (new Rect (AppController.getMWidth (55), AppController.getMHeight (290), AppController.getMWidth (newSkin.customStyles [6].normal.background.width+70), AppController.getMHeight (newSkin.customStyles [6].normal.background.height-210)), string.Empty, newSkin.customStyles [6]);
						
						GUI.EndGroup ();

						GUI.BeginGroup (new Rect (AppController.getMWidth (55), AppController.getMHeight (410), AppController.getMWidth (newSkin.customStyles [6].normal.background.width+70), AppController.getMHeight (newSkin.customStyles [6].normal.background.height-210)), string.Empty, newSkin.customStyles [6]);
						
						GUI.EndGroup ();


						// The pack amounts below are drawn at size 20 in magenta. The prices then
						// need size 45 and white again, which are restored before they are drawn.
						newSkin.customStyles [2].fontSize = Mathf.CeilToInt (AppController.getMWidth (20));

						if (GUI.Button (new Rect (AppController.getMWidth (120), AppController.getMHeight (180), AppController.getMWidth (newSkin.customStyles [3].normal.background.width-150), AppController.getMHeight (newSkin.customStyles [3].normal.background.height-150)), string.Empty, newSkin.customStyles [3])) {
								
						}		
						
						if (GUI.Button (new Rect (AppController.getMWidth (120), AppController.getMHeight (300), AppController.getMWidth (newSkin.customStyles [3].normal.background.width-150), AppController.getMHeight (newSkin.customStyles [3].normal.background.height-150)), string.Empty, newSkin.customStyles [3])) {

						}
						
						if (GUI.Button (new Rect (AppController.getMWidth (120), AppController.getMHeight (420), AppController.getMWidth (newSkin.customStyles [3].normal.background.width-150), AppController.getMHeight (newSkin.customStyles [3].normal.background.height-150)), string.Empty, newSkin.customStyles [3])) {
								
						}		
			
						
						newSkin.customStyles [2].normal.textColor = Color.magenta;
						GUI.Label (new Rect (AppController.getMWidth (130), AppController.getMHeight (220), 0, 0), "10,000", newSkin.customStyles [2]);				
						GUI.Label (new Rect (AppController.getMWidth (130), AppController.getMHeight (340), 0, 0), "30,000", newSkin.customStyles [2]);				
						GUI.Label (new Rect (AppController.getMWidth (120), AppController.getMHeight (460), 0, 0), "1,00,000", newSkin.customStyles [2]);


						newSkin.customStyles [2].normal.textColor = Color.white;
						
						newSkin.customStyles [2].fontSize = Mathf.CeilToInt (AppController.getMWidth (45));
						GUI.Label (new Rect (AppController.getMWidth (300), AppController.getMHeight (210), 0, 0), "$ 0.99", newSkin.customStyles [2]);							
						GUI.Label (new Rect (AppController.getMWidth (300), AppController.getMHeight (330), 0, 0), "$ 1.99", newSkin.customStyles [2]);							
						GUI.Label (new Rect (AppController.getMWidth (300), AppController.getMHeight (450), 0, 0), "$ 2.99", newSkin.customStyles [2]);

						
						
						
						
						// The buy buttons at heights 200, 320 and 440 request the 10K, 30K and
						// 100K packs. Each one switches back to the shortfall screen, but
						// showPurchaseDialogue stays set until the purchase-success handler in
						// InAppBtn clears it.
						if (GUI.Button (new Rect (AppController.getMWidth (600), AppController.getMHeight (200), AppController.getMWidth (newSkin.customStyles [0].normal.background.width-40), AppController.getMHeight (newSkin.customStyles [0].normal.background.height-30)), string.Empty, newSkin.customStyles [0])) {
		




								Debug.Log ("btn Buy clicked");
								purchaseItem = false;
								Utility.SoundPollInitCall();
								// GameObject.Find needs an active object named OpenIAB that
								// carries an InAppBtn. PurchaseCall ignores the request until
								// billing is supported.
								GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_10K);
						}
						if (GUI.Button (new Rect (AppController.getMWidth (600), AppController.getMHeight (320), AppController.getMWidth (newSkin.customStyles [0].normal.background.width-40), AppController.getMHeight (newSkin.customStyles [0].normal.background.height-30)), string.Empty, newSkin.customStyles [0])) {
								
								
								
								
								Debug.Log ("btn Buy clicked");
								purchaseItem = false;
								Utility.SoundPollInitCall();
								GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_30K);
						}
						
						
						if (GUI.Button (new Rect (AppController.getMWidth (600), AppController.getMHeight (440), AppController.getMWidth (newSkin.customStyles [0].normal.background.width-40), AppController.getMHeight ( newSkin.customStyles [0].normal.background.height-30)), string.Empty, newSkin.customStyles [0])) {
								purchaseItem = false;



								Utility.SoundPollInitCall();
								GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_100K);
						}		

						
						// Clearing showPurchaseDialogue stops OnGUI from drawing anything, and
						// resetting purchaseItem makes the next opening start on the shortfall
						// message.
						if (GUI.Button (new Rect (AppController.getMWidth(700), AppController.getMHeight (70), AppController.getMWidth (newSkin.customStyles [5].normal.background.width), AppController.getMHeight (newSkin.customStyles [5].normal.background.height)), string.Empty, newSkin.customStyles [5])) {
								
								Utility.SoundPollInitCall();
								AppController.showPurchaseDialogue = false;
								purchaseItem = false;
						}		
						GUI.EndGroup ();
				}								

		}



		void OnGUI ()
		{
				// This flag alone decides whether the dialogue is drawn, so setting or clearing it
				// opens or closes the dialogue.
				if (AppController.showPurchaseDialogue) {
						UnlockDialogue ();

					
						

				}
				

		}



		public static void inApp ()
		{
				// The dialogue reopens on whichever screen purchaseItem currently holds.
				AppController.showPurchaseDialogue = true;
				_audio.Play();
				
		}

		void Update ()
		{


		}


}
